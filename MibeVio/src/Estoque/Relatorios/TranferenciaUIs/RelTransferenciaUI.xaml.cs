/*
 * Options window for the stock transfer reports. The user picks a report type, a period, a source
 * branch and, for the detailed report, a destination branch and a status. The chosen type controls
 * which fields are visible and which favourite state is shown. Printing builds the matching
 * parameter object and opens it in a RelTransferenciaUIResult window. The two selected branches
 * are kept in fields that the text boxes, the search dialogs and the print calls all read and
 * write, and the fill methods copy those fields back into the controls.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Entity;
using Util.Extensions;
using Entity.Parameters.Reports.Estoque;
using Util.Collections;
using System.Collections.Generic;
using BLL;
using Util.CustomClasses;
using System.Linq;
using Entity.Reports;
using Entity.Reports.Enums;

namespace MibeVio.Estoque.Relatorios.TranferenciaUIs
{
    /// <summary>
    /// Interaction logic for RelTransferenciaUI.xaml
    /// </summary>
    public partial class RelTransferenciaUI : DevExpress.Xpf.Core.ThemedWindow
    {
        #region atributos        
        /// <summary>
        /// Branch sent as the main branch of every report parameter. It starts as the login branch
        /// and is replaced by searches or by typing a code.
        /// </summary>
        private Filial selFilial = new Filial();
        /// <summary>
        /// Destination branch, used only by the detailed transfer report.
        /// </summary>
        private Filial selFilialDestino = new Filial();
        /// <summary>
        /// Holds the favourite record that removeFavorito last looked up.
        /// </summary>
        private FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        #endregion

        #region inicializacao
        /// <summary>
        /// Report types for the transfer menu, used as cbTipo's items. Their Value strings are
        /// compared with report codes when a type is preselected.
        /// </summary>
        private List<ItemCombobox> loTipo = new List<ItemCombobox>();

        public RelTransferenciaUI()
        {
            initializeWindow();
        }

        /// <summary>
        /// Preselects the item whose Value equals the given code as text. If no item matches,
        /// SelectedItem is null. fillTipoRel then updates the layout for whatever ends up selected.
        /// </summary>
        public RelTransferenciaUI(int selectedTipoRelatorio)
        {
            initializeWindow();
            this.cbTipo.SelectedItem = this.loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            fillTipoRel();
        }

        /// <summary>
        /// Order matters here. InitializeComponent must run before any control is touched. The
        /// permission check and the access log come after the combo is filled, and a failed
        /// permission check throws out of the constructor.
        /// </summary>
        public void initializeWindow()
        {
            App.valCurrentUserActive(Keys.TIPO_SERIAL.PEDIDO);

            this.InitializeComponent();

            this.loTipo = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.Estoque_Transferencia);
            this.cbTipo.ItemsSource = this.loTipo;
                        
            cbTipo.Focus();

            fillTipoRel();

            CommonBLL.valPermissao(Tela.Relatorio_Transferencia, Tipo.Consultar);
            LogBLL.save(Tipo.Consultar, Tela.Relatorio_Transferencia.logAcessou(), Tela.Relatorio_Transferencia);
            cbShortcutData.fillShortcutData();

            // Defaults the source branch to the logged-in branch. fillFilial then writes its code
            // and name into the controls.
            this.selFilial = Login.get.copyFilial;
            fillFilial();
            fillFilialDestino();
            cbTipo.Focus();
        }

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        => cbShortcutData.setDataEdits(this.txtDataIN, this.txtDataFN);

        #endregion


        /// <summary>
        /// Dispatches on the selected report code, and an unmatched code prints nothing. Errors of
        /// the application's ExceptionFP type appear in the status bar, while any other error is
        /// shown in a message box.
        /// </summary>
        private void callImprimirRelatorio()
        {
            try
            {
                if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueTransferenciasDetalhadas.Codigo))
                    callTransferenciaDetalhada();
                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueExtratoProdutos.Codigo))
                    callExtratoProdutos();
                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueTransferenciaPorFilial.Codigo))
                    callFilialResumido();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void callTransferenciaDetalhada()
        {
            // Source and destination are taken from the two branch fields. The status enum is cast
            // straight from the status combo's integer value.
            RelTransferenciaDetalhadaParameter param = new RelTransferenciaDetalhadaParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()))
            {
                FilialOrigem = this.selFilial,
                FilialDestino = this.selFilialDestino,
                Status = (RelTransferenciaDetalhadaParameter.STATUS_TRANSFERENCIA)cbStatus.getIntValue()
            };
            RelTransferenciaUIResult report = new RelTransferenciaUIResult(param);
            report.Show();
        }

        private void callExtratoProdutos()
        {
            RelTransferenciaExtratoProdutoParameter param = new RelTransferenciaExtratoProdutoParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()));
            RelTransferenciaUIResult report = new RelTransferenciaUIResult(param);
            report.Show();
        }

        /// <summary>
        /// This report is also given selFilial, which fillTipoRel labels "Destino" while this type
        /// is selected.
        /// </summary>
        private void callFilialResumido()
        {
            RelTransferenciaFilialResumidoParameter param = new RelTransferenciaFilialResumidoParameter(this.selFilial, new DateRange(this.txtDataIN.getDateTimeValue(), this.txtDataFN.getDateTimeValue()));
            RelTransferenciaUIResult report = new RelTransferenciaUIResult(param);
            report.Show();
        }

        /// <summary>
        /// Opens the branch search with the typed text as a filter. Once the dialog closes,
        /// whatever it reports as selected replaces selFilial, and the controls are refreshed.
        /// </summary>
        private void callFilialSearch(string query_filter)
        {
            using (var formSearch = new Configuracoes.FilialUI_Search(query_filter))
            {
                formSearch.ShowDialog();
                this.selFilial = formSearch.filialSelected;
                fillFilial();
            }
        }

        /// <summary>
        /// Same flow as callFilialSearch, but for the destination branch field and controls.
        /// </summary>
        private void callFilialDestinoSearch(string query_filter)
        {
            using (var formSearch = new Configuracoes.FilialUI_Search(query_filter))
            {
                formSearch.ShowDialog();
                this.selFilialDestino = formSearch.filialSelected;
                fillFilialDestino();
            }
        }

        /// <summary>
        /// Shows the status and destination groups only for the detailed report and relabels the
        /// branch field to match the report. Any code other than the detailed or per-branch report,
        /// including the product statement, falls into the last branch. Each branch also loads the
        /// user's favourite for that report to set the favourite buttons.
        /// </summary>
        private void fillTipoRel()
        {
            if (this.cbTipo.getIntValue().Equals(MenuReportItem.EstoqueTransferenciasDetalhadas.Codigo))
            {
                this.llgStatus.Visibility = Visibility.Visible;
                this.llgDestino.Visibility = Visibility.Visible;
                this.Filial.Label = "Origem";

                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EstoqueTransferenciasDetalhadas.Codigo));
            }
            else if (this.cbTipo.getIntValue().Equals(MenuReportItem.EstoqueTransferenciaPorFilial.Codigo))
            {
                this.llgStatus.Visibility = Visibility.Collapsed;
                this.llgDestino.Visibility = Visibility.Collapsed;
                this.Filial.Label = "Destino";

                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EstoqueTransferenciaPorFilial.Codigo));
            }
            else
            {
                this.llgStatus.Visibility = Visibility.Collapsed;
                this.llgDestino.Visibility = Visibility.Collapsed;
                this.Filial.Label = "Filial";
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EstoqueExtratoProdutos.Codigo));
            }

        }

        /// <summary>
        /// A branch code of zero shows an empty text box instead of "0". The name label is filled
        /// either way.
        /// </summary>
        private void fillFilial()
        {
            this.txtFilial.EditValue = this.selFilial.Codigo.isNotZero() ? this.selFilial.Codigo.ToString() : string.Empty;
            this.lblFilial__Nome.Label = selFilial.Nome;
        }

        private void fillFilialDestino()
        {
            this.txtFilialDestino.EditValue = this.selFilialDestino.Codigo.isNotZero() ? this.selFilialDestino.Codigo.ToString() : string.Empty;
            this.lblFilialDestino__Nome.Label = selFilialDestino.Nome;
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        => callImprimirRelatorio();

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        => Close();


        private void btnSearchFilial_Click(object sender, RoutedEventArgs e)
        => callFilialSearch(this.txtFilial.DisplayText);

        private void btnSearchFilialDestino_Click(object sender, RoutedEventArgs e)
        => callFilialDestinoSearch(this.txtFilialDestino.DisplayText);

        private void txtFilial_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callFilialSearch(this.txtFilial.DisplayText);
        }

        private void txtFilialDestino_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callFilialDestinoSearch(this.txtFilialDestino.DisplayText);
        }


        /// <summary>
        /// Leaving the field clears the status bar. Text is resolved to a branch through FilialBLL,
        /// and empty text resets the field to a new Filial.
        /// </summary>
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            if (this.txtFilial.DisplayText.isNotEmpty())
                this.selFilial = FilialBLL.get(this.txtFilial.getIntValue());
            else
                this.selFilial = new Filial();
            fillFilial();
        }

        private void txtFilialDestino_LostFocus(object sender, RoutedEventArgs e)
        {
            this.bStatus.Content = string.Empty;
            if (this.txtFilialDestino.DisplayText.isNotEmpty())
                this.selFilialDestino = FilialBLL.get(this.txtFilialDestino.getIntValue());
            else
                this.selFilialDestino = new Filial();
            fillFilialDestino();
        }


        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        => fillTipoRel();


        /// <summary>
        /// An empty Ide means the report is not yet a favourite, so only the add button shows.
        /// Otherwise only the remove button shows.
        /// </summary>
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            this.btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            this.btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e)
        => salvaFavorito();

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e)
        => removeFavorito();


        /// <summary>
        /// Saves a favourite for the current user and the selected report code. The buttons then
        /// reflect whatever Ide the saved object carries.
        /// </summary>
        private void salvaFavorito()
        {
            try
            {
                FuncionarioRelatorioFavorito favorito = new FuncionarioRelatorioFavorito();

                favorito.Funcionario__Ide = Login.get.copyUser.Ide;
                favorito.RelatorioId = this.cbTipo.getIntValue();
                FuncionarioRelatorioFavoritoBLL.save(favorito);

                fillFavorito(favorito);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Looks up the favourite again by user and selected report, deletes it by its Ide, and
        /// passes a blank record to fillFavorito so the add button shows again. Failures appear in
        /// the status bar.
        /// </summary>
        private void removeFavorito()
        {
            try
            {
                relFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, this.cbTipo.getIntValue());
                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);

                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
