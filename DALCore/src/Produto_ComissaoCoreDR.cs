/*
 * Maps rows of the Produto_Comissao table to Produto_Comissao objects and back through the shared
 * DataRecord base. The int fields hold column ordinals. buildIndex sets them from an open
 * SqlDataReader and fill reads each row through them, so buildIndex must run first on every new
 * reader. The remaining members emit the column list, value placeholders, update assignments,
 * select list and SqlParameter array for the same nine columns. Each member names a column by
 * passing a lambda on the matching field to a helper.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Unlike ProdutoValidadeCoreDR, every indexed column here is also written, so all nine fields
    /// appear in every member.
    /// </summary>
    public class Produto_ComissaoCoreDR : DataRecord<Produto_Comissao>
    {
		/// <summary>
		/// Each field is 0 until buildIndex assigns it, so calling fill first would pass ordinal 0
		/// for every column.
		/// </summary>
		public int Ide;
		public int Produto__Codigo;
		/// <summary>
		/// Margem_Inicial and Margem_Final are sent as Decimal and read back with toDecimal;
		/// nothing in this class checks that the start is below the end.
		/// </summary>
		public int Margem_Inicial;
		public int Margem_Final;
		/// <summary>
		/// Comissao_Perc and Comissao_Valor are stored side by side as separate Decimal columns,
		/// and this class writes and reads both without choosing between them.
		/// </summary>
		public int Comissao_Perc;
		public int Comissao_Valor;
		public int Data_Alteracao;
		public int Status;
		public int Produto__Ide;

		public override string TABLE_NAME => "Produto_Comissao";

        public override string TABLE_ALIAS => "Produto_Comissao AS Produto_ComissaoCoreDR";

        /// <summary>
        /// The key filter compares only Ide, and Ide is sent as UniqueIdentifier, so the value
        /// given for it must be a Guid.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => this.Ide);

        /// <summary>
        /// Nine parameters, one per column, named by the same SqlFilter.get calls as
        /// allInsertValues so those placeholders bind here; Produto__Codigo goes as VarChar and
        /// both identifiers as UniqueIdentifier.
        /// </summary>
        public override SqlParameter[] getParameters(Produto_Comissao obj)
        {
            SqlParameter[] parm = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => this.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				SqlDbParameter.create(SqlFilter.get(() => this.Produto__Codigo), SqlDbType.VarChar, obj.Produto__Codigo),
				SqlDbParameter.create(SqlFilter.get(() => this.Margem_Inicial), SqlDbType.Decimal, obj.Margem_Inicial),
				SqlDbParameter.create(SqlFilter.get(() => this.Margem_Final), SqlDbType.Decimal, obj.Margem_Final),
				SqlDbParameter.create(SqlFilter.get(() => this.Comissao_Perc), SqlDbType.Decimal, obj.Comissao_Perc),
				SqlDbParameter.create(SqlFilter.get(() => this.Comissao_Valor), SqlDbType.Decimal, obj.Comissao_Valor),
				SqlDbParameter.create(SqlFilter.get(() => this.Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
				SqlDbParameter.create(SqlFilter.get(() => this.Status), SqlDbType.Int, obj.Status),
				SqlDbParameter.create(SqlFilter.get(() => this.Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide)
            };
            return parm;
        }

        /// <summary>
        /// The order must match allInsertValues one for one, or values land in the wrong columns;
        /// for example, swapping the two margin lines in only one method would store Margem_Final
        /// as Margem_Inicial.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    "+ SqlField.onlyField(() => this.Ide) + @",
                    "+ SqlField.onlyField(() => this.Produto__Codigo) + @",
                    "+ SqlField.onlyField(() => this.Margem_Inicial) + @",
                    "+ SqlField.onlyField(() => this.Margem_Final) + @",
                    "+ SqlField.onlyField(() => this.Comissao_Perc) + @",
                    "+ SqlField.onlyField(() => this.Comissao_Valor) + @",
                    "+ SqlField.onlyField(() => this.Data_Alteracao) + @",
                    "+ SqlField.onlyField(() => this.Status) + @",
                    "+ SqlField.onlyField(() => this.Produto__Ide) + @"
                    ";
        }

        /// <summary>
        /// Emits placeholders only; the actual values come from getParameters, so both must list
        /// the same nine names.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => this.Ide) + @",
                    " + SqlFilter.get(() => this.Produto__Codigo) + @",
                    " + SqlFilter.get(() => this.Margem_Inicial) + @",
                    " + SqlFilter.get(() => this.Margem_Final) + @",
                    " + SqlFilter.get(() => this.Comissao_Perc) + @",
                    " + SqlFilter.get(() => this.Comissao_Valor) + @",
                    " + SqlFilter.get(() => this.Data_Alteracao) + @",
                    " + SqlFilter.get(() => this.Status) + @",
                    " + SqlFilter.get(() => this.Produto__Ide) + @"
                    ";
        }

        /// <summary>
        /// Assigns all nine columns, Ide included, so an update built from this also writes the key
        /// column.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => this.Ide) + @",
                    " + SqlFilter.equalOnlyField(() => this.Produto__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => this.Margem_Inicial) + @",
                    " + SqlFilter.equalOnlyField(() => this.Margem_Final) + @",
                    " + SqlFilter.equalOnlyField(() => this.Comissao_Perc) + @",
                    " + SqlFilter.equalOnlyField(() => this.Comissao_Valor) + @",
                    " + SqlFilter.equalOnlyField(() => this.Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => this.Status) + @",
                    " + SqlFilter.equalOnlyField(() => this.Produto__Ide) + @"
                    ";
        }

        /// <summary>
        /// Reads one row through the stored ordinals, using toDecimal for the four money and margin
        /// columns and toGuid for both identifiers.
        /// </summary>
        public override Produto_Comissao fill(SqlDataReader dr)
        {
            Produto_Comissao obj = new Produto_Comissao();

            obj.Ide = dr.toGuid(Ide);
			obj.Produto__Codigo = dr.toString(Produto__Codigo);
			obj.Margem_Inicial = dr.toDecimal(Margem_Inicial);
			obj.Margem_Final = dr.toDecimal(Margem_Final);
			obj.Comissao_Perc = dr.toDecimal(Comissao_Perc);
			obj.Comissao_Valor = dr.toDecimal(Comissao_Valor);
			obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
			obj.Status = dr.toInt(Status);
			obj.Produto__Ide = dr.toGuid(Produto__Ide);

            return obj;
        }

        /// <summary>
        /// Returns the same object as fill, so a joined query loads no related Produto.
        /// </summary>
        public override Produto_Comissao fillJoin(SqlDataReader dr)
        {
            Produto_Comissao obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Resolves all nine ordinals against the current reader, passing alias unchanged to each
        /// lookup; run it once per reader, before any fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => this.Ide, dr, alias);
            Produto__Codigo = SqlFunction.getIndex(() => this.Produto__Codigo, dr, alias);
            Margem_Inicial = SqlFunction.getIndex(() => this.Margem_Inicial, dr, alias);
            Margem_Final = SqlFunction.getIndex(() => this.Margem_Final, dr, alias);
            Comissao_Perc = SqlFunction.getIndex(() => this.Comissao_Perc, dr, alias);
            Comissao_Valor = SqlFunction.getIndex(() => this.Comissao_Valor, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => this.Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => this.Status, dr, alias);
            Produto__Ide = SqlFunction.getIndex(() => this.Produto__Ide, dr, alias);
        }

        /// <summary>
        /// Delegates to buildIndex, which matches fillJoin reading no extra columns.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }

        /// <summary>
        /// Builds the select list for all nine columns with the given alias, in the same order as
        /// the field declarations.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => this.Ide, alias) + @",
                " + SqlField.get(() => this.Produto__Codigo, alias) + @",
                " + SqlField.get(() => this.Margem_Inicial, alias) + @",
                " + SqlField.get(() => this.Margem_Final, alias) + @",
                " + SqlField.get(() => this.Comissao_Perc, alias) + @",
                " + SqlField.get(() => this.Comissao_Valor, alias) + @",
                " + SqlField.get(() => this.Data_Alteracao, alias) + @",
                " + SqlField.get(() => this.Status, alias) + @",
                " + SqlField.get(() => this.Produto__Ide, alias) + @"
                ";
        }
    }
}
