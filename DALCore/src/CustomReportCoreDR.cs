/*
 * Maps the CustomReport table to Entity.CustomReport objects for the DataRecord base class. Each
 * int field stands for one column. The lambda that names it, such as () => Ide, feeds the SQL text
 * builders and the parameter names, while buildIndex stores the column's ordinal in it for a given
 * reader. A reader must therefore go through buildIndex before fill; otherwise every field still
 * holds 0 and each value is read from the first column. The write paths (parameters, insert and
 * update lists) cover six columns, and the read paths add Id.
 */
using DALCore.Databases.SqlRecords;
using System;
using System.Linq.Expressions;
using Util.Extensions;
using DALCore.Databases;
using DALCore.DataRecords;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlFunction;
/// Gerado rallenormente @ 2025-11-15 13:34:22
using System.Data.SqlClient;

namespace DALCore.DataRecords
{
    /// Gerado rallenormente @ 2025-11-15 13:34:22 
    public  class CustomReportCoreDR: DataRecord<Entity.CustomReport>
    {

        /// <summary>
        /// Each field holds the ordinal that buildIndex found for its column in the current reader,
        /// and is 0 until then.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id appears only in fill, buildIndex and allFields, so it is read back but never sent in
        /// parameters, inserts or updates.
        /// </summary>
        public int Id;
        public int Nome;
        public int ComandoSql;
        public int Report;
        public int DataAlteracao;
        public int Status;

        /// <summary>
        /// The key condition compares Ide alone, the column that getParameters sends as a
        /// UniqueIdentifier.
        /// </summary>
        public override string PK{ get => equalOnlyField(() => Ide);}

        
        /// <summary>
        /// Builds one parameter per written column, pairing the name from get with its SQL type and
        /// the entity's value, so six parameters come back and none of them is for Id.
        /// </summary>
        public override SqlParameter[] getParameters(Entity.CustomReport obj)
        {
            SqlParameter[] prms = new SqlParameter[] 
            {
            SqlDbParameter.create(get(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            SqlDbParameter.create(get(() => Nome), System.Data.SqlDbType.VarChar, obj.Nome),
            SqlDbParameter.create(get(() => ComandoSql), System.Data.SqlDbType.VarChar, obj.ComandoSql),
            SqlDbParameter.create(get(() => Report), System.Data.SqlDbType.VarBinary, obj.Report),
            SqlDbParameter.create(get(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
            SqlDbParameter.create(get(() => Status), System.Data.SqlDbType.Int, obj.Status)
            };
            return prms;
        }
          
        /// <summary>
        /// Column list for an insert, in the same order as allInsertValues and getParameters; keep
        /// all three in step when a column is added.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + onlyField(() => Ide) + @",
                    " + onlyField(() => Nome) + @",
                    " + onlyField(() => ComandoSql) + @",
                    " + onlyField(() => Report) + @",
                    " + onlyField(() => DataAlteracao) + @",
                    " + onlyField(() => Status) + @"
                    ";
        }
        
         public override string allInsertValues()
        {     
             return @"
                    " + get(() => Ide) + @",
                    " + get(() => Nome) + @",
                    " + get(() => ComandoSql) + @",
                    " + get(() => Report) + @",
                    " + get(() => DataAlteracao) + @",
                    " + get(() => Status) + @"
                    ";
        }
        
        /// <summary>
        /// Assignment list for an update; it includes Ide as well as the data columns.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + equalOnlyField(() => Ide) + @",
                    " + equalOnlyField(() => Nome) + @",
                    " + equalOnlyField(() => ComandoSql) + @",
                    " + equalOnlyField(() => Report) + @",
                    " + equalOnlyField(() => DataAlteracao) + @",
                    " + equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Reads one row through the ordinals stored by buildIndex, converting each column with the
        /// typed reader extension that matches its entity property, such as toGuid for Ide and
        /// toByteArray for Report.
        /// </summary>
        public override Entity.CustomReport fill(SqlDataReader dr)
        {
            Entity.CustomReport obj = new Entity.CustomReport();
                 obj.Ide = dr.toGuid(Ide);
                 obj.Id = dr.toInt(Id);
                 obj.Nome = dr.toString(Nome);
                 obj.ComandoSql = dr.toString(ComandoSql);
                 obj.Report = dr.toByteArray(Report);
                 obj.DataAlteracao = dr.toDateTime(DataAlteracao);
                 obj.Status = dr.toInt(Status);
            return obj;
        }

        /// <summary>
        /// No joined tables are mapped, so a joined row is filled exactly like a plain one.
        /// </summary>
        public override Entity.CustomReport fillJoin(SqlDataReader dr)
        {
            Entity.CustomReport obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Overwrites each field with the ordinal getIndex finds in dr, optionally under alias, so
        /// later fill calls fit only readers with that same column layout.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = getIndex(() => Ide, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            Nome = getIndex(() => Nome, dr, alias);
            ComandoSql = getIndex(() => ComandoSql, dr, alias);
            Report = getIndex(() => Report, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
            Status = getIndex(() => Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null) => buildIndex(dr, alias);

        /// <summary>
        /// Select list of all seven columns, each passed through get with the alias, in the same
        /// order as buildIndex and fill.
        /// </summary>
        public override string allFields(string alias = null) 
        {
            return @"
                " + get(() => Ide, alias) + @",
                " + get(() => Id, alias) + @",
                " + get(() => Nome, alias) + @",
                " + get(() => ComandoSql, alias) + @",
                " + get(() => Report, alias) + @",
                " + get(() => DataAlteracao, alias) + @",
                " + get(() => Status, alias) + @"
                ";
        }

        public override string TABLE_NAME { get;  } = "CustomReport";
        
        /// <summary>
        /// Pairs the table name with an alias equal to this class's name.
        /// </summary>
        public override string TABLE_ALIAS { get;  } = "CustomReport AS CustomReportCoreDR";

    }

}
