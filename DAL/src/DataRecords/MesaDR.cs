/*
 * Maps Mesa rows, alone or joined with Movimento_Mesa, Funcionario, MesaReserva, Movimento and
 * Cli_For data, into Mesa entities or MesaWrapper objects. As in the other mappers, each
 * buildIndex stores column positions for one reader, and its paired fill reads the current row
 * through them by delegating to the nested mapper fields. Movimento_MesaDR, MovimentoDR and
 * CliForDR are not created here, so callers must assign them before using any join that touches
 * them.
 */
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DAL.DataRecords
{
	public class MesaDR : MesaCoreDR
	{
        /// <summary>
        /// Needed by the Gourmet_MesaView join and the JoinMovimentoMesa pair; if it is left
        /// unassigned, those methods throw NullReferenceException.
        /// </summary>
        public Movimento_MesaDR Movimento_MesaDR;
        public FuncionarioDR FuncionarioDR          = new FuncionarioDR();
        public MesaReservaDR MesaReservaDR          = new MesaReservaDR();
        /// <summary>
        /// Used only by the Gourmet_MesaView join pair, as is CliForDR below.
        /// </summary>
        public MovimentoDR MovimentoDR;
        public Cli_ForDR CliForDR;


        /// <summary>
        /// Indexes just the seven Mesa columns the table view needs, passing the alias through.
        /// </summary>
        public void buildIndexMesaWrapperForMesaView(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Numero = SqlFunction.getIndex(() => Numero, dr, alias);
            Limite = SqlFunction.getIndex(() => Limite, dr, alias);
            ReservaData = SqlFunction.getIndex(() => ReservaData, dr, alias);
            Reserva__Ide = SqlFunction.getIndex(() => Reserva__Ide, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Lugares = SqlFunction.getIndex(() => Lugares, dr, alias);
        }

        /// <summary>
        /// Every nested mapper here indexes without an alias. fillJoinWrapperForGourmet_MesaView
        /// reads back from the same six mappers in the same roles.
        /// </summary>
        public void buildIndexJoinWrapperForGourmet_MesaView(SqlDataReader dr, string alias = null)
        {
            buildIndexMesaWrapperForMesaView(dr, alias);
            this.FuncionarioDR.buildIndexMesaWrapperForMesaView(dr);
            this.Movimento_MesaDR.buildIndexMesaWrapperForMesaView(dr);
            this.MesaReservaDR.buildIndexMesaWrapperForMesaView(dr);
            this.MovimentoDR.buildIndexDataAlteracaoAndTotal(dr);
            this.CliForDR.buildIndexOnlyNome(dr);
        }

        /// <summary>
        /// Returns a partial Mesa with only those seven values: Ide and Reserva__Ide as Guid,
        /// Limite as decimal, ReservaData as DateTime and the other three as int.
        /// </summary>
        public Mesa fillMesaWrapperForGourmet_MesaView(SqlDataReader dr)
        {
            var entity = new Mesa();
            entity.Ide = dr.toGuid(Ide);
            entity.Numero = dr.toInt(Numero);
            entity.Limite = dr.toDecimal(Limite);
            entity.ReservaData = dr.toDateTime(ReservaData);
            entity.Reserva__Ide = dr.toGuid(Reserva__Ide);
            entity.Tipo = dr.toInt(Tipo);
            entity.Lugares = dr.toInt(Lugares);
            return entity;
        }

        public MesaWrapper fillJoinWrapperForGourmet_MesaView(SqlDataReader dr)
        {
            var entityWrapper = new MesaWrapper();

            entityWrapper.Mesa = fillMesaWrapperForGourmet_MesaView(dr);

            entityWrapper.Garcom = this.FuncionarioDR.fillMesaWrapperForGourmet_MesaView(dr);
            entityWrapper.MovimentoMesa = this.Movimento_MesaDR.fillMesaWrapperForGourmet_MesaView(dr);
            entityWrapper.MesaReserva = this.MesaReservaDR.fillMesaWrapperForGourmet_MesaView(dr);
            entityWrapper.Movimento = this.MovimentoDR.fillDataAlteracaoAndTotal(dr);
            // Movimento must already be filled, since the client name is attached to it rather
            // than to the wrapper.
            entityWrapper.Movimento.Cli_For = this.CliForDR.fillOnlyNome(dr);

            // Copies Mesa.Ide and four MovimentoMesa values onto the wrapper's top-level
            // properties; these lines need the fills above to have returned objects.
            entityWrapper.mesaIde = entityWrapper.Mesa.Ide;
            entityWrapper.Data_Abertura_Original = entityWrapper.MovimentoMesa.Data_Abertura_Original;
            entityWrapper.Data_Fechamento = entityWrapper.MovimentoMesa.Data_Fechamento;
            entityWrapper.Qtde_Pessoas = entityWrapper.MovimentoMesa.Qtde_Pessoas;
            entityWrapper.StatusMesa = entityWrapper.MovimentoMesa.StatusMesa;

            return entityWrapper;
        }

        /// <summary>
        /// Join para fazer a validação de fechamento de mesa.
        /// </summary>
        public void buildIndexJoinMovimentoMesa(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.Movimento_MesaDR.buildIndex(dr);
        }

        /// <summary>
        /// Join para fazer a validação de fechamento de mesa.
        /// </summary>
        public MesaWrapper fillJoinMovimentoMesa(SqlDataReader dr)
        {
            // Reads a full Mesa and a full Movimento_Mesa from the same row; requires
            // Movimento_MesaDR to be assigned.
            var wrapper = new MesaWrapper();
            wrapper.Mesa = fill(dr);
            wrapper.MovimentoMesa = this.Movimento_MesaDR.fill(dr);
            return wrapper;
        }

        /// <summary>
        /// Indexes the table and then the employee with vehicle, through
        /// FuncionarioDR.buildIndexJoinVeiculo.
        /// </summary>
        public void buildIndexJoinDelivery(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.FuncionarioDR.buildIndexJoinVeiculo(dr);
        }

        /// <summary>
        /// Returns the table read by fill, with the employee and that employee's Veiculo attached
        /// as mesa.Funcionario.
        /// </summary>
        public Mesa fillJoinDelivery(SqlDataReader dr)
        {
            Mesa mesa = new Mesa();
            mesa = this.fill(dr);
            mesa.Funcionario = this.FuncionarioDR.fillJoinVeiculo(dr);
            return mesa;
        }
    }
}
