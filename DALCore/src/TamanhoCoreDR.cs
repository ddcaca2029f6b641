/*
 * Maps the Tamanho table to Tamanho entities by building column lists, insert and update fragments
 * and SQL parameters from lambda expressions over its fields, and reading rows back from a
 * SqlDataReader. Each int field serves twice: its name becomes a column reference, and its value
 * stores that column's ordinal in the current reader. buildIndex must run on a reader before fill,
 * because fill reads by those stored ordinals.
 */
using DALCore.Databases.SqlRecords;
using System;
using Entity;
using Util.Extensions;
using DALCore.Databases;
using System.Data;
using System.Data.SqlClient;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlFunction;

namespace DALCore.DataRecords
{
    public class TamanhoCoreDR : DataRecord<Tamanho>
    {

        #region Campos
        /// <summary>
        /// These hold column ordinals, not row values; until buildIndex sets them they stay at the
        /// int default of zero.
        /// </summary>
        public int Codigo;
        public int Nome;
        public int DataAlteracao;
        public int Status;


        public override String TABLE_NAME { get; } = "Tamanho";
        public override String TABLE_ALIAS { get; } = "Tamanho AS TamanhoCoreDR";
        #endregion

        #region Override
        /// <summary>
        /// The key filter compares Codigo alone.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField((() => Codigo));

        public override SqlParameter[] getParameters(Tamanho obj)
        {
            SqlParameter[] rtn = new SqlParameter[] {
                    SqlDbParameter.create(get(() => Codigo), SqlDbType.Int, obj.Codigo),  
                    SqlDbParameter.create(get(() => Nome), SqlDbType.VarChar, obj.Nome),  
                    SqlDbParameter.create(get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),  
                    SqlDbParameter.create(get(() => Status), SqlDbType.Int, obj.Status) 
                };

            return rtn;
        }

        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField((() => Codigo)) + @",
                    " + SqlField.onlyField((() => Nome)) + @",
                    " + SqlField.onlyField((() => DataAlteracao)) + @",
                    " + SqlField.onlyField((() => Status)) + @"
                    ";
        }

        /// <summary>
        /// The order must match allInsert field for field, because that method supplies the column
        /// list and this one the values in the same positions.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get((() => Codigo)) + @",
                    " + SqlFilter.get((() => Nome)) + @",
                    " + SqlFilter.get((() => DataAlteracao)) + @",
                    " + SqlFilter.get((() => Status)) + @"
                    ";
        }

        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField((() => Codigo)) + @",
                    " + SqlFilter.equalOnlyField((() => Nome)) + @",
                    " + SqlFilter.equalOnlyField((() => DataAlteracao)) + @",
                    " + SqlFilter.equalOnlyField((() => Status)) + @"
                    ";
        }

        /// <summary>
        /// Each value is read at the ordinal stored by buildIndex, with a converter matching the
        /// SqlDbType used for the same column in getParameters.
        /// </summary>
        public override Tamanho fill(SqlDataReader dr)
        {
            Tamanho rtn = new Tamanho()
            {
                Codigo = dr.toInt(Codigo),
                Nome = dr.toString(Nome),
                DataAlteracao = dr.toDateTime(DataAlteracao),
                Status = dr.toInt(Status)
            };

            return rtn;
        }

        /// <summary>
        /// No related table is read, so the join variant returns exactly what fill does.
        /// </summary>
        public override Tamanho fillJoin(SqlDataReader dr)
        {
            Tamanho rtn = fill(dr);

            return rtn;
        }

        /// <summary>
        /// The alias is passed on to getIndex, just as allFields passes it to SqlField.get, so
        /// callers should use the same alias for both.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Codigo = getIndex((() => Codigo), dr, alias);
            Nome = getIndex((() => Nome), dr, alias);
            DataAlteracao = getIndex((() => DataAlteracao), dr, alias);
            Status = getIndex((() => Status), dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// The four columns are listed in the same order that buildIndex resolves them.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get((() => Codigo), alias) + @",
                " + SqlField.get((() => Nome), alias) + @",
                " + SqlField.get((() => DataAlteracao), alias) + @",
                " + SqlField.get((() => Status), alias) + @"
                ";
        }
        #endregion Override
    }
}
