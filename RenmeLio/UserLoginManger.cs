/*
 * Passes a name and password to UserLoginService and turns its Ok field into a bool.
 */
using System;
using BrariVio;


namespace RenmeLio
{
    public class UserLoginManger
    {
        private UserLoginService userloginservice = new UserLoginService();

        public Boolean LoginOk(String uname, String upass)
        {
            int ok = userloginservice.UserLogin(uname, upass).Ok;
            // Only an Ok equal to 1 is a successful login.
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
