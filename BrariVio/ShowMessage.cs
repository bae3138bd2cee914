/*
 * Fetches the body text of one message by its integer id through a stored procedure and returns it
 * in X_Message.Mneirong. When no row comes back, Mneirong is left unset.
 */
using MelvaRix;
using System.Data.SqlClient;
using System.Configuration;

namespace BrariVio
{
    public class ShowMessage
    {
        private string SqlConn = ConfigurationManager.ConnectionStrings["WelberelConn"].ToString();

        /// <summary>
        /// 根据id打开发件箱，收件箱的邮件
        /// </summary>
        public X_Message ShowMessageWelberel(int m_id)
        {
            X_Message xm = new X_Message();

            using SqlConnection conn = new SqlConnection(SqlConn);

            SqlCommand cmd = new SqlCommand("dbo.WelberelMessage_ShowMessage",conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            // Here the id is an Int, unlike the string ids used by the delete services. The size
            // argument has no effect on a fixed-length Int parameter.
            cmd.Parameters.Add("@M_Id", System.Data.SqlDbType.Int, 10).Value = m_id;
            conn.Open();

            SqlDataReader dr = cmd.ExecuteReader();

            // Only the first row is used.
            if (dr.Read())
            {
                // A DBNull column becomes an empty string, because DBNull.ToString returns empty.
                xm.Mneirong = dr["M_NeiRong"].ToString();
            }

            dr.Close();
            conn.Close();
            conn.Dispose();

            return xm;
        }
    }
}
