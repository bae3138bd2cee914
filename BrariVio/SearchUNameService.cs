/*
 * Asks a stored procedure for an integer result for a user name and maps it to Ok: 0 becomes Ok =
 * 0, and any other value becomes Ok = 1. The X_Users returned is a field created with the service.
 * Repeated calls on one instance therefore return the same object with Ok overwritten.
 */
using MelvaRix;
using System.Data.SqlClient;
using System.Configuration;

namespace BrariVio
{
    public class SearchUNameService
    {
        private string SqlConn = ConfigurationManager.ConnectionStrings["WelberelConn"].ToString();
        /// <summary>
        /// This object is shared by all calls on this instance, and each call sets only its Ok.
        /// </summary>
        private X_Users xusers = new X_Users();

        /// <summary>
        /// 查询用户名是否重复
        /// </summary>
        public X_Users SearchUName(string uname)
        {
            using SqlConnection conn = new SqlConnection(SqlConn);

            SqlCommand cmd = new SqlCommand("dbo.WelberelMessage_SearchUName",conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            cmd.Parameters.Add("@U_Name", System.Data.SqlDbType.VarChar, 50).Value = uname;
            conn.Open();

            // ExecuteScalar takes the first column of the first row, and the direct cast requires
            // that value to be an int.
            int OK = (int)cmd.ExecuteScalar();

            // For example, 0 gives Ok = 0, while 1, 3 or even -1 give Ok = 1.
            if (OK == 0)
            {
                xusers.Ok = 0;
                conn.Close();
                conn.Dispose();
            }
            else
            {
                xusers.Ok = 1;
                conn.Close();
                conn.Dispose();
            }

            return xusers;
        }
    }
}
