/*
 * Looks up a user by name through a stored procedure and copies the stored password, question and
 * answer from the first returned row into an X_Users. When the procedure returns no row, those
 * fields stay unset. An unknown name is then signalled only by their absence.
 */
using System;
using MelvaRix;
using System.Data.SqlClient;
using System.Configuration;

namespace BrariVio
{
    public class LosePassWordService
    {
        private string SqlConn = ConfigurationManager.ConnectionStrings["WelberelConn"].ToString();

        /// <summary>
        /// 查询密保问和密保答
        /// </summary>
        public X_Users GetUQuestionAndUAnswer(string uname)
        {
            X_Users xUsers = new X_Users();

            using SqlConnection conn = new SqlConnection(SqlConn);

            SqlCommand cmd = new SqlCommand("dbo.WelberelMessage_LosePassWord",conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            cmd.Parameters.Add("@U_Name", System.Data.SqlDbType.VarChar, 50).Value = uname;
            conn.Open();

            SqlDataReader dr = cmd.ExecuteReader();

            // Only the first row is read, and any further rows are ignored.
            if (dr.Read())
            {
                // Convert.ToString turns a DBNull column into an empty string instead of throwing.
                xUsers.Upass = Convert.ToString(dr["u_pass"]);
                xUsers.Uquestion = Convert.ToString(dr["u_question"]);
                xUsers.Uanswer = Convert.ToString(dr["u_answer"]);
            }

            // The reader is closed before the connection that it is reading from.
            dr.Close();
            conn.Close();
            conn.Dispose();

            return xUsers;
        }
    }
}
