/*
 * Holds one user record as seven settable properties backed by private fields, and each getter
 * returns exactly what was last set. Nothing is validated or transformed, and a new instance
 * leaves strings null and Uid and Ok at 0.
 */
namespace MelvaRix
{
    /// <summary>
    /// X_Users:实体类
    /// </summary>
    public class X_Users
    {
        public X_Users()
        { }
        #region Model
        private int _uid;
        private string _uname;
        /// <summary>
        /// Upass stores whatever string is assigned, and this class applies no hashing or
        /// comparison of its own.
        /// </summary>
        private string _upass;
        private string _uquestion;
        private string _uanswer;
        /// <summary>
        /// A string rather than a date type, so its format rests with callers.
        /// </summary>
        private string _uregtime;
        private int _ok;
        public int Uid
        {
            set { _uid = value; }
            get { return _uid; }
        }
        public string Uname
        {
            set { _uname = value; }
            get { return _uname; }
        }
        public string Upass
        {
            set { _upass = value; }
            get { return _upass; }
        }
        public string Uquestion
        {
            set { _uquestion = value; }
            get { return _uquestion; }
        }
        public string Uanswer
        {
            set { _uanswer = value; }
            get { return _uanswer; }
        }
        public string Uregtime
        {
            set { _uregtime = value; }
            get { return _uregtime; }
        }
        public int Ok
        {
            set { _ok = value; }
            get { return _ok; }
        }
        #endregion Model

    }
}
