/*
 * Checks a name and password pair with a stored procedure that returns one integer. Ok is set to 1
 * only when that integer is exactly 1. The returned X_Users carries just this flag.
 */
using MelvaRix;
using System.Data.SqlClient;
using System.Configuration;

namespace BrariVio
{
    public class UserLoginService
    {
        private string SqlConn = ConfigurationManager.ConnectionStrings["WelberelConn"].ToString();

        /// <summary>
        /// 用户登陆
        /// </summary>
        public X_Users UserLogin(string uname,string upass)
        {
            X_Users xUsers = new X_Users();

            using SqlConnection conn = new SqlConnection(SqlConn);

            SqlCommand cmd = new SqlCommand("dbo.WelberelMessage_UserLogin",conn);
            // Opening the connection before setting the command type and parameters works, because
            // nothing is sent until ExecuteScalar runs.
            conn.Open();
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            cmd.Parameters.Add("@U_Name", System.Data.SqlDbType.VarChar, 50).Value = uname;
            cmd.Parameters.Add("@U_Pass", System.Data.SqlDbType.VarChar, 50).Value = upass;

            // Only the first column of the first row is read, and the cast requires that value to
            // be an int.
            int OK = (int)cmd.ExecuteScalar();

            // Only an exact 1 passes. For example, 0 or 2 both give Ok = 0.
            if (OK == 1)
            {
                xUsers.Ok = 1;
                conn.Close();
                conn.Dispose();
            }
            else
            {
                xUsers.Ok = 0;
                conn.Close();
                conn.Dispose();
            }

            return xUsers;
        }
    }
}
