/*
 * Turns the Ok field returned by the DelFaJianBoxMessageService delete call into a bool for
 * callers.
 */
using System;
using BrariVio;


namespace RenmeLio
{
    public class DelFaJianMessageManger
    {
        private DelFaJianBoxMessageService delfajianboxmessage = new DelFaJianBoxMessageService();

        public bool DelFaJianMessOk(String m_id)
        {
            int ok = delfajianboxmessage.DelFaJianXiang(m_id).Ok;
            // Only an Ok of exactly 1 counts as success; any other value returns false.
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
