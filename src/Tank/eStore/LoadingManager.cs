/*
 * Runs the game shop's SQL on the member, estore, estorebuy and runetemplate tables, binding the
 * arguments in order as @p0, @p1 and so on. Every query goes through Run, which opens a Connection
 * just before its callback and closes it in finally, even when the callback throws; linkResource
 * only builds a path.
 */
using System;
using System.Data.SqlClient;
using eStore;
using SqlDataProvider.Data;

namespace Tank.eStore
{
    public static class LoadingManager
    {
        /// <summary>
        /// The run callback has to read everything it needs before it returns, since the connection
        /// is closed right after.
        /// </summary>
        private static T Run<T>(string sql, Func<SqlCommand, T> run, params object[] args)
        {
            Connection con = new Connection();
            SqlCommand cmd = new SqlCommand(sql, con.cnn_main);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            con.create_connection();
            try
            {
                return run(cmd);
            }
            finally
            {
                con.close_connection();
            }
        }

        public static bool Login(string username, string password)
        {
            return Run("SELECT count(*) FROM member WHERE username = @p0 AND password = @p1", cmd => Convert.ToInt32(cmd.ExecuteScalar()) > 0, username, password);
        }

        public static void AddPay(string userName, int count, int storeId)
        {
            // One batch takes count times the item's current estore price off the member's points,
            // e.g. count 2 at price 120 takes 240, and then records the purchase in estorebuy.
            Run("UPDATE member SET points = points - @p1 * (SELECT price FROM estore WHERE storeid = @p2) WHERE username = @p0;" +
                " INSERT INTO estorebuy (username, storeid, count) VALUES (@p0, @p2, @p1)", cmd => cmd.ExecuteNonQuery(), userName, count, storeId);
        }

        public static string linkResource(string pic, int categoryId, int needSex, int n)
        {
            // needSex 2 picks f/, any other value m/, and n counts from zero: category 7, pic
            // helm, needSex 1 and n 0 give 7/m/helm/icon_1.png.
            return categoryId + "/" + (needSex == 2 ? "f/" : "m/") + pic + "/icon_" + (n + 1) + ".png";
        }

        public static RuneTemplateInfo FindRuneTemplateID(int templateId)
        {
            return FindRune("templateid", templateId);
        }

        public static RuneTemplateInfo FindRuneNextTemplateID(int templateId)
        {
            return FindRune("nexttemplateid", templateId);
        }

        private static RuneTemplateInfo FindRune(string column, int templateId)
        {
            // Only the first matching row is read, and no match gives null.
            return Run("SELECT name, baselevel FROM runetemplate WHERE " + column + " = @p0", cmd =>
            {
                using (SqlDataReader rdr = cmd.ExecuteReader())
                    return rdr.Read() ? new RuneTemplateInfo { Name = rdr.GetString(0), BaseLevel = rdr.GetInt32(1) } : null;
            }, templateId);
        }
    }
}
