using Entity;
using Util.Extensions;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Data Record for the Banco table.
    /// </summary>
    public class BancoCoreDR : Databases.DataRecord<Banco>
    {
        /// <summary>
        /// Codigo field index
        /// </summary>
        public Int32 Codigo;

        /// <summary>
        /// Nome field index
        /// </summary>
        public Int32 Nome;

        /// <summary>
        /// Data_Alteracao field index
        /// </summary>
        public Int32 Data_Alteracao;

        /// <summary>
        /// Primary Key of Banco table.
        /// </summary>
        public override string PK
        {
            // The key filter uses only Codigo, so updates and deletes built on it address a row by
            // Codigo alone.
            get{return SqlFilter.equalOnlyField(() => Codigo);}
        }
        /// <summary>
        /// Returns the Banco parameters filled, to be used in queries.
        /// </summary>
        /// <param name="obj">Banco object</param>
        /// <returns>Banco parameters</returns>
        public override SqlParameter[] getParameters(Banco obj)
        {
            // Parameter names come from the same lambdas as allInsertValues and allUpdateValues,
            // so the placeholders in those strings match these parameters; a field added in one
            // place must be added in all three.
            SqlParameter[] p = new SqlParameter[] 
            {
                SqlDbParameter.create(SqlFilter.get(() => Codigo),SqlDbType.Int,obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome),SqlDbType.VarChar,obj.Nome),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao),SqlDbType.DateTime,obj.Data_Alteracao),
            };
            return p;
        }
        /// <summary>
        /// Returns all fields in insert context
        /// </summary>
        /// <returns>fields</returns>
        public override string allInsert()
        {
            // Column order here must match allInsertValues one to one; no separator follows the
            // last field.
            return
                @"
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @"
                    ";
        }
        /// <summary>
        /// Returns all values of parameters in insert context
        /// </summary>
        /// <returns>values</returns>
        public override string allInsertValues()
        {
            return
                @"
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @"
                    ";
        }
        /// <summary>
        /// Returns all fields in update context
        /// </summary>
        /// <returns>fields</returns>
        public override string allUpdateValues()
        {
            // The update list also sets Codigo, so the parameter array must carry the current code
            // or the key itself changes.
            return
                @"
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @"
                    ";

        }
        /// <summary>
        /// Returns a Banco, extracted from SqlDataReader
        /// </summary>
        /// <param name="dr">SqlDataReader as a Banco</param>
        /// <returns>Banco</returns>
        public override Banco fill(SqlDataReader dr)
        {
            Banco obj = new Banco();
            // Reads by the column positions stored by buildIndex; the fields still hold their
            // defaults until it has run.
            obj.Codigo = dr.toInt(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            return obj;
        }
        /// <summary>
        /// Returns a joined Banco, extracted from SqlDataReader
        /// </summary>
        /// <param name="dr">SqlDataReader as a joined Banco</param>
        /// <returns>Banco</returns>
        public override Banco fillJoin(SqlDataReader dr)
        {
            // The table has no joined data, so a joined row is read exactly like a plain one.
            Banco obj = fill(dr);
            return obj;
        }
        /// <summary>
        /// Bind the Fields with the Row
        /// </summary>
        /// <param name="dr">SqlDataReader with Row</param>
        /// <param name="alias">Table Alias</param>
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            // Each field is set to the reader's column position for that column, looked up under
            // the given alias, and fill reads those positions, so this must run against the same
            // reader before fill.
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
        }
        /// <summary>
        /// Bind the Fields with the Joined Row
        /// </summary>
        /// <param name="dr">SqlDataReader with Joined Row</param>
        /// <param name="alias">Table Alias</param>
        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            // No joined columns exist, so joined binding reuses the plain index lookup.
            buildIndex(dr, alias);
        }
        /// <summary>
        /// Returns all fields, in context
        /// </summary>
        public override string allFields(String alias = null)
        {

            // Alias is passed through, so joined selects can qualify each column with the same
            // alias later given to buildIndex.
            return @"
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @"
                ";
        }

        /// <summary>
        /// Table Banco common name
        /// </summary>
        override public String TABLE_NAME
        {
            get;
        } = "Bancos";
        /// <summary>
        /// Table Banco alias name
        /// </summary>
        override public String TABLE_ALIAS
        {
            // The alias text must match the alias used in allFields and buildIndex for column
            // lookup to succeed.
            get;
        } = "Bancos AS BancoCoreDR";
    }
}
