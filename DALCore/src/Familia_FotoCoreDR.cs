/*
 * Maps the Familia_Foto table to Familia_Foto entities by building the SQL column lists and
 * parameter names for insert, update and select, creating typed parameters from an entity, and
 * reading rows back. The two int fields are filled per reader by buildIndex, and fill then passes
 * them to the reader helpers, so buildIndex must run on a reader before fill.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class Familia_FotoCoreDR : DataRecord<Familia_Foto>
    {
        /// <summary>
        /// Holds whatever SqlFunction.getIndex returned for this column, not a value of the record.
        /// </summary>
        public int CodigoFamilia;
        public int Foto;
        public override string TABLE_NAME { get; } = "Familia_Foto";
        public override string TABLE_ALIAS { get;} = "Familia_Foto AS Familia_FotoCoreDR";
        /// <summary>
        /// The key uses CodigoFamilia alone, so a key match finds at most one photo per family.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => CodigoFamilia);
        public override SqlParameter[] getParameters(Familia_Foto obj)
        {
            SqlParameter[] parameters = {
            SqlDbParameter.create(SqlFilter.get(() => CodigoFamilia), System.Data.SqlDbType.Int, obj.CodigoFamilia),
            SqlDbParameter.create(SqlFilter.get(() => Foto), System.Data.SqlDbType.VarBinary, obj.Foto)
            };
            return parameters;
        }

        public override string allInsert()
        {
            return @"

                    " + SqlField.onlyField(() => CodigoFamilia) + @",
                    " + SqlField.onlyField(() => Foto) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"

                    " + SqlFilter.get(() => CodigoFamilia) + @",
                    " + SqlFilter.get(() => Foto) + @"
                    ";
        }

        /// <summary>
        /// CodigoFamilia is also in the SET list, so an update rewrites the key column with its own
        /// parameter.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"

                    " + SqlFilter.equalOnlyField(() => CodigoFamilia) + @",
                    " + SqlFilter.equalOnlyField(() => Foto) + @"
                    ";
        }

        public override Familia_Foto fill(SqlDataReader dr)
        {
            Familia_Foto obj = new Familia_Foto();
            obj.CodigoFamilia = dr.toInt(CodigoFamilia);
            obj.Foto = dr.toByteArray(Foto);
            return obj;
        }

        /// <summary>
        /// There are no joined tables, so the join variants delegate to the plain ones.
        /// </summary>
        public override Familia_Foto fillJoin(SqlDataReader dr)
        {
            Familia_Foto obj = fill(dr);
            
            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            CodigoFamilia = SqlFunction.getIndex(() => CodigoFamilia, dr, alias);
            Foto = SqlFunction.getIndex(() => Foto, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// The optional alias is passed to SqlField.get for each column.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => CodigoFamilia, alias) + @",
                " + SqlField.get(() => Foto, alias) + @"
                ";
        }
    }
}
