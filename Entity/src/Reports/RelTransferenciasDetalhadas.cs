/*
 * Holds a detailed stock-transfer report row that wraps the transfer, its product line, the
 * product, both branches and two employees, and turns them into display text. Each wrapped object
 * starts as an empty instance, so the getters below read fields without null checks; they throw
 * only if a caller assigns null.
 */
using Util.Extensions;

namespace Entity.Reports
{
    public class RelTransferenciasDetalhadas
    {
        public Entity.Transferencia Transferencia { get; set; }
        public Entity.Transferencia_Produto Transferencia_Produto { get; set; }
        public Entity.Produto Produto { get; set; }
        public Entity.Filial FilialOrigem { get; set; }
        public Entity.Filial FilialDestino { get; set; }
        public Entity.Funcionario FuncionarioRecebimento { get; set; }
        public Entity.Funcionario FuncionarioEfetivacao { get; set; }

        public RelTransferenciasDetalhadas()
        {
            this.Transferencia = new Transferencia();
            this.Transferencia_Produto = new Transferencia_Produto();
            this.Produto = new Produto();
            this.FilialOrigem = new Filial();
            this.FilialDestino = new Filial();
            this.FuncionarioRecebimento = new Funcionario();
            this.FuncionarioEfetivacao = new Funcionario();
        }
        /// <summary>
        /// Unset dates, as tested by isDefaultDate, become empty text; other dates show as
        /// day/month/year with no time.
        /// </summary>
        public string getDataRecebimentoTratada => Transferencia.Recebido_Data.isDefaultDate() ? string.Empty : Transferencia.Recebido_Data.ToString("dd/MM/yyyy");
        public string getDataEfetivacaoTratada => Transferencia.Efetivado_Data.isDefaultDate() ? string.Empty : Transferencia.Efetivado_Data.ToString("dd/MM/yyyy");
        /// <summary>
        /// Quantity and unit value come from the transfer line, but they are formatted with the
        /// masks of Produto.
        /// </summary>
        public string getStrQtde => Transferencia_Produto.Qtde.ToString(Produto.getMaskQtde);
        public string getStrValor_Unit => Transferencia_Produto.Valor_Unit.ToString(Produto.getMaskValor);
        public string getCodigo => Produto.getCodigo_PadraoFilial;

        /// <summary>
        /// Branch text is always "Codigo - Nome", even for an empty Filial. Employee text is empty
        /// when Codigo is 0.
        /// </summary>
        public string getFilialOrigem => string.Format("{0} - {1}", FilialOrigem.Codigo, FilialOrigem.Nome);
        public string getFilialDestino => string.Format("{0} - {1}", FilialDestino.Codigo, FilialDestino.Nome);
        public string getFuncionarioRecebimento => FuncionarioRecebimento.Codigo.Equals(0) ? string.Empty : string.Format("{0} - {1}", FuncionarioRecebimento.Codigo, FuncionarioRecebimento.Nome);
        public string getFuncionarioEfetivacao => FuncionarioEfetivacao.Codigo.Equals(0) ? string.Empty : string.Format("{0} - {1}", FuncionarioEfetivacao.Codigo, FuncionarioEfetivacao.Nome);

        public long getSequencia => Transferencia.Sequencia;
        /// <summary>
        /// Uses the branch numbers stored on Transferencia, not FilialOrigem and FilialDestino. For
        /// example, origin 1 and destination 3 give "Total F:1 &gt; F:3".
        /// </summary>
        public string getFiliais => string.Format("Total F:{0} > F:{1}", Transferencia.Filial_Origem, Transferencia.Filial_Destino);
    }
}
