/*
 * SQL Server access through System.Data.SqlClient: a virtual Open taking address, user name,
 * password and database name, Close, and protected helpers; all are empty.
 */
using System;
using System.Data.SqlClient;

namespace IFCApplication
{
  public class SqlDatabase
  {
    public SqlDatabase()
    {
    }

    public string LastError { get {return default(System.String);} }

    public virtual void Open(string address, string username, string password, string databaseName)
    {
    }    
    
    public void Close()
    {
    }

    protected void SaveLastCommand(SqlCommand cmd)
    {
    }

    protected void HandleError(SqlException ex)
    {
    }
  }
}
