using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CSVReader {

	public List<string[]> csvDatas = new List<string[]>();		// 読込データ（行ごとの項目）

	/* ---- CSV読込 ---- */
	public void CSVRead (string path) {
		TextAsset csvFile = Resources.Load (path) as TextAsset;
		StringReader reader = new StringReader (csvFile.text);
		// Peek is -1 after the last line, so a trailing newline adds no empty row.
		while (reader.Peek () > -1) {
			csvDatas.Add (reader.ReadLine ().Split (','));
		}
	}
}
