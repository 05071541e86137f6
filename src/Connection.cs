/*
 * Wraps one SqlConnection that callers open and close around their own commands.
 */
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace eStore
{
    public class Connection
    {
        public SqlConnection cnn_main = new SqlConnection();
        public void create_connection()
        {
            // Setting ConnectionString on an open SqlConnection throws, so this check also guards
            // the assignment and makes repeat calls harmless.
            if (cnn_main.State != ConnectionState.Open)
            {
                cnn_main.ConnectionString = ConfigurationManager.ConnectionStrings["eStoreConnection"].ConnectionString;
                cnn_main.Open();
            }
        }
        public void close_connection()
        {
            cnn_main.Close();
        }

    }
}
