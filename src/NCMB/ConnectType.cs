/*
 * Internally names the four HTTP request kinds: GET, POST, PUT and DELETE.
 */
namespace NCMB
{
    namespace Internal
    {
        /// <summary>
        /// 要求の種別
        /// </summary>
        internal enum ConnectType
        {
            GET,
            POST,
            PUT,
            DELETE
        }
    }
}
