/*
 * Maps the TipoJornadaTrabalho table to its entity. It builds the SQL column lists, the insert and
 * update fragments and the typed parameters from lambda expressions naming its fields, and it
 * turns SqlDataReader rows into entities. The int fields store the reader ordinals that buildIndex
 * resolves, and fill reads through them, so buildIndex must run on a reader first. Id is selected
 * and read but is absent from the parameters, insert and update lists, so its value only ever
 * comes in from query results.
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
    public class TipoJornadaTrabalhoCoreDR : DataRecord<TipoJornadaTrabalho>
    {

        #region Campos
        /// <summary>
        /// Like the others, this field holds a column ordinal; the matching entity property holds a
        /// Guid.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id appears only in allFields, buildIndex and fill, never in the write paths.
        /// </summary>
        public int Id;
        public int Codigo;
        public int Tipo;
        public int Descricao;
        public int DataAlteracao;
        public int Status;


        public override String TABLE_NAME { get; } = "TipoJornadaTrabalho";
        public override String TABLE_ALIAS { get; } = "TipoJornadaTrabalho AS TipoJornadaTrabalhoCoreDR";
        #endregion

        #region Override
        /// <summary>
        /// The key filter compares the Guid column Ide, not the int Id or Codigo.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField((() => Ide));

        /// <summary>
        /// This returns six parameters, one per written column, with Id left out; the SqlDbType
        /// chosen for each column matches the converter that fill uses to read it back.
        /// </summary>
        public override SqlParameter[] getParameters(TipoJornadaTrabalho obj)
        {
            SqlParameter[] rtn = new SqlParameter[] {
                    SqlDbParameter.create(get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),  
                    SqlDbParameter.create(get(() => Codigo), SqlDbType.Int, obj.Codigo),  
                    SqlDbParameter.create(get(() => Tipo), SqlDbType.Int, obj.Tipo),  
                    SqlDbParameter.create(get(() => Descricao), SqlDbType.VarChar, obj.Descricao),  
                    SqlDbParameter.create(get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),  
                    SqlDbParameter.create(get(() => Status), SqlDbType.Int, obj.Status) 
                };

            return rtn;
        }

        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField((() => Ide)) + @",
                    " + SqlField.onlyField((() => Codigo)) + @",
                    " + SqlField.onlyField((() => Tipo)) + @",
                    " + SqlField.onlyField((() => Descricao)) + @",
                    " + SqlField.onlyField((() => DataAlteracao)) + @",
                    " + SqlField.onlyField((() => Status)) + @"
                    ";
        }

        /// <summary>
        /// These values are in the same order and have the same six-field set as allInsert, so each
        /// value lines up with its column.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get((() => Ide)) + @",
                    " + SqlFilter.get((() => Codigo)) + @",
                    " + SqlFilter.get((() => Tipo)) + @",
                    " + SqlFilter.get((() => Descricao)) + @",
                    " + SqlFilter.get((() => DataAlteracao)) + @",
                    " + SqlFilter.get((() => Status)) + @"
                    ";
        }

        /// <summary>
        /// This produces one equality fragment per written field, joined by commas; Id has no
        /// entry, so any update built from it leaves that column untouched.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField((() => Ide)) + @",
                    " + SqlFilter.equalOnlyField((() => Codigo)) + @",
                    " + SqlFilter.equalOnlyField((() => Tipo)) + @",
                    " + SqlFilter.equalOnlyField((() => Descricao)) + @",
                    " + SqlFilter.equalOnlyField((() => DataAlteracao)) + @",
                    " + SqlFilter.equalOnlyField((() => Status)) + @"
                    ";
        }

        /// <summary>
        /// Each column is read at the ordinal set by buildIndex; Ide is read through toGuid to
        /// match its UniqueIdentifier parameter.
        /// </summary>
        public override TipoJornadaTrabalho fill(SqlDataReader dr)
        {
            TipoJornadaTrabalho rtn = new TipoJornadaTrabalho()
            {
                Ide = dr.toGuid(Ide),
                Id = dr.toInt(Id),
                Codigo = dr.toInt(Codigo),
                Tipo = dr.toInt(Tipo),
                Descricao = dr.toString(Descricao),
                DataAlteracao = dr.toDateTime(DataAlteracao),
                Status = dr.toInt(Status)
            };

            return rtn;
        }

        /// <summary>
        /// No related records are loaded here, so the result is the same as fill.
        /// </summary>
        public override TipoJornadaTrabalho fillJoin(SqlDataReader dr)
        {
            TipoJornadaTrabalho rtn = fill(dr);

            return rtn;
        }

        /// <summary>
        /// All seven columns are resolved, including Id, so that fill can read it; the alias is
        /// passed through to getIndex unchanged.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Ide = getIndex((() => Ide), dr, alias);
            Id = getIndex((() => Id), dr, alias);
            Codigo = getIndex((() => Codigo), dr, alias);
            Tipo = getIndex((() => Tipo), dr, alias);
            Descricao = getIndex((() => Descricao), dr, alias);
            DataAlteracao = getIndex((() => DataAlteracao), dr, alias);
            Status = getIndex((() => Status), dr, alias);
        }

        /// <summary>
        /// With no joined tables, this resolves the same ordinals as buildIndex.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// These are the seven selected columns, in the same order as buildIndex, each qualified by
        /// the optional alias.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get((() => Ide), alias) + @",
                " + SqlField.get((() => Id), alias) + @",
                " + SqlField.get((() => Codigo), alias) + @",
                " + SqlField.get((() => Tipo), alias) + @",
                " + SqlField.get((() => Descricao), alias) + @",
                " + SqlField.get((() => DataAlteracao), alias) + @",
                " + SqlField.get((() => Status), alias) + @"
                ";
        }
        #endregion Override
    }
}
