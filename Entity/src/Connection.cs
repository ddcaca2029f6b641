using System;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using Entity.Enumerators;

namespace Entity
{
    /// <summary>
    /// SQL Server connection of the programs, built from ArqID.txt (local database) or
    /// ArqIDServidor.txt (the Bridge server) beside the program; Tipo tells which one is in use.
    /// </summary>
    public class Connection
    {
        public const string DATABASE = "MibeVio";
        public const string ENTITY_METADATA = "res://*/dbEntities.csdl|res://*/dbEntities.ssdl|res://*/dbEntities.msl";

        public static Connection Instance { get; } = new Connection();

        public TipoConnection Tipo { get; private set; } = TipoConnection.LOCAL;

        public void changeToLocal() => Tipo = TipoConnection.LOCAL;

        public void changeToBridge() => Tipo = TipoConnection.BRIDGE;

        public static bool isLocal() => Instance.Tipo == TipoConnection.LOCAL;

        public static SqlConnectionStringBuilder getConnectionBuilder()
        {
            ArqID arq = ArqID.readArqID();
            var builder = new SqlConnectionStringBuilder { DataSource = arq.DataSource, ConnectTimeout = arq.Timeout };
            if (arq.AttachFile.Length > 0)
            {
                builder.AttachDBFilename = arq.AttachFile;
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.InitialCatalog = DATABASE;
                builder.UserID = arq.User;
                builder.Password = arq.Password;
            }
            return builder;
        }

        public static string getCon() => getConnectionBuilder().ConnectionString;

        /// <summary>
        /// Entity Framework connection string of DAL.dbEntities over the connection in use.
        /// </summary>
        public static string getConnEntity => toEntity(getConnectionBuilder());

        /// <summary>
        /// Entity Framework connection string over the Bridge server, whichever connection is in use.
        /// </summary>
        public static string getConnEntityBridge()
        {
            TipoConnection tipo = Instance.Tipo;
            Instance.changeToBridge();
            try { return getConnEntity; }
            finally { Instance.Tipo = tipo; }
        }

        private static string toEntity(SqlConnectionStringBuilder builder)
        {
            builder.MultipleActiveResultSets = true;
            return new EntityConnectionStringBuilder
            {
                Metadata = ENTITY_METADATA,
                Provider = "System.Data.SqlClient",
                ProviderConnectionString = builder.ConnectionString
            }.ConnectionString;
        }

        /// <summary>
        /// Throws when the connection file of the connection in use is missing or unreadable.
        /// </summary>
        public static void verifyArqID()
        {
            string path = Path.Combine(Login.get.isWebService ? AppDomain.CurrentDomain.BaseDirectory : Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ArqID.getArqIdFileName());
            if (!File.Exists(path))
                throw new Exception("Não foi possivel encontrar o arquivo de configurações no caminho: " + path);
            ArqID.readArqID();
        }
    }
}
