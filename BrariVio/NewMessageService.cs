/*
 * Stores a message by passing six caller-supplied strings to a stored procedure. It returns an
 * X_Message with Ok set to 1 only when exactly one row was reported as affected. No value is
 * validated or converted here, so format rules belong to the caller and the procedure.
 */
using MelvaRix;
using System.Data.SqlClient;
using System.Configuration;

namespace BrariVio
{
    public class NewMessageService
    {
        private string SqlConn = ConfigurationManager.ConnectionStrings["WelberelConn"].ToString();

        /// <summary>
        /// 发送邮件\保存
        /// </summary>
        public X_Message NewMessage(string zhuangtai, string fajianren, string shoujianren, 
            string title, string neirong, string times)
        {
            X_Message xm = new X_Message();

            using SqlConnection conn = new SqlConnection(SqlConn);

            SqlCommand cmd = new SqlCommand("dbo.WelberelMessage_NewMessage",conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            cmd.Parameters.Add("@ZhuangTai", System.Data.SqlDbType.VarChar, 50).Value = zhuangtai;
            cmd.Parameters.Add("@FaJianRen", System.Data.SqlDbType.VarChar, 50).Value = fajianren;
            cmd.Parameters.Add("@ShouJianRen", System.Data.SqlDbType.VarChar, 50).Value = shoujianren;
            cmd.Parameters.Add("@Title", System.Data.SqlDbType.VarChar, 50).Value = title;
            // The body parameter is declared far larger than the 50 used for every other field, so
            // long text is not cut to 50 characters.
            cmd.Parameters.Add("@NeiRong", System.Data.SqlDbType.VarChar, 100000).Value = neirong;
            // The time is sent as text, not as a date type, so its format is whatever the caller
            // passes.
            cmd.Parameters.Add("@Times", System.Data.SqlDbType.VarChar, 50).Value = times;
            conn.Open();

            int i = cmd.ExecuteNonQuery();
            // The connection is closed as soon as the command has run. The Ok decision below uses
            // only the saved count.
            conn.Close();
            conn.Dispose();

            // For example, a single inserted row returns 1 and gives Ok = 1. A result of 0, or -1
            // with row counting off, gives Ok = 0.
            if (i == 1)
            {
                xm.Ok = 1;
            }
            else
            {
                xm.Ok = 0;
            }

            return xm;
        }
    }
}
