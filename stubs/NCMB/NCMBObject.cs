// Small working replacement of the NCMB data store, which can't be had here: NCMBObject,
// NCMBQuery<T> and NCMBException with only the members that QuickRanking calls. Each class's
// objects are kept as JSON in one file in the folder that NCMB_DATA names (ncmb_data beside the
// program when unset). Callbacks run before the call returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace NCMB {
    /// <summary>
    /// Any failure, such as an unreadable file or bad JSON, is wrapped here with only its cause's
    /// message, whereas NCMB's own exception also carries a server error code.
    /// </summary>
    public class NCMBException : Exception {
        public NCMBException(Exception cause) : base(cause.Message, cause) { }
    }

    public class NCMBObject {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public NCMBObject(string className) { ClassName = className; }

        public string ClassName { get; private set; }

        public object this[string key] {
            get { return fields[key]; }
            set { fields[key] = value; }
        }

        /// <summary>
        /// NCMB sends the object to its server and then gives it an object id and creation and
        /// update dates. This save instead appends the fields to the class's file and sets no id,
        /// so saving one object twice stores two entries.
        /// </summary>
        public void SaveAsync(NCMBCallback callback) {
            NCMBException error = null;
            try {
                List<Dictionary<string, object>> all = Store.Read(ClassName);
                all.Add(fields);
                Store.Write(ClassName, all);
            } catch (Exception e) {
                error = new NCMBException(e);
            }
            if (callback != null) callback(error);
        }

        internal static NCMBObject From(string className, Dictionary<string, object> stored) {
            NCMBObject o = new NCMBObject(className);
            foreach (KeyValuePair<string, object> f in stored) o.fields[f.Key] = f.Value;
            return o;
        }
    }

    public class NCMBQuery<T> where T : NCMBObject {
        readonly string className;
        string orderKey;

        NCMBQuery(string className) { this.className = className; }

        public int Limit { get; set; } = 100;

        public static NCMBQuery<T> GetQuery(string className) { return new NCMBQuery<T>(className); }

        public NCMBQuery<T> OrderByDescending(string key) {
            orderKey = key;
            return this;
        }

        public void FindAsync(NCMBQueryCallback<T> callback) {
            List<T> found = new List<T>();
            NCMBException error = null;
            try {
                List<Dictionary<string, object>> all = Store.Read(className);
                // Highest first; the sort is stable, so equal values stay in the order saved.
                if (orderKey != null) all = all.OrderByDescending(o => Store.Number(o, orderKey)).ToList();
                for (int i = 0; i < all.Count && i < Limit; i++) found.Add((T)NCMBObject.From(className, all[i]));
            } catch (Exception e) {
                found = null;
                error = new NCMBException(e);
            }
            callback(found, error);
        }
    }

    static class Store {
        static string File(string className) {
            string folder = Environment.GetEnvironmentVariable("NCMB_DATA");
            if (string.IsNullOrEmpty(folder)) folder = Path.Combine(AppContext.BaseDirectory, "ncmb_data");
            return Path.Combine(folder, className + ".json");
        }

        internal static List<Dictionary<string, object>> Read(string className) {
            string path = File(className);
            List<Dictionary<string, object>> all = new List<Dictionary<string, object>>();
            if (System.IO.File.Exists(Path.GetDirectoryName(path))) throw new IOException("the store is not a folder: " + Path.GetDirectoryName(path));
            if (!System.IO.File.Exists(path)) return all;
            using (JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(path))) {
                foreach (JsonElement o in doc.RootElement.EnumerateArray()) {
                    Dictionary<string, object> fields = new Dictionary<string, object>();
                    foreach (JsonProperty p in o.EnumerateObject()) fields[p.Name] = Value(p.Value);
                    all.Add(fields);
                }
            }
            return all;
        }

        internal static void Write(string className, List<Dictionary<string, object>> all) {
            string path = File(className);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, JsonSerializer.Serialize(all));
        }

        internal static double Number(Dictionary<string, object> fields, string key) {
            object v;
            return fields.TryGetValue(key, out v) && v != null ? Convert.ToDouble(v) : double.NegativeInfinity;
        }

        static object Value(JsonElement e) {
            switch (e.ValueKind) {
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
