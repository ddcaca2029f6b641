using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DALCore.Databases;
using Xunit;

namespace DALCore.Tests
{
    /// <summary>
    /// A Database that runs nothing: it keeps the text and parameters of each command it is given,
    /// answers executeScalar with null and stops a query after keeping it.
    /// </summary>
    public class RecordingDatabase : Database
    {
        public class Stopped : Exception { }

        public List<KeyValuePair<string, List<SqlParameter>>> Sent = new List<KeyValuePair<string, List<SqlParameter>>>();

        /// <summary>The last command's text with its whitespace runs made single spaces.</summary>
        public string Sql { get { return Regex.Replace(Sent.Last().Key, @"\s+", " ").Trim(); } }

        public List<SqlParameter> Parameters { get { return Sent.Last().Value; } }

        public object Value(string name) { return Parameters.Single(p => p.ParameterName == name).Value; }

        private void keep(SqlCommand cmd) { Sent.Add(new KeyValuePair<string, List<SqlParameter>>(cmd.CommandText, cmd.Parameters.Cast<SqlParameter>().ToList())); }

        public override void executeNonQuery(SqlCommand cmd) { keep(cmd); }
        public override SqlDataReader executeQuery(SqlCommand cmd) { keep(cmd); throw new Stopped(); }
        public override object executeScalar(SqlCommand cmd) { keep(cmd); return null; }

        /// <summary>Puts this database in DataWorker's place while action runs, then the earlier one back.</summary>
        public void runAsDatabase(Action action)
        {
            FieldInfo dbAtual = typeof(DataWorker).GetField("_db", BindingFlags.NonPublic | BindingFlags.Static);
            var anterior = DataWorker.db;
            dbAtual.SetValue(null, this);
            try
            {
                action();
            }
            finally
            {
                dbAtual.SetValue(null, anterior);
            }
        }

        /// <summary>
        /// Puts a RecordingDatabase in DataWorker's place while query runs until its first query
        /// stops, then puts the earlier database back and returns the recording.
        /// </summary>
        public static RecordingDatabase recordUntilStopped(Action query)
        {
            var rec = new RecordingDatabase();
            rec.runAsDatabase(() => Assert.Throws<Stopped>(query));
            return rec;
        }
    }
}
