/*
 * Maps the rows of a commission summary, one per employee, into RelComissaoResumoPorVendedor
 * objects. The table name, alias, key, field list, insert and update SQL and parameter builder all
 * throw NotSupportedException, so this record can only read rows. buildIndex must run on a reader
 * before fill. fill reads each column through the int stored in the matching field, and those
 * fields stay zero until buildIndex sets them.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;

using Util.Extensions;

namespace DAL.DataRecords.Reports
{
    public class RelComissaoResumoPorVendedorDR : DataRecord<RelComissaoResumoPorVendedor>
    {
        #region [Field's]

        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        /// <summary>
        /// Supplies the member expressions that buildIndex uses to find the employee's identifier,
        /// name and code columns.
        /// </summary>
        public FuncionarioDR FuncionarioDR = new FuncionarioDR();

        public override string TABLE_NAME => throw new NotSupportedException();

        public override string TABLE_ALIAS => throw new NotSupportedException();

        /// <summary>
        /// Each int field holds the value SqlFunction.getIndex returned for its column, and fill
        /// passes that value back to the reader's to* extension methods.
        /// </summary>
        public int Nome;
        public int Codigo;
        public int Ide;
        public int Qtde;
        public int Valor;
        public int Comissao;
        public int PC;
        #endregion

        #region [PK's]
        public override string PK => throw new NotSupportedException();

        #endregion

        #region [AllFields]

        public override string allFields(string alias = null)
            => throw new NotSupportedException();

        #endregion

        #region[Buils index]
        public override string allInsert()
            => throw new NotSupportedException();

        public override string allInsertValues()
            => throw new NotSupportedException();

        public override string allUpdateValues()
            => throw new NotSupportedException();

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // The employee columns are found through FuncionarioDR's members under the caller's
            // alias. The quantity, value, commission and PC columns below are found through this
            // record's own field expressions.
            Ide = SqlFunction.getIndex(() => FuncionarioDR.Ide, dr, alias);
            Nome = SqlFunction.getIndex(() => FuncionarioDR.Nome, dr, alias);
            Codigo = SqlFunction.getIndex(() => FuncionarioDR.Codigo, dr, alias);
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Comissao = SqlFunction.getIndex(() => Comissao, dr, alias);
            PC = SqlFunction.getIndex(() => PC, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
            => buildIndex(dr);
        #endregion

        #region[Fill]
        public override RelComissaoResumoPorVendedor fill(SqlDataReader dr)
        {
            // Ide is read as a Guid, Nome as a string, Codigo and Qtde as ints, and Valor,
            // Comissao and PC as decimals, so a change to a column's type in the query has to be
            // matched here.
            RelComissaoResumoPorVendedor obj = new RelComissaoResumoPorVendedor
            {
                Ide = dr.toGuid(Ide),
                Nome = dr.toString(Nome),
                Codigo = dr.toInt(Codigo),
                Qtde = dr.toInt(Qtde),
                Valor = dr.toDecimal(Valor),
                Comissao = dr.toDecimal(Comissao),
                PC = dr.toDecimal(PC)
            };
            return obj;
        }

        public override RelComissaoResumoPorVendedor fillJoin(SqlDataReader dr) => fill(dr);
        #endregion

        #region [GetParameters]
        public override SqlParameter[] getParameters(RelComissaoResumoPorVendedor obj)
            =>   throw new NotSupportedException();
        #endregion
    }
}
