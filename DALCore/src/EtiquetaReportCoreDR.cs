/*
 * Maps the EtiquetaReport table to Entity.EtiquetaReport objects through the DataRecord base
 * class. Every int field doubles as a column handle. Lambdas such as () => Nome give its name to
 * the insert, update, select and parameter builders, and buildIndex fills it with the column's
 * ordinal in the current reader. fill then reads a row through those ordinals, so buildIndex has
 * to run on the reader first; otherwise all fields are still 0 and each value comes from the first
 * column. The same seven columns appear in every list, in one fixed order.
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
/// Gerado rallenormente @ 2025-08-26 13:59:43
using System.Data.SqlClient;

namespace DALCore.DataRecords
{
    /// Gerado rallenormente @ 2025-08-26 13:59:43 
    public  class EtiquetaReportCoreDR: DataRecord<Entity.EtiquetaReport>
    {

        /// <summary>
        /// Each field is an ordinal set by buildIndex and left at 0 before that; no column here is
        /// read without also being written.
        /// </summary>
        public int Ide;
        public int Nome;
        public int Report;
        public int DataAlteracao;
        public int Status;
        public int Tipo;
        public int PreVisualizar;

        /// <summary>
        /// The key condition uses Ide only, sent as a UniqueIdentifier by getParameters.
        /// </summary>
        public override string PK{ get => equalOnlyField(() => Ide);}

        
        /// <summary>
        /// One parameter per column, named through get and typed per column; PreVisualizar goes out
        /// as Bit, and fill reads it back with toBool.
        /// </summary>
        public override SqlParameter[] getParameters(Entity.EtiquetaReport obj)
        {
            SqlParameter[] prms = new SqlParameter[] 
            {
            SqlDbParameter.create(get(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            SqlDbParameter.create(get(() => Nome), System.Data.SqlDbType.VarChar, obj.Nome),
            SqlDbParameter.create(get(() => Report), System.Data.SqlDbType.VarBinary, obj.Report),
            SqlDbParameter.create(get(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
            SqlDbParameter.create(get(() => Status), System.Data.SqlDbType.Int, obj.Status),
            SqlDbParameter.create(get(() => Tipo), System.Data.SqlDbType.Int, obj.Tipo),
            SqlDbParameter.create(get(() => PreVisualizar), System.Data.SqlDbType.Bit, obj.PreVisualizar)
            };
            return prms;
        }
          
        /// <summary>
        /// Column names for an insert; allInsertValues and getParameters list the same seven
        /// members in this order, so a new column must go into all three.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + onlyField(() => Ide) + @",
                    " + onlyField(() => Nome) + @",
                    " + onlyField(() => Report) + @",
                    " + onlyField(() => DataAlteracao) + @",
                    " + onlyField(() => Status) + @",
                    " + onlyField(() => Tipo) + @",
                    " + onlyField(() => PreVisualizar) + @"
                    ";
        }
        
         /// <summary>
         /// Value side of the insert, built from get for each member, matching allInsert position
         /// by position.
         /// </summary>
         public override string allInsertValues()
        {     
             return @"
                    " + get(() => Ide) + @",
                    " + get(() => Nome) + @",
                    " + get(() => Report) + @",
                    " + get(() => DataAlteracao) + @",
                    " + get(() => Status) + @",
                    " + get(() => Tipo) + @",
                    " + get(() => PreVisualizar) + @"
                    ";
        }
        
        /// <summary>
        /// Assignment list for an update, covering all seven columns including the key Ide.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + equalOnlyField(() => Ide) + @",
                    " + equalOnlyField(() => Nome) + @",
                    " + equalOnlyField(() => Report) + @",
                    " + equalOnlyField(() => DataAlteracao) + @",
                    " + equalOnlyField(() => Status) + @",
                    " + equalOnlyField(() => Tipo) + @",
                    " + equalOnlyField(() => PreVisualizar) + @"
                    ";
        }

        /// <summary>
        /// Builds the entity from the current row using the stored ordinals, one typed conversion
        /// per column, for example toInt for both Status and Tipo.
        /// </summary>
        public override Entity.EtiquetaReport fill(SqlDataReader dr)
        {
            Entity.EtiquetaReport obj = new Entity.EtiquetaReport();
                 obj.Ide = dr.toGuid(Ide);
                 obj.Nome = dr.toString(Nome);
                 obj.Report = dr.toByteArray(Report);
                 obj.DataAlteracao = dr.toDateTime(DataAlteracao);
                 obj.Status = dr.toInt(Status);
                 obj.Tipo = dr.toInt(Tipo);
                 obj.PreVisualizar = dr.toBool(PreVisualizar);
            return obj;
        }

        /// <summary>
        /// With no joins mapped, a joined row needs nothing beyond fill.
        /// </summary>
        public override Entity.EtiquetaReport fillJoin(SqlDataReader dr)
        {
            Entity.EtiquetaReport obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Replaces each stored ordinal with the one getIndex finds in dr, under alias when given;
        /// the results stay valid only for readers with the same columns in the same places.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = getIndex(() => Ide, dr, alias);
            Nome = getIndex(() => Nome, dr, alias);
            Report = getIndex(() => Report, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
            Status = getIndex(() => Status, dr, alias);
            Tipo = getIndex(() => Tipo, dr, alias);
            PreVisualizar = getIndex(() => PreVisualizar, dr, alias);
        }

        /// <summary>
        /// Join readers are indexed exactly like plain ones.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
           buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list of the seven columns, each formed by get with the alias, in the order
        /// buildIndex expects.
        /// </summary>
        public override string allFields(string alias = null) 
        {
            return @"
                " + get(() => Ide, alias) + @",
                " + get(() => Nome, alias) + @",
                " + get(() => Report, alias) + @",
                " + get(() => DataAlteracao, alias) + @",
                " + get(() => Status, alias) + @",
                " + get(() => Tipo, alias) + @",
                " + get(() => PreVisualizar, alias) + @"
                ";
        }

        public override string TABLE_NAME { get;  } = "EtiquetaReport";
        
        /// <summary>
        /// Table name followed by an alias that repeats this class's name.
        /// </summary>
        public override string TABLE_ALIAS { get;  } = "EtiquetaReport AS EtiquetaReportCoreDR";

    }

}
