/*
 * Registers a user by passing name, password, security question, answer and registration time as
 * strings to a stored procedure. It reports success through Ok on a new X_Users, and no other
 * field of that object is filled. Exactly one affected row counts as success.
 */
using System.Data.SqlClient;
using System.Configuration;
using MelvaRix;

namespace BrariVio
{
    public class RegUserService
    {
        private string SqlConn = ConfigurationManager.ConnectionStrings["WelberelConn"].ToString();

        /// <summary>
        /// 注册
        /// </summary>
        public X_Users RegUser(string uname, string upass, string uquestion, 
            string uanswer, string uregtime)
        {
            X_Users xUsers = new X_Users();

            using SqlConnection conn = new SqlConnection(SqlConn);

            SqlCommand cmd = new SqlCommand("dbo.WelberelMessage_RegUser",conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            // Every parameter is VarChar(50). SqlClient trims input values longer than the
            // declared size, so longer values reach the procedure cut to 50 characters.
            cmd.Parameters.Add("@U_Name", System.Data.SqlDbType.VarChar, 50).Value = uname;
            cmd.Parameters.Add("@U_Pass", System.Data.SqlDbType.VarChar, 50).Value = upass;
            cmd.Parameters.Add("@U_Question", System.Data.SqlDbType.VarChar, 50).Value = uquestion;
            cmd.Parameters.Add("@U_Answer", System.Data.SqlDbType.VarChar, 50).Value = uanswer;
            // The registration time is passed as text, and no date parsing happens here.
            cmd.Parameters.Add("@U_RegTime", System.Data.SqlDbType.VarChar, 50).Value = uregtime;
            conn.Open();

            int i = cmd.ExecuteNonQuery();

            // Only a count of exactly 1 sets Ok = 1. A count of 0, several rows, or -1 from a
            // procedure with row counting off all give Ok = 0.
            if (i == 1)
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
