/*
 * Turns the Ok field returned by the DelShouJianBoxMessageService delete call into a bool for
 * callers.
 */
using System;
using BrariVio;


namespace RenmeLio
{
    public class DelShouJianMessageManger
    {
        private DelShouJianBoxMessageService delshoujianboxmessage = new DelShouJianBoxMessageService();

        public bool DelShouJianMessOk(String m_id)
        {
            int ok = delshoujianboxmessage.DelShouJianXiang(m_id).Ok;
            // Only an Ok of exactly 1 means success; 0 or any other value returns false.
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
