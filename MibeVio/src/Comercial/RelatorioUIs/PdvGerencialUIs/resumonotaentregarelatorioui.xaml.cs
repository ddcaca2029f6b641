/*
 * A dialog that takes a date range, then fetches and prints one of several management or delivery
 * reports, chosen by the report type given to the constructor. The constructor fills the combos,
 * seeds the dates with the current month so far, and calls setTitle. setTitle checks the user and
 * permission, logs the access, sets the title and adapts the layout. Both the Enter key and the
 * print button go through confirmForm. confirmForm reloads the dates from the editors, validates
 * them, runs the query and print call for the report type, and closes the window only on success.
 * Failures are shown as messages and leave the dialog open.
 */
using DevExpress.Xpf.Editors;
using BLL;
using BLL.Reports;
using BLL.Reports.GerencialRelatorioBLL;
using DAL;
using Entity;
using Entity.Parameters;
using Entity.Parameters.Reports.Gourmet;
using Entity.Reports;
using Util;
using Util.Collections;
using Util.Exceptions;
using Keys = Entity.Keys;
using Util.Extensions;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using static MibeVio.Comercial.RelatorioUIs.PdvGerencialUIs.Relatorios_Gerenciais;
using static Entity.Reports.Rel_Entregas_Resumido;
using static Entity.Movimento_NFe;

namespace MibeVio.Comercial.RelatorioUIs.PdvGerencialUIs
{
    /// <summary>
    /// Interaction logic for ResumoNotaEntregaRelatorioUI.xaml
    /// </summary>
    public partial class ResumoNotaEntregaRelatorioUI : DXWindow
    {
        #region Atributos & Propriedades
        /// <summary>
        /// Both dates only seed the editors here; confirmForm overwrites them from the editors
        /// before validation and every report call.
        /// </summary>
        private DateTime dtInicial;
        private DateTime dtFinal;
        private TIPO_RELATORIO_GERENCIAL tipoRelatorio;
        private Keys.TIPO tipoKey;
        #endregion

        public ResumoNotaEntregaRelatorioUI(Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL tipo, Entity.Keys.TIPO tipoKey)
        {
            this.InitializeComponent();
            // The date-type combo feeds both changeMaskData and the TipoData filter of the
            // detailed delivery report.
            cbData.Items.AddRange(Util.Enum<Rel_Entregas_Resumido.TIPO_DATA>.toItemCombobox.ToArray());
            cbStatus.fillFrom_SITUACAO_BUSCA_VENDA();
            this.tipoRelatorio = tipo;
            this.tipoKey = tipoKey;
            // Dates are seeded before setTitle, so the editors have values even when setTitle
            // changes which layout groups are visible.
            this.setDefaultDates();
            this.setTitle();
            txtSearch_DataIN.Focus();
        }

        private void setDefaultDates()
        {
            // The default range runs from the first of the current month at midnight to now. For
            // example, on the 15th at 14:30 the range is the 1st at 00:00 to the 15th at 14:30.
            dtInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            dtFinal = DateTime.Now;

            txtSearch_DataIN.EditValue = dtInicial;
            txtSearch_DataFN.EditValue = dtFinal;
        }

