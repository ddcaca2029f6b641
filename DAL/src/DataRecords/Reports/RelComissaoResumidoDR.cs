/*
 * Maps each row of a SqlDataReader result into a RelComissaoResumido report entity holding Nome,
 * Codigo, Valor and Comissao. buildIndex gets an int for each value from SqlFunction.getIndex and
 * keeps it in the public int fields. fill then hands those ints to the reader extension methods to
 * read the row. The index fields are shared state between the two calls, so buildIndex or
 * buildIndexJoin has to run on a reader before fill or fillJoin; until then every index is still
 * 0. Both join variants simply forward to their plain counterparts.
 */
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;
using System.Linq.Expressions;

namespace DAL.DataRecords.Reports
{
    public class RelComissaoResumidoDR : DALCore.Databases.DataRecord<RelComissaoResumido>
    {
        public override string TABLE_NAME
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string TABLE_ALIAS
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string PK
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public FuncionarioDR FuncionarioDR = new FuncionarioDR();

        /// <summary>
        /// Index fields: each holds the int that buildIndex got from SqlFunction.getIndex, and fill
        /// passes it to the reader. Each starts at 0.
        /// </summary>
        public int Nome;
        public int Codigo;
        public int Valor;
        public int Comissao;

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }

        public override string allInsert()
        {
            throw new NotImplementedException();
        }

        public override string allInsertValues()
        {
            throw new NotImplementedException();
        }        

        public override string allUpdateValues()
        {
            throw new NotImplementedException();
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Nome and Codigo are resolved through expressions on FuncionarioDR members, while
            // Valor and Comissao below use this class's own fields as the expression.
            Nome = SqlFunction.getIndex(() => this.FuncionarioDR.Nome, dr, alias);
            Codigo = SqlFunction.getIndex(() => this.FuncionarioDR.Codigo, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Comissao = SqlFunction.getIndex(() => Comissao, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr);
        }

        public override RelComissaoResumido fill(SqlDataReader dr)
        {
            RelComissaoResumido RelComissaoResumido = new RelComissaoResumido();
            RelComissaoResumido.Nome = dr.toString(Nome);
            RelComissaoResumido.Codigo = dr.toInt(Codigo);
            RelComissaoResumido.Valor = dr.toDecimal(Valor);
            RelComissaoResumido.Comissao = dr.toDecimal(Comissao);
            return RelComissaoResumido;
        }

        public override RelComissaoResumido fillJoin(SqlDataReader dr)
        {
            return this.fill(dr);
        }

        public override SqlParameter[] getParameters(RelComissaoResumido obj)
        {
            throw new NotImplementedException();
        }
    }
}
