/*
 * Holds one message record as nine settable properties. Each property is a plain get/set pair over
 * its own private field, with no checks, conversion or change tracking. A new instance leaves
 * every string null and Mid and Ok at 0, so callers may fill fields in any order.
 */
namespace MelvaRix
{
    /// <summary>
    /// X_Message:实体类
    /// </summary>
    public class X_Message
    {
        /// <summary>
        /// Sets nothing, so values stay at their defaults until properties are assigned; this also
        /// allows object-initializer syntax.
        /// </summary>
        public X_Message()
        { }
        #region Model
        private int _mid;
        private string _mname;
        private string _mneirong;
        private string _mshoujianren;
        private string _mfajianren;
        private string _mfujian;
        /// <summary>
        /// Kept as a string rather than a date type, so the format and any parsing rest with the
        /// code that sets and reads it.
        /// </summary>
        private string _mtimes;
        /// <summary>
        /// Ok and Zhuangtai are independent fields, and nothing here keeps them consistent with
        /// each other.
        /// </summary>
        private int _ok;
        private string _zhuangtai;
        public int Mid
        {
            set { _mid = value; }
            get { return _mid; }
        }
        public string Mname
        {
            set { _mname = value; }
            get { return _mname; }
        }
        public string Mneirong
        {
            set { _mneirong = value; }
            get { return _mneirong; }
        }
        public string Mshoujianren
        {
            set { _mshoujianren = value; }
            get { return _mshoujianren; }
        }
        public string Mfajianren
        {
            set { _mfajianren = value; }
            get { return _mfajianren; }
        }
        public string Mfujian
        {
            set { _mfujian = value; }
            get { return _mfujian; }
        }
        public string Mtimes
        {
            set { _mtimes = value; }
            get { return _mtimes; }
        }
        public int Ok
        {
            set { _ok = value; }
            get { return _ok; }
        }
        public string Zhuangtai
        {
            set { _zhuangtai = value; }
            get { return _zhuangtai; }
        }
        #endregion Model

    }
}
