/*
 * Supplies the connection string and the Database type name that DatabaseFactory reads.
 */
using System;

namespace DALCore.Databases
{
	public class DatabaseFactorySectionHandler
	{
        public string ConnectionString
        {
            get
            {
                try
                {
                    return Entity.Connection.getCon();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
            }
        }

        /// <summary>
        /// DataWorker builds its Database only once, so this change has effect only if made before
        /// DataWorker's first use.
        /// </summary>
        public string TYPE_DATABASE = "DALCore.Databases.DbSql";
	}
}
