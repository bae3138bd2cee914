/*
 * Deletes one message through a stored procedure keyed by the id string passed in. It returns an
 * X_Message whose Ok is 1 only when exactly one row was reported as affected. The connection
 * string is read from configuration when each service instance is created.
 */
using System.Data.SqlClient;
using System.Configuration;
using MelvaRix;

namespace BrariVio
{
    public class DelFaJianBoxMessageService
    {
       /// <summary>
       /// This is read at construction. If the WelberelConn entry is missing, the indexer returns
       /// null and ToString throws, so creating the service fails.
       /// </summary>
       private string SqlConn = ConfigurationManager.ConnectionStrings["WelberelConn"].ToString();

       /// <summary>
       /// 删除发件箱
       /// </summary>
       public X_Message DelFaJianXiang(string m_id)
       {
           X_Message xm = new X_Message();

           using SqlConnection conn = new SqlConnection(SqlConn);

           SqlCommand cmd = new SqlCommand("dbo.WelberelMessage_DelFaJianBoxMessage",conn);
           cmd.CommandType = System.Data.CommandType.StoredProcedure;

           // The id is sent as text of up to 50 characters, not as a number.
           cmd.Parameters.Add("@M_Id", System.Data.SqlDbType.VarChar, 50).Value = m_id;
           conn.Open();

           int i = cmd.ExecuteNonQuery();

           // ExecuteNonQuery gives the row count the procedure reports. A count of 0, 2 or more,
           // or -1 when row counting is switched off all lead to Ok = 0.
           if (i == 1)
           {
               xm.Ok = 1;
               conn.Close();
               conn.Dispose();
           }
           else
           {
               xm.Ok = 0;
               conn.Close();
               conn.Dispose();
           }

           return xm;
       }
    }
}
