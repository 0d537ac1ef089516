/*
 * Wraps one SqlConnection that subclasses open, use and close per operation, and keeps a readable
 * text of the latest SQL error. Open closes any current connection first, so it can be called
 * again with other settings. HandleError rewrites LastError from a SqlException. Nothing here
 * clears it, so it keeps the last failure even after later successes.
 */
using System.Data.SqlClient;

namespace IFCApplication
{
    public class SqlDatabase
    {
        protected SqlConnection db = null;
        protected string lastError = null;
        protected string lastCommandSql = null;
        

        public string LastError
        {
            get
            {
                return this.lastError;
            }
        }

        public SqlDatabase()
        {
            this.db = new SqlConnection();
        }

        public virtual void Open(string address, string database , string username, string password)
        {
            this.Close();
            // Targets the TOPAZ named instance on the given server, with a 10 second connect
            // timeout.
            this.db.ConnectionString = string.Format("Server={0}\\TOPAZ;Database={1};User ID={2};Password={3};Connection Timeout=10;Packet Size=4096;", 
                address,
                database,
                username, 
                password);
            this.db.Open();
        }

        public void Close()
        {
            if (this.db.State != System.Data.ConnectionState.Closed)
                this.db.Close();
        }

        protected void SaveLastCommand(SqlCommand command)
        {
            this.lastCommandSql = command.CommandText;
        }

        protected void HandleError(SqlException sqlEx)
        {
            this.lastError = string.Format("Error Code #{0}\nError Message: {1}\n", sqlEx.Number, sqlEx.Message);
            // Appends one indented block per SqlError, so an exception carrying two errors yields
            // the header plus two blocks.
            foreach (SqlError e in sqlEx.Errors)
            {
                this.lastError += string.Format("\n   Error Code #{0}\nError Message: {1}\n", e.Number, e.Message);
            }
        }
    }
}