        private void setTitle()
        {
            // The active user is checked before the switch, so it comes ahead of each case's
            // permission check and access log.
            App.valCurrentUserActive(tipoKey, Login.get.TipoSerial);
            switch (this.tipoRelatorio)
            {
                // Each case pairs one Tela value, used for both the permission check and the
                // access log, with its window title. A type not listed gets neither, and keeps the
                // XAML title.
                case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.RESUMO_NOTAS_EMITIDAS:
                    {
                        CommonBLL.valPermissao(Tela.RelResumo_NotasEmitidas);
                        LogBLL.save(Tipo.ACESSOU,
                            Tela.RelResumo_NotasEmitidas.logAcessou(),
                            Tela.RelResumo_NotasEmitidas);

                        lblTitle.Text = this.Title = "Resumo de NFC-e emitidas";
                        break;
                    }
                case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.RESUMO_NOTAS_POR_FORMA_PAGAMENTO:
                    {
                        CommonBLL.valPermissao(Tela.RelResumo_NotasPorPagamento);
                        LogBLL.save(Tipo.ACESSOU,
                            Tela.RelResumo_NotasPorPagamento.logAcessou(),
                            Tela.RelResumo_NotasPorPagamento);

                        lblTitle.Text = this.Title = "NFC-e por pagamento";
                        break;
                    }
                case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.RESUMO_DIARIO_NOTAS_POR_FORMA_PAGAMENTO:
                    {
                        CommonBLL.valPermissao(Tela.RelResumo_NotasPorPagamentoDiario);
                        LogBLL.save(Tipo.ACESSOU,
                            Tela.RelResumo_NotasPorPagamentoDiario.logAcessou(),
                            Tela.RelResumo_NotasPorPagamentoDiario);

                        lblTitle.Text = this.Title = "NFC-e diário por pagamento";
                        break;
                    }

                case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.ENTREGA_RESUMIDO:
                    {
                        CommonBLL.valPermissao(Tela.RelEntregaResumido);
                        LogBLL.save(Tipo.ACESSOU,
                               Tela.RelEntregaResumido.logAcessou(),
                               Tela.RelEntregaResumido);

                        lblTitle.Text = this.Title = "Entregas resumido";
                        // Delivery reports hide the situation filter and show the date-type combo.
                        // The other cases keep the visibility set in the XAML.
                        laySituacao.Visibility = Visibility.Collapsed;
                        layData.Visibility = Visibility.Visible;
                        break;
                    }

                case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.ENTREGA_DETALHADO:
                    {
                        CommonBLL.valPermissao(Tela.RelEntregaDetalhado);
                        LogBLL.save(Tipo.ACESSOU,
                               Tela.RelEntregaDetalhado.logAcessou(),
                               Tela.RelEntregaDetalhado);

                        lblTitle.Text = this.Title = "Entregas detalhado";
                        laySituacao.Visibility = Visibility.Collapsed;
                        layData.Visibility = Visibility.Visible;
                        break;
                    }
            }
        }

        private void validForm()
        {
            // An exact match on 1 January 1900 is treated as a missing date. Equal start and end
            // dates pass, while a start one second after the end throws.
            if (dtInicial.Equals(new DateTime(day: 1, month: 1, year: 1900))) throw new ExceptionFP("Data inicial é obrigatório");
            if (dtFinal.Equals(new DateTime(day: 1, month: 1, year: 1900))) throw new ExceptionFP("Data final é obrigatório");
            if (dtInicial > dtFinal) throw new ExceptionFP("A data inicial não pode ser maior que a data final");
        }

        /// <summary>
        /// Shows a WinUI message box owned by the window that contains this control, with an empty
        /// caption. Only an OK button is offered, so the result is true unless the box is dismissed
        /// in another way.
        /// </summary>
        public bool mensagemPdv(string msg, MessageBoxImage img = MessageBoxImage.None)
        {
            MessageBoxResult result = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), String.Empty, msg, MessageBoxButton.OK, img);

