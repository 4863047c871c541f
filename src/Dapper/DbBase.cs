/*
 * Holds one SQLite connection, opened on construction, and at most one transaction that callers
 * start, commit or roll back through the same object. Conn reopens the connection if it was
 * closed, and Tran gives the active transaction or null. Dispose commits a pending transaction on
 * an open connection before closing it.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace Dapper
{
    public class DbBase:IDisposable
    {
        IDbConnection connection;
        IDbTransaction transaction;
        public DbBase(string conn)
        {
            connection = new SQLiteConnection(conn);
            connection.Open();
        }        
        public IDbConnection Conn
        {
            get
            {
                // A connection that callers have closed is reopened here on its next access.
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                return connection;
            } 
        }
        public IDbTransaction Tran
        {
            get
            {
                return transaction;
            }
        }
        public void ChangePassword(string newPassword) {
            ((SQLiteConnection)Conn).ChangePassword(newPassword);
        }
        public void BeginTransation()
        {
            // A call while a transaction is active does nothing, so callers share one transaction
            // until it ends.
            if (transaction == null)
            {
                transaction = connection.BeginTransaction();
            }
        }
        private void CloseConnection()
        {
            if (connection != null)
            {
                if (connection.State == ConnectionState.Open)
                {
                    if (transaction != null)
                    {
                        // Disposal keeps uncommitted work: it commits rather than rolls back.
                        transaction.Commit();
                        transaction = null;
                    } 
                    connection.Close();
                    connection = null;
                } 
            }
        }
        public void Dispose()
        {
            CloseConnection();
        }

        public void EndTransaction()
        {
            if (transaction != null)
            {
                try
                {
                    transaction.Commit();
                }
                finally
                {
                    // Cleared even when Commit throws, so a later BeginTransation starts a fresh
                    // transaction.
                    transaction = null;
                }
            }
        }
        public void RollBack()
        {
            if (transaction != null)
            {
                try
                {
                    transaction.Rollback();
                }
                finally
                {
                    // Likewise cleared if Rollback throws.
                    transaction = null;
                }
            }
        }
    }
}
