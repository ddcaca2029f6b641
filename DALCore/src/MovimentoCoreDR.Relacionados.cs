/*
 * Gives the Movimento table's name and alias for this record type, and holds one related-record
 * object for each link from a movement to another entity. Every field gets a new instance when a
 * MovimentoCoreDR is built, so each role has its own object even where types repeat.
 */
using DALCore.Databases;
using Entity;

namespace DALCore.DataRecords
{
    public partial class MovimentoCoreDR : DataRecord<Movimento>
    {
        public override string TABLE_NAME { get; } = "Movimento";
        /// <summary>
        /// Pairs the table name with the class name as its alias, in SQL "AS" form.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Movimento AS MovimentoCoreDR";

        public FilialCoreDR FilialDR = new FilialCoreDR();
        public OperacaoCoreDR OperacaoDR = new OperacaoCoreDR();
        public Cli_ForCoreDR Cli_ForDR = new Cli_ForCoreDR();
        /// <summary>
        /// The two commissioned-client roles are separate Cli_ForCoreDR instances, distinct from
        /// Cli_ForDR.
        /// </summary>
        public Cli_ForCoreDR ClienteComissionado1DR = new Cli_ForCoreDR();
        public Cli_ForCoreDR ClienteComissionado2DR = new Cli_ForCoreDR();
        public FuncionarioCoreDR OperadorDR = new FuncionarioCoreDR();
        public FuncionarioCoreDR VendedorDR = new FuncionarioCoreDR();
        public FuncionarioCoreDR TicketImpressaoPorDR = new FuncionarioCoreDR();
        public FuncionarioCoreDR Funcionario_EfetivacaoDR = new FuncionarioCoreDR();
        public FuncionarioCoreDR Funcionario_DesefetivacaoDR = new FuncionarioCoreDR();
        public CaixaCoreDR CaixaDR = new CaixaCoreDR();
        public FuncionarioCoreDR Funcionario_Efetivacao_EstoqueDR = new FuncionarioCoreDR();
        public FuncionarioCoreDR Funcionario_Efetivacao_FinanceiroDR = new FuncionarioCoreDR();
        public Movimento_MesaCoreDR Movimento_MesaDR = new Movimento_MesaCoreDR();
        public DeliveryCoreDR DeliveryDR = new DeliveryCoreDR();
        /// <summary>
        /// NFe, NFCe, MDFe, CFe and NFSe each get their own Movimento_NFeCoreDR instance, although
        /// they share one type.
        /// </summary>
        public Movimento_NFeCoreDR NFeDR = new Movimento_NFeCoreDR();
        public Movimento_NFeCoreDR NFCeDR = new Movimento_NFeCoreDR();
        public Movimento_NFeCoreDR MDFeDR = new Movimento_NFeCoreDR();
        public Movimento_NFeCoreDR CFeDR = new Movimento_NFeCoreDR();
        public Movimento_NFeCoreDR NFSeDR = new Movimento_NFeCoreDR();
        public Movimento_OSCoreDR Movimento_OSDR = new Movimento_OSCoreDR();
        public VeiculoCoreDR VeiculoDR = new VeiculoCoreDR();
        public Movimento_FinanceiroCoreDR Movimento_FinanceiroDR = new Movimento_FinanceiroCoreDR();
        public CidadesCoreDR CidadesDR = new CidadesCoreDR();
        public Cli_For_ContatoCoreDR RecebedorCoreDR = new Cli_For_ContatoCoreDR();
        public FuncionarioCoreDR ConferidoPorDR = new FuncionarioCoreDR();
    }
}
