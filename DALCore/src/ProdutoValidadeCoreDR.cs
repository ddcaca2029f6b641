/*
 * Maps rows of the ProdutoValidade table to ProdutoValidade objects and back, through the shared
 * DataRecord base. Its int fields hold column ordinals, not row data. buildIndex fills them from
 * an open SqlDataReader, and fill then reads each row through those ordinals, so buildIndex must
 * run on a reader before fill. The other members build SQL fragments and parameters for insert,
 * update and select. Each one names a column by handing a helper a lambda on the matching field.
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
    /// An instance keeps the ordinals of the reader it was last indexed against, so a reader with a
    /// different column order needs buildIndex to run again.
    /// </summary>
    public class ProdutoValidadeCoreDR : DataRecord<ProdutoValidade>
    {
		/// <summary>
		/// Until buildIndex runs, each of these fields is 0, the default for int, so fill would
		/// pass 0 as the ordinal for every column.
		/// </summary>
		public int Ide;
		/// <summary>
		/// Id is selected, indexed and read into the object, but getParameters, allInsert,
		/// allInsertValues and allUpdateValues leave it out, so nothing here ever writes it.
		/// </summary>
		public int Id;
		public int Produto__Codigo;
		public int Validade;
		public int DataAlteracao;
		public int Status;
		public int Produto__Ide;

		public override string TABLE_NAME => "ProdutoValidade";

        public override string TABLE_ALIAS => "ProdutoValidade AS ProdutoValidadeCoreDR";

        public override string PK => SqlFilter.equalOnlyField(() => this.Ide);

        /// <summary>
        /// Parameters are named by the same SqlFilter.get calls that allInsertValues uses, which
        /// lets those placeholders bind to these values; Id gets no parameter.
        /// </summary>
        public override SqlParameter[] getParameters(ProdutoValidade obj)
        {
            SqlParameter[] parm = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => this.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				SqlDbParameter.create(SqlFilter.get(() => this.Produto__Codigo), SqlDbType.VarChar, obj.Produto__Codigo),
				SqlDbParameter.create(SqlFilter.get(() => this.Validade), SqlDbType.DateTime, obj.Validade),
				SqlDbParameter.create(SqlFilter.get(() => this.DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
				SqlDbParameter.create(SqlFilter.get(() => this.Status), SqlDbType.Int, obj.Status),
				SqlDbParameter.create(SqlFilter.get(() => this.Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide)
            };
            return parm;
        }

        /// <summary>
        /// Keep this list in the same order as allInsertValues so each column lines up with its
        /// value; adding a column means changing both, plus getParameters.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    "+ SqlField.onlyField(() => this.Ide) + @",
                    "+ SqlField.onlyField(() => this.Produto__Codigo) + @",
                    "+ SqlField.onlyField(() => this.Validade) + @",
                    "+ SqlField.onlyField(() => this.DataAlteracao) + @",
                    "+ SqlField.onlyField(() => this.Status) + @",
                    "+ SqlField.onlyField(() => this.Produto__Ide) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => this.Ide) + @",
                    " + SqlFilter.get(() => this.Produto__Codigo) + @",
                    " + SqlFilter.get(() => this.Validade) + @",
                    " + SqlFilter.get(() => this.DataAlteracao) + @",
                    " + SqlFilter.get(() => this.Status) + @",
                    " + SqlFilter.get(() => this.Produto__Ide) + @"
                    ";
        }

        /// <summary>
        /// Assigns all six written columns, including the key Ide itself; Id is not assigned.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => this.Ide) + @",
                    " + SqlFilter.equalOnlyField(() => this.Produto__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => this.Validade) + @",
                    " + SqlFilter.equalOnlyField(() => this.DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => this.Status) + @",
                    " + SqlFilter.equalOnlyField(() => this.Produto__Ide) + @"
                    ";
        }

        /// <summary>
        /// Reads one row through the stored ordinals, converting each value with the
        /// Util.Extensions reader helpers.
        /// </summary>
        public override ProdutoValidade fill(SqlDataReader dr)
        {
            ProdutoValidade obj = new ProdutoValidade();

            obj.Ide = dr.toGuid(Ide);
			obj.Id = dr.toInt(Id);
			obj.Produto__Codigo = dr.toString(Produto__Codigo);
			obj.Validade = dr.toDateTime(Validade);
			obj.DataAlteracao = dr.toDateTime(DataAlteracao);
			obj.Status = dr.toInt(Status);
			obj.Produto__Ide = dr.toGuid(Produto__Ide);

            return obj;
        }

        /// <summary>
        /// Adds nothing to fill, so a joined read returns only the ProdutoValidade columns and
        /// loads no related Produto.
        /// </summary>
        public override ProdutoValidade fillJoin(SqlDataReader dr)
        {
            ProdutoValidade obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Looks up each column's ordinal once, passing alias unchanged for every column; call it
        /// after executing the query and before the first fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => this.Ide, dr, alias);
            Id = SqlFunction.getIndex(() => this.Id, dr, alias);
            Produto__Codigo = SqlFunction.getIndex(() => this.Produto__Codigo, dr, alias);
            Validade = SqlFunction.getIndex(() => this.Validade, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => this.DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => this.Status, dr, alias);
            Produto__Ide = SqlFunction.getIndex(() => this.Produto__Ide, dr, alias);
        }

        /// <summary>
        /// Identical to buildIndex, which matches fillJoin reading no extra columns.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }

        /// <summary>
        /// Produces the select list for all seven columns, Id included, each built with the given
        /// alias.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => this.Ide, alias) + @",
                " + SqlField.get(() => this.Id, alias) + @",
                " + SqlField.get(() => this.Produto__Codigo, alias) + @",
                " + SqlField.get(() => this.Validade, alias) + @",
                " + SqlField.get(() => this.DataAlteracao, alias) + @",
                " + SqlField.get(() => this.Status, alias) + @",
                " + SqlField.get(() => this.Produto__Ide, alias) + @"
                ";
        }
    }
}
