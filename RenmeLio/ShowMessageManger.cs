/*
 * Looks up a message by id and copies only its Mneirong into an X_Message.
 */
using BrariVio;
using MelvaRix;


namespace RenmeLio
{
    public class ShowMessageManger
    {
        private ShowMessage showmessage = new ShowMessage();
        /// <summary>
        /// One shared instance, which every call overwrites and returns.
        /// </summary>
        private X_Message xmessage = new X_Message();
        public X_Message ShowMessage(int m_id)
        {
            xmessage.Mneirong=showmessage.ShowMessageWelberel(m_id).Mneirong;
            return xmessage;
        }
    }
}
