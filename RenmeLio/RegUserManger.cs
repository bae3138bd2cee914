/*
 * Forwards the five registration strings to RegUserService and converts the Ok field of its result
 * into a bool.
 */
using System;
using BrariVio;


namespace RenmeLio
{
    public class RegUserManger
    {
        private RegUserService reguserservice = new RegUserService();

        public Boolean RegOk(string uname,string upass,string uquestion,string uanswer,string uregtime)
        {
            int ok = reguserservice.RegUser(uname,upass,uquestion,uanswer,uregtime).Ok;
            // Only an Ok equal to 1 returns true.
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
