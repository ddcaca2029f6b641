using System.Data.SqlClient;

namespace DALCore.Databases
{
    /// <summary>
    /// The shared transaction of the current thread. While it is active, DbSql runs every command on
    /// its connection and transaction. BeginTransaction calls nest: only the outermost Commit commits,
    /// and a Rollback at any depth rolls the whole transaction back and ends it.
    /// </summary>
    public class DbHelper
    {
        [System.ThreadStatic]
        private static DbHelper _get;

        public static DbHelper get { get { return _get ?? (_get = new DbHelper()); } }
        public static DbHelper Get { get { return get; } }

        private int depth;

        public SqlConnection Connection { get; private set; }
        public SqlTransaction Transaction { get; private set; }

        public bool isActive { get { return Transaction != null; } }
        public bool isNotActive { get { return !isActive; } }

        public void BeginTransaction()
        {
            if (depth == 0)
            {
                SqlConnection conn = DataWorker.db.createOpenConnection();
                try
                {
                    Transaction = conn.BeginTransaction();
                }
                catch
                {
                    conn.Close();
                    throw;
                }
                Connection = conn;
            }
            depth++;
        }

        public void Commit()
        {
            if (isNotActive)
                return;
            if (--depth > 0)
                return;
            try
            {
                Transaction.Commit();
            }
            finally
            {
                end();
            }
        }

        public void Rollback()
        {
            if (isNotActive)
                return;
            try
            {
                Transaction.Rollback();
            }
            finally
            {
                end();
            }
        }

        private void end()
        {
            Transaction.Dispose();
            Connection.Close();
            Transaction = null;
            Connection = null;
            depth = 0;
        }
    }
}
