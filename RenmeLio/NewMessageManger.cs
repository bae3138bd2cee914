/*
 * Passes six message strings unchanged to NewMessageService and reports success as a bool built
 * from the Ok field of its result.
 */
using BrariVio;


namespace RenmeLio
{
    public class NewMessageManger
    {
        private NewMessageService newmessageservice = new NewMessageService();

        public bool NewMessageOk(string zhuangtai,string fajianren,string shoujianren,string title,string neirong,string times)
        {
            int ok = newmessageservice.NewMessage(zhuangtai, fajianren, shoujianren, title, neirong, times).Ok;
            // Ok must be exactly 1; any other value returns false.
            if (ok == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
