/*
 * Builds a read-only summary window for one Movimento, and does all of its work once, in the
 * constructor. It runs calcTotais, then fills lo with tax base/value pairs and several text boxes
 * with the movement's totals. It then fills li with label/value rows covering status, audit, cash
 * register, table, fiscal document and ticket data. Each list is bound to its own grid through
 * DataContext once it is filled. Several rows are added only when a related id is not empty or a
 * configuration flag is set, and some rows load extra records through BLL calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using Entity;
using Entity.Configs;
using BLL;
using System.Collections.Generic;
using BLL.Configs;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial
{
    public partial class SaidaUI_Totais : DXWindow
    {
        Movimento selObj;



        /// <summary>
        /// Keeps the passed movement in selObj. Every total and info row below is read from this
        /// object.
        /// </summary>
        public SaidaUI_Totais(Movimento o)
        {
            InitializeComponent();
            this.selObj = o;


            // calcTotais runs before any base, value or total is read, so the grid and text boxes
            // show figures read after it has run.
            o.calcTotais();


            // In each row, Valor1 is the tax base and Valor2 the tax amount. lo is only bound to
            // gridControl after all six rows are added.
            lo.Add(new ItemCombobox() { Text = "ICMS", Valor1 = this.selObj.Base_ICMS, Valor2 = this.selObj.Valor_ICMS });
            lo.Add(new ItemCombobox() { Text = "ICMS Substituição", Valor1 = this.selObj.Base_ICMS_ST, Valor2 = this.selObj.Valor_ICMS_ST });
            lo.Add(new ItemCombobox() { Text = "PIS", Valor1 = this.selObj.Base_PIS, Valor2 = this.selObj.Valor_PIS });
            lo.Add(new ItemCombobox() { Text = "COFINS", Valor1 = this.selObj.Base_COFINS, Valor2 = this.selObj.Valor_COFINS });
            lo.Add(new ItemCombobox() { Text = "IPI", Valor1 = this.selObj.Base_IPI, Valor2 = this.selObj.Valor_IPI });
            // The desonerado row reuses Base_ICMS as its base, so its base column always equals
            // the plain ICMS row's base.
            lo.Add(new ItemCombobox() { Text = "ICMS Desonerado", Valor1 = this.selObj.Base_ICMS, Valor2 = this.selObj.Valor_ICMS_Desonerado });
            // txtDescontos and txtDescontosProdutos both receive the same
            // getTotalDescontoAndPromocao value.
            this.txtDescontos.EditValue = this.selObj.getTotalDescontoAndPromocao;
            this.txtDescontosProdutos.EditValue = this.selObj.getTotalDescontoAndPromocao;
            this.txtValorProdutos.EditValue = this.selObj.Total_Produtos;
            this.txtTotalLiquido.EditValue = this.selObj.getTotalProdutoMenosDescontoTotal;
            this.txtFrete.EditValue = this.selObj.Valor_Frete;
            // The "n" format follows the current culture's grouping and decimals. For example,
            // 1234.5 becomes "1,234.50" under an en-US culture.
            this.lblTotal_Final.Label = this.selObj.Total_Final.ToString("n");
            this.gridControl.DataContext = lo;




            //Info
            li.Add(new ItemCombobox() { Text = "Ide", Value = this.selObj.Ide.ToString() });
            // From here the rows only go into li, the info grid's list, in the order they are
            // added.
            li.Add(new ItemCombobox() { Text = "Tipo", Value = this.selObj.Tipo });
            li.Add(new ItemCombobox() { Text = "Tipo operação", Value = this.selObj.Tipo_Operacao });
            li.Add(new ItemCombobox() { Text = "Operador", Value = string.Format("{0} - {1}", this.selObj.Operador.Codigo, this.selObj.Operador.Apelido) });
            li.Add(new ItemCombobox() { Text = "Ref. interna", Value = this.selObj.Ref_Interna });
            li.Add(new ItemCombobox() { Text = "Data alteração", Value = this.selObj.Data_Alteracao.ToShortDateString() });

            li.Add(new ItemCombobox() { Text = "Efetivado", Value = this.selObj.Efetivado.ToString() });
            li.Add(new ItemCombobox() { Text = "Efetivado em", Value = this.selObj.Efetivado_Data.toStringDateTimeOrEmpty() });
            li.Add(new ItemCombobox() { Text = "Efetivado por", Value = this.selObj.Efetivado_Por.ToString() });
            li.Add(new ItemCombobox() { Text = "Efetivado por Ide", Value = this.selObj.Efetivado_Por__Ide.ToString() });
            li.Add(new ItemCombobox() { Text = "Desefetivado", Value = this.selObj.Desefetivado.ToString() });
            li.Add(new ItemCombobox() { Text = "Desefetivado em", Value = this.selObj.Desefetivado_Data.toStringDateTimeOrEmpty() });
            li.Add(new ItemCombobox() { Text = "Desefetivado por", Value = this.selObj.Desefetivado_Por.ToString() });
            li.Add(new ItemCombobox() { Text = "Desefetivado por Ide", Value = this.selObj.Desefetivado_Por__Ide.ToString() });
            
            li.Add(new ItemCombobox() { Text = "Total juros recebimento", Value = this.selObj.FormaPagamentoTotalJuros.ToString() });
            li.Add(new ItemCombobox() { Text = "Total desconto recebimento", Value = this.selObj.FormaPagamentoTotalDesconto.ToString() });
            li.Add(new ItemCombobox() { Text = "Caixa", Value = string.Format("{0} - {1}", this.selObj.Caixa.Codigo, this.selObj.Caixa.Nome) });

            li.Add(new ItemCombobox() { Text = "Efetivado estoque", Value = this.selObj.EfetivadoEstoque.ToString() });
            li.Add(new ItemCombobox() { Text = "Efetivado estoque em", Value = this.selObj.EfetivadoEstoqueData.toStringDateTimeOrEmpty() });
            li.Add(new ItemCombobox() { Text = "Efetivado estoque por", Value = this.selObj.EfetivadoEstoquePor.ToString() });
            li.Add(new ItemCombobox() { Text = "Efetivado estoque por Ide", Value = this.selObj.Efetivado_Estoque_Por__Ide.ToString() });

            li.Add(new ItemCombobox() { Text = "Efetivado financeiro", Value = this.selObj.EfetivadoFinanceiro.ToString() });
            li.Add(new ItemCombobox() { Text = "Efetivado financeiro data", Value = this.selObj.EfetivadoFinanceiroData.toStringDateTimeOrEmpty() });
            li.Add(new ItemCombobox() { Text = "Efetivado financeiro por", Value = this.selObj.EfetivadoFinanceiroPor.ToString() });
            li.Add(new ItemCombobox() { Text = "Efetivado financeiro por Ide", Value = this.selObj.Efetivado_Financeiro_Por__Ide.ToString() });

            // Table rows read Movimento_Mesa and its Garcom directly, with no emptiness check like
            // the ones used for the cash and fiscal rows below.
            li.Add(new ItemCombobox() { Text = "Data abertura da mesa", Value = this.selObj.Movimento_Mesa.Data_Abertura.ToShortDateString() });
            li.Add(new ItemCombobox() { Text = "Garçom", Value = this.selObj.Movimento_Mesa.Garcom.getStrCodigoWithNome() });
            li.Add(new ItemCombobox() { Text = "Número da mesa", Value = this.selObj.MovMesa__MesaNumero });

            // Cash-movement rows appear only when Caixa_MovIde is not Guid.Empty. The record is
            // then fetched with Financeiro_Caixa_MovBLL.get to show its opening and closing times
            // and users.
            if (!this.selObj.Caixa_MovIde.Equals(Guid.Empty)) {

                Entity.Financeiro_Caixa_Mov m = Financeiro_Caixa_MovBLL.get(this.selObj.Caixa_MovIde);

                li.Add(new ItemCombobox() { Text = "Caixa movimentação", Value = m.getMov_CaixaOrIde });
                li.Add(new ItemCombobox() { Text = "Caixa movimentação abertura em", Value = m.Abertura.toStringDateTimeOrEmpty() });
                li.Add(new ItemCombobox() { Text = "Caixa movimentação abertura por", Value = string.Format("{0} - {1}", m.Abertura_UsuarioObj.Codigo, m.Abertura_UsuarioObj.Apelido) });
                li.Add(new ItemCombobox() { Text = "Caixa movimentação fechamento em", Value = m.Fechamento.toStringDateTimeOrEmpty() });
                li.Add(new ItemCombobox() { Text = "Caixa movimentação fechamento por", Value = string.Format("{0} - {1}", m.Fechamento_UsuarioObj.Codigo, m.Fechamento_UsuarioObj.Apelido) });
            }

            // The NF-e and NFC-e checks are independent, so a movement whose NFe and NFCe both
            // have ids shows both pairs of dates.
            if (!this.selObj.NFe.Ide.Equals(Guid.Empty)) {
                li.Add(new ItemCombobox() { Text = "NF-e - Data de emissão", Value = this.selObj.NFe.Data_Emissao.toStringDateTimeOrEmpty() });
                li.Add(new ItemCombobox() { Text = "NF-e - Data de autorização", Value = this.selObj.NFe.Data_Autorizacao.toStringDateTimeOrEmpty() });
            }

            if (!this.selObj.NFCe.Ide.Equals(Guid.Empty)) {
                li.Add(new ItemCombobox() { Text = "NFC-e - Data de emissão", Value = this.selObj.NFCe.Data_Emissao.toStringDateTimeOrEmpty() });
                li.Add(new ItemCombobox() { Text = "NFC-e - Data de autorização", Value = this.selObj.NFCe.Data_Autorizacao.toStringDateTimeOrEmpty() });
            }

            li.Add(new ItemCombobox() { Text = "Efetivado estoque bridge", Value = this.selObj.Efetivado_Estoque_Bridge.ToString() });
            li.Add(new ItemCombobox() { Text = "Desefetivado estoque bridge", Value = this.selObj.Desefetivado_Estoque_Bridge.ToString() });
            li.Add(new ItemCombobox() { Text = "Gravou Machine", Value = this.selObj.Save_Machine_Name });
            li.Add(new ItemCombobox() { Text = "Gravou versão", Value = this.selObj.Save_Versao });
            li.Add(new ItemCombobox() { Text = "Efetivado Machine", Value = this.selObj.Efetivado_Machine_Name });
            li.Add(new ItemCombobox() { Text = "Efetivado versão", Value = this.selObj.Efetivado_Versao });
            li.Add(new ItemCombobox() { Text = "Desefetivado Machine", Value = this.selObj.Desefetivado_Machine_Name });
            li.Add(new ItemCombobox() { Text = "Desefetivado versão", Value = this.selObj.Desefetivado_Versao });
            li.Add(new ItemCombobox() { Text = "Id", Value = this.selObj.Id.ToString() });
            li.Add(new ItemCombobox() { Text = "Status", Value = this.selObj.Status.ToString() });
            li.Add(new ItemCombobox() { Text = "Id IFood", Value = this.selObj.IdIfood.ToString() });
            li.Add(new ItemCombobox() { Text = "Situação", Value = this.selObj.getSituacaoMovimento });

            // ConferidoPor is only read when ConferidoPor__Ide is not empty; otherwise the value
            // is an empty string.
            li.Add(new ItemCombobox() { Text = "Conferido por", Value = this.selObj.ConferidoPor__Ide.isNotEmpty() ? String.Format("{0} - {1}", selObj.ConferidoPor.Codigo, selObj.ConferidoPor.Apelido) : string.Empty });
            // Unlike the short-date rows, DataConferencia uses the default ToString, so it
            // includes the time in the current culture's format.
            li.Add(new ItemCombobox() { Text = "Conferido em", Value = this.selObj.DataConferencia.isNotDefaultDate() ? this.selObj.DataConferencia.ToString() : string.Empty });


            // The order branch fires only when the operation's Tipo text equals the description
            // string of TIPO.PEDIDO.
            if (this.selObj.Operacao.Tipo.Equals(Entity.Operacao.TIPO.PEDIDO.toStringDescription())) {
                li.Add(new ItemCombobox() { Text = "Filial do pedido", Value = this.selObj.getFiliaisPedido() });
            }


            // Price validity is shown only for a movement with a non-empty Ide, and only when
            // Saida_Config has Recalcular_Produtos_Movimento set. The date is Data plus
            // ValidadeVenda days with the time dropped. For example, ValidadeVenda = 5 on the 28th
            // of a 30-day month gives the 3rd of the following month.
            if (this.selObj.Ide.isNotEmpty()) {
                Saida_Config sc = Saida_ConfigBLL.get();
                if (sc.Recalcular_Produtos_Movimento) {
                    li.Add(new ItemCombobox() { Text = "Preços válidos até", Value = this.selObj.Data.AddDays(sc.ValidadeVenda).Date.ToString("dd/MM/yyyy") });
                }
            }


            // Ticket rows appear only when TicketImpressoPor__Ide is not empty. The employee is
            // loaded through FuncionarioBLL to show their code and nickname.
            if (this.selObj.TicketImpressoPor__Ide.isNotEmpty()) {
                Funcionario f = FuncionarioBLL.get(this.selObj.TicketImpressoPor__Ide);
                li.Add(new ItemCombobox() { Text = "Ticket impresso no dia", Value = this.selObj.TicketImpressoData.toStringDateOrEmpty() });
                li.Add(new ItemCombobox() { Text = "Ticket impresso por", Value = string.Format("{0} - {1}", f.Codigo, f.Apelido) });
            }

            // Binding li last means every conditional row above is already in the list when the
            // grid receives it.
            this.gridControlInfo.DataContext = li;
        }



        /// <summary>
        /// Both lists are field initializers, so they exist before the constructor body adds rows
        /// to them.
        /// </summary>
        List<ItemCombobox> lo = new List<ItemCombobox>();
        List<ItemCombobox> li = new List<ItemCombobox>();
    }
}