            return result == MessageBoxResult.OK;
        }

        private void confirmForm()
        {
            try
            {
                // Reading the editors here means a retry after a failed validation always uses
                // what the user typed last.
                this.dtInicial = txtSearch_DataIN.toDateTime();
                this.dtFinal = txtSearch_DataFN.toDateTime();

                this.validForm();

                switch (tipoRelatorio)
                {
                    case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.RESUMO_NOTAS_EMITIDAS:
                        {
                            // Loads NFC-e exit movements for the logged-in branch, filtered by the
                            // status combo, without products, then sorts them by note number for
                            // the printout.
                            List<Movimento> list = MovimentoBLL.old_listNFe_BySituacao(
                              filial: Login.get.Filial.Codigo,
                              tipo: Movimento.TIPO_MOVIMENTO.SAIDA,
                              modelo: MODELO.NFCe,
                              status: cbStatus.getIntValue(),
                              datain: dtInicial,
                              datafn: dtFinal,
                              carregaProdutos: false
                                ).OrderBy(i => i.Dados_NFe.Numero_Nota).ToList();

                            TicketBLL.printRelResumoNota(list, dtInicial, dtFinal);

                            break;
                        }

                    case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.RESUMO_NOTAS_POR_FORMA_PAGAMENTO:
                    case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.RESUMO_DIARIO_NOTAS_POR_FORMA_PAGAMENTO:
                        {
                            // Both payment reports share one query keyed on the sale date; only
                            // the print method chosen below differs.
                            List<RelVendasPorRecebimento> list = RelVendasPorRecebimentoBLL.relatNFAutorizadas(
                                filial: Login.get.Filial,
                                datain: dtInicial,
                                datafn: dtFinal,
                                modelo: MODELO.NFCe,
                                status: cbStatus.getIntValue(),
                                tipoDataRelatorio: TIPO_DATA_RELATORIO.Data_Vendas
                                );

                            if (tipoRelatorio == TIPO_RELATORIO_GERENCIAL.RESUMO_NOTAS_POR_FORMA_PAGAMENTO)
                                TicketBLL.printRelResumoNotaPorPagamento(list, dtInicial, dtFinal);
                            else
                                TicketBLL.printRelResumoNotaPorPagamentoDiario(list, dtInicial, dtFinal);

                            break;
                        }
                    case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.ENTREGA_RESUMIDO:
                        {
                            // The summarized delivery report uses only the two dates; the status
                            // and date-type combos play no part.
                            var list = Rel_Entregas_ResumidoBLL.listEntregasResumidoPorPeriodo(dtInicial, dtFinal);
                            TicketBLL.printRelatorioEntregasResumido(list, dtInicial, dtFinal);
                            break;
                        }

                    case Relatorios_Gerenciais.TIPO_RELATORIO_GERENCIAL.ENTREGA_DETALHADO:
                        {
                            callRelEntregaDetalhado();
                            break;
                        }
                }

                // Close is reached only when validation, the query and printing all succeed, so a
                // failure leaves the form open to correct.
                this.Close();
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so the callers' handlers can tell
                // ExceptionFP apart from other errors.
                throw;
            }
        }

        private void callRelEntregaDetalhado()
        {
            // The range is rebuilt from the editors' own values rather than the fields, and the
            // date-type combo's value becomes the filter. The printout is still labeled with
            // dtInicial and dtFinal.
            RelEntregaParameter param = new RelEntregaParameter(new DateRange(txtSearch_DataIN.getDateTimeValue(), txtSearch_DataFN.getDateTimeValue()))
            {
                TipoData = cbData.getIntValue()
            };

            List<Rel_Entregas_Detalhado> list = Rel_Entregas_DetalhadoBLL.listEntregaDetalhado(param);
            TicketBLL.printRelatorioEntregasDetalhado(list, dtInicial, dtFinal);
        }

        #region Events

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape closes the window on key release, whatever control has focus.
            if ((e.Key.Equals(Key.Escape))) this.Close();
        }

        private void DXWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter starts the report from any control except the close button, where it is left
            // to that button. Marking it handled stops the focused editor from also processing the
            // key.
            if (e.Key.Equals(Key.Return) && !btnFechar.IsFocused)
            {
                e.Handled = true;
                try
                {
                    this.confirmForm();
                }
                catch (ExceptionFP ef)
                {
                    // Errors of type ExceptionFP appear in the themed box with an exclamation
                    // icon; any other error falls through to a plain MessageBox.
                    this.mensagemPdv(msg: ef.getExceptionMessage(), img: MessageBoxImage.Exclamation);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.getExceptionMessage());
                }
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.confirmForm();
            }
            catch (ExceptionFP ef)
            {
                // Same error routing as the Enter key path, so both ways of printing report
                // failures alike.
                this.mensagemPdv(msg: ef.getExceptionMessage(), img: MessageBoxImage.Exclamation);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// With setDefault true, both editors go back to a date-only mask whatever the combo holds.
        /// </summary>
        private void changeMaskData(bool setDefault = false)
        {
            if (setDefault)
            {
                txtSearch_DataIN.Mask = "dd/MM/yyyy";
                txtSearch_DataFN.Mask = "dd/MM/yyyy";
            }
            else
            {
                // DATA keeps a date-only mask. DATA_HORA adds time, and a combo value matching
                // neither leaves the masks as they were.
                if (cbData.getIntValue().Equals(Util.Extensions.EnumExtension.toInt(Rel_Entregas_Resumido.TIPO_DATA.DATA)))
                {
                    txtSearch_DataIN.Mask = "dd/MM/yyyy";
                    txtSearch_DataFN.Mask = "dd/MM/yyyy";
                }
                else if (cbData.getIntValue().Equals(Util.Extensions.EnumExtension.toInt(Rel_Entregas_Resumido.TIPO_DATA.DATA_HORA)))
                {
                    txtSearch_DataIN.Mask = "dd/MM/yyyy HH:mm:ss";
                    txtSearch_DataFN.Mask = "dd/MM/yyyy HH:mm:ss";


                    // On switching to date and time, the start is moved to the beginning of its
                    // day and the end to the end of its day. For example, a range of the 1st to
                    // the 15th becomes the 1st at 00:00:00 to the 15th at the last moment of the
                    // day.
                    txtSearch_DataIN.EditValue = txtSearch_DataIN.getStartOfDay();
                    txtSearch_DataFN.EditValue = txtSearch_DataFN.getEndOfDay();
                }
            }
        }

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Every selection change reapplies the mask for the newly chosen date type.
            this.changeMaskData();
        }

        #endregion
    }
}
