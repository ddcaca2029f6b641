/*
 * Maps Funcionario rows for query shapes beyond the inherited base. Each shape is a buildIndex
 * method that stores column positions for a reader, plus a fill method that reads the current row
 * through them. A fill must follow its matching buildIndex on the same reader.
 */
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DAL.DataRecords
{
	public class FuncionarioDR : FuncionarioCoreDR
	{
        /// <summary>
        /// Indexes the employee with the alias and Permissao_GrupoDR without one; fillForSearch
        /// attaches the Permissao_Grupo read from the same row.
        /// </summary>
        public void buildIndexForSearch(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            this.Permissao_GrupoDR.buildIndex(dr);
        }

        public Funcionario fillForSearch(SqlDataReader dr)
        {
            var entity = this.fill(dr);
            entity.Permissao_Grupo = this.Permissao_GrupoDR.fill(dr);
            return entity;
        }

        /// <summary>
        /// Indexes only Apelido; MesaDR pairs this with fillMesaWrapperForGourmet_MesaView to fill
        /// MesaWrapper.Garcom.
        /// </summary>
        public void buildIndexMesaWrapperForMesaView(SqlDataReader dr, string alias = null)
        {
            Apelido = SqlFunction.getIndex(() => Apelido, dr, alias);
        }

        public Funcionario fillMesaWrapperForGourmet_MesaView(SqlDataReader dr)
        {
            var entity = new Funcionario();
            entity.Apelido = dr.toString(Apelido);
            return entity;
        }

        /// <summary>
        /// Pairs with fillJoinVeiculo; MesaDR's delivery join calls this to index the employee
        /// together with VeiculoDR.
        /// </summary>
        public void buildIndexJoinVeiculo(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.VeiculoDR.buildIndex(dr);
        }

        public Funcionario fillJoinVeiculo(SqlDataReader dr)
        {
            var entity = this.fill(dr);
            entity.Veiculo = this.VeiculoDR.fill(dr);
            return entity;

        }

        /// <summary>
        /// Builds on the inherited buildIndexJoin by adding FuncionarioFuncaoDR, FuncionarioSetorDR
        /// and JornadaTrabalhoCoreDR. fillFullJoin starts from fillJoin and adds the same three, so
        /// the two methods must stay in step.
        /// </summary>
        public void buildIndexFullJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndexJoin(dr, alias);
            this.FuncionarioFuncaoDR.buildIndex(dr);
            this.FuncionarioSetorDR.buildIndex(dr);
            JornadaTrabalhoCoreDR.buildIndex(dr);
        }

        public Funcionario fillFullJoin(SqlDataReader dr)
        {
            var entity = this.fillJoin(dr);
            entity.FuncionarioFuncao = this.FuncionarioFuncaoDR.fill(dr);
            entity.FuncionarioSetor = this.FuncionarioSetorDR.fill(dr);
            entity.JornadaTrabalho = JornadaTrabalhoCoreDR.fill(dr);
            return entity;
        }
    }
}
