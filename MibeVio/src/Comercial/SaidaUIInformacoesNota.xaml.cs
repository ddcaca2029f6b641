/*
 * Shows and edits the reference fields (internal reference, contract, order, commitment note) and
 * the service city of a Movimento handed in by the caller. The constructor checks the Movimento
 * through MovimentoBLL before building the UI, then copies its values into the editors. Saving
 * writes the four text fields back onto that same object and closes, so the caller sees the
 * changes through its own reference. The city is written to the Movimento as soon as it is picked
 * or resolved, not on save, and errors go to the status bar.
 */
using BLL;
using DevExpress.Xpf.Bars;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial
{
    public partial class SaidaUIInformacoesNota : DevExpress.Xpf.Core.ThemedWindow
    {
        public Movimento selMovimento;

        public SaidaUIInformacoesNota(Movimento movimento)
        {
            MovimentoBLL.isValidOperacoesBridge(movimento, false);

            InitializeComponent();

            selMovimento = movimento;

            this.txtReferenciaInterna.EditValue = selMovimento.Ref_Interna;
            this.txtContrato.EditValue = selMovimento.xCont;
            this.txtPedido.EditValue = selMovimento.xPed;
            this.txtNotaDeEmpenho.EditValue = selMovimento.xNEmp;
            this.txtCidade.EditValue = selMovimento.CidadePrestacao.Cidade;
            this.txtUF.EditValue = selMovimento.CidadePrestacao.UF;

            // Only Efetivado equal to true disables saving, so null or false leaves it enabled;
            // validForm still checks isNotEditable on click.
            this.btnSalvar.IsEnabled = selMovimento.Efetivado != true;
        }

        private void validForm()
        {
            if (selMovimento.isNotEditable)
                throw new ExceptionFP("Movimento já efetivado.");
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.validForm();
                // DisplayText is read rather than EditValue, so the shown text is stored.
                selMovimento.Ref_Interna = this.txtReferenciaInterna.DisplayText;
                selMovimento.xNEmp = this.txtNotaDeEmpenho.DisplayText;
                selMovimento.xPed = this.txtPedido.DisplayText;
                selMovimento.xCont = this.txtContrato.DisplayText;
                Close();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void searchCidade_Click(object sender, RoutedEventArgs e) => callCidadeSearch(this.txtCidade.DisplayText);

        private void callCidadeSearch(String start_filtro)
        {
            using(CRM.CidadesUIs.CidadesSearch frm = new CRM.CidadesUIs.CidadesSearch(start_filtro))
            {
                frm.ShowDialog();
                // Whatever the dialog exposes in selObj replaces the city, and the city and UF
                // editors are then refreshed from it.
                this.selMovimento.CidadePrestacao = frm.selObj;
                fillCidade();
            }
        }

        private void fillCidade()
        {
            this.txtCidade.EditValue = this.selMovimento.CidadePrestacao.Cidade;
            this.txtUF.EditValue = this.selMovimento.CidadePrestacao.UF;
        }

        private void txtCidade_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // The Down arrow opens the search, filtered by the typed text.
            if (e.Key.Equals(Key.Down)) callCidadeSearch(this.txtCidade.DisplayText);
        }

        private void txtCidade_LostFocus(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            // Looks up by UF and city first. If that gives an empty Ide, for example a wrong UF,
            // it retries by city name alone, and the UF editor then shows the UF of the result.
            selMovimento.CidadePrestacao = CidadesBLL.get(txtUF.DisplayText, txtCidade.DisplayText);
            if (selMovimento.CidadePrestacao.Ide.isEmpty())
                selMovimento.CidadePrestacao = CidadesBLL.get(txtCidade.DisplayText);
            this.txtUF.EditValue = selMovimento.CidadePrestacao.UF;
        }
    }
}
