/*
 * Lists the e-mails logged for one branch over a date range and opens the record an e-mail relates
 * to. The constructor checks the user and the permission, records the access, then preloads the
 * logged-in branch and today's date in both date fields. The chosen branch lives in selFilial. The
 * code box, the search dialog and the lost-focus handler each replace it, and fillFilial writes it
 * back to the screen. Visualizar validates and then fills the grid, and a double-click opens a
 * sale or a client window depending on the row's related type.
 */
using BLL;
using DevExpress.Xpf.Editors;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util;
using Util.Exceptions;

namespace MibeVio.Configuracoes.EmailUIs {
    public partial class Email_LogUI : DevExpress.Xpf.Ribbon.DXRibbonWindow {
        /// <summary>
        /// A Codigo of 0 means no branch is chosen: validFormHistorico rejects it and fillFilial
        /// shows it as an empty box.
        /// </summary>
        private Filial selFilial;

        public Email_LogUI() {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Log_Email, Tipo.Selecao);
            LogBLL.save(Tipo.Selecao, Tela.Log_Email.logAcessou(), Tela.Log_Email);
            selFilial = Login.get.Filial;
            fillFilial();
            txtDataIN.EditValue = DateTime.Now.Date;
            txtDataFN.EditValue = DateTime.Now.Date;
            txtFilial.Focus();
        }

        private void validFormHistorico() {
            if(selFilial.Codigo == 0) throw new ExceptionFP("Informe a filial");
            // Both dates start as today, so the default range covers a single day.
            if(txtDataIN.getDateTimeValue() > txtDataFN.getDateTimeValue()) throw new ExceptionFP("Data final não pode ser menor que a data inicial");
        }


        private void btnVisualizar_Click(object sender, RoutedEventArgs e) {
            try {
                validFormHistorico();

                // The splash is hidden on success and in each catch, so a failed load never leaves
                // it open.
                App.setSplashScreen("Aguarde capturando informações dos e-mails, dependendo da quantidade pode demorar alguns instantes.", false);
                grid.ItemsSource = Email_LogBLL.list(selFilial.Codigo, txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue());
                grid.RefreshData();
                App.hideSplashScreen();
            } catch(ExceptionFP ex) {
                App.hideSplashScreen();
                // Validation messages go to the status bar, while other exceptions get a message
                // box.
                bStatus.Content = ex.getExceptionMessage();
            } catch(Exception ex) {
                App.hideSplashScreen();
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void callFilialSearch(string start_filtro) {
            using(FilialUI_Search frm = new FilialUI_Search(start_filtro)) {
                bool? ret = frm.ShowDialog();
                // The dialog's selection replaces selFilial whatever ShowDialog returns.
                selFilial = frm.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e) {
            if(e.Key == Key.Down) callFilialSearch(txtFilial.Text);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            int cod;
            // Empty or non-numeric text, such as "abc", sets an empty Filial instead of querying.
            if(!string.IsNullOrEmpty(txtFilial.Text) && int.TryParse(txtFilial.Text, out cod)) selFilial = FilialBLL.get(int.Parse(txtFilial.Text));
            else selFilial = new Filial();
            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e) {
            callFilialSearch(txtFilial.Text);
        }

        private void fillFilial() {
            txtFilial.Text = selFilial.Codigo.ToString();
            lblFilial__Nome.Label = selFilial.Nome;
            // Runs after the write so that code 0 shows a blank box rather than "0".
            if(selFilial.Codigo == 0) txtFilial.Text = string.Empty;
        }

        private void gcMovimento_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            callDetailEmail();
        }

        private void callDetailEmail() {
            try {
                // Zero or several selected rows raise the same message.
                if(tableViewMovimento.Grid.GetSelectedRowHandles().Length != 1) throw new ExceptionFP("Selecione um registro.");
                Email_Log row = grid.GetRow(grid.GetSelectedRowHandles()[0]) as Email_Log;
                // A null row becomes an empty log whose empty Ide skips the lookup, so nothing
                // opens.
                if(row == null) row = new Email_Log();
                if(!row.Ide.Equals(Guid.Empty)) {
                    // Movimento and boleto logs both open the sale window for the related
                    // movement, provided the related Ide is set.
                    if((row.Relacionado_Tipo.Equals((int)Email_Log.RELACIONADO_TIPO.MOVIMENTO) || row.Relacionado_Tipo.Equals((int)Email_Log.RELACIONADO_TIPO.BOLETO)) && !row.Relacionado_Ide.Equals(Guid.Empty)) {
                        Movimento mov = MovimentoBLL.get(row.Relacionado_Ide);
                        Comercial.SaidaUI frm = new Comercial.SaidaUI(mov);
                        frm.ShowDialog();

                    } else if(row.Relacionado_Tipo.Equals((int)Email_Log.RELACIONADO_TIPO.CLIENTE) && !row.Relacionado_Ide.Equals(Guid.Empty)) {
                        Cli_For cli = Cli_ForBLL.get(row.Relacionado_Ide);
                        CRM.ClienteUI frm = new CRM.ClienteUI(cli, false, true, false);
                        frm.ShowDialog();
                    } else throw new ExceptionFP("E-mail não possui detalhes");
                }
            } catch(Exception ex) {
                // Every failure here, validation included, ends up only in the status bar.
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
