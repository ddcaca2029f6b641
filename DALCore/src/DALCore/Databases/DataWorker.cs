/*
 * Holds one shared Database, built by DatabaseFactory the first time DataWorker is used.
 */
using System;

namespace DALCore.Databases
{
    public class DataWorker
    {
        private static Database _db;
        public static Database db { get { return DataWorker._db; } }

        static DataWorker()
		{
			_db = null;

			try
			{
				_db = DatabaseFactory.createDatabase();
			}
			catch (Exception e)
			{
				throw e;
			}
		}
	}
}
