/*
 * Builds a RelComissaoRecebiveisEfetivado from each reader row by composing two other data
 * records, rather than holding index fields of its own. buildIndex asks Financeiro_ContaDR and
 * AdministradoraCartaoDR to resolve their report indexes, which those objects keep internally.
 * fill then asks the same two objects to build their parts and attaches them as Financeiro_Conta
 * and AdministradoraCartao. Because the indexes live on these nested instances, buildIndex must
 * run on this same instance before fill. The join methods just forward to the plain ones.
 */
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;
using System.Linq.Expressions;

namespace DAL.DataRecords.Reports
{
    public class RelComissoesRecebiveisEfetivadoDR : DALCore.Databases.DataRecord<RelComissaoRecebiveisEfetivado>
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

        /// <summary>
        /// Nested records created once per instance; their stored indexes are the only state shared
        /// between buildIndex and fill.
        /// </summary>
        public Financeiro_ContaDR Financeiro_ContaDR = new Financeiro_ContaDR();
        public AdministradoraCartaoDR AdministradoraCartaoDR = new AdministradoraCartaoDR();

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
            this.Financeiro_ContaDR.buildIndexJoinRelatorio(dr);
            this.AdministradoraCartaoDR.buildIndexRelatorio(dr);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // Calls buildIndex with only the reader, so the alias argument given here is not
            // passed on.
            this.buildIndex(dr);
        }

        public override RelComissaoRecebiveisEfetivado fill(SqlDataReader dr)
        {
            RelComissaoRecebiveisEfetivado RelComissaoRecebiveisEfetivado = new RelComissaoRecebiveisEfetivado();
            RelComissaoRecebiveisEfetivado.Financeiro_Conta = this.Financeiro_ContaDR.fillJoinRelatorio(dr);
            RelComissaoRecebiveisEfetivado.AdministradoraCartao = this.AdministradoraCartaoDR.fillRelatorio(dr);
            return RelComissaoRecebiveisEfetivado;
        }

        public override RelComissaoRecebiveisEfetivado fillJoin(SqlDataReader dr)
        {
            return this.fill(dr);
        }

        public override SqlParameter[] getParameters(RelComissaoRecebiveisEfetivado obj)
        {
            throw new NotImplementedException();
        }
    }

    
}
