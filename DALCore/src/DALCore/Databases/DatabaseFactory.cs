/*
 * Creates the Database subclass named by TYPE_DATABASE through its parameterless constructor, then
 * sets its connection string.
 */
using System;
using System.Reflection;

namespace DALCore.Databases
{
	public sealed class DatabaseFactory
	{
		public static DatabaseFactorySectionHandler sectionHandler = new DatabaseFactorySectionHandler();

		private DatabaseFactory()
		{
		}

		public static Database createDatabase()
		{

			try
			{
                Type type = Type.GetType(sectionHandler.TYPE_DATABASE);
				ConstructorInfo ci = type.GetConstructor(new Type[] { });

                Database db = (Database)ci.Invoke(null);
                db.connectionString = Entity.Connection.getCon();

                return db;
			}
			catch (Exception ex) {
				// Every failure is rethrown as a plain Exception naming the configured type. This
				// includes a name that Type.GetType cannot resolve, which leaves type null.
				throw new Exception("Error instantiating database " + sectionHandler.TYPE_DATABASE + ". " + ex.Message);
            }
        }
    }
}
