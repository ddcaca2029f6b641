/*
 * Manages the serial keys of one branch. The constructor checks the current serial type and the
 * negative permission Tela.NaoPermiteInformarSerie, switches to the subWindowResources dictionary,
 * shows the branch and binds the grid to that branch's keys. Inserting builds a Keys from the
 * typed serial and the branch. If insertSerial returns true the whole application shuts down;
 * otherwise the grid is reloaded and the field cleared for the next entry. ExceptionFP messages go
 * to the status bar, and other exceptions appear in a message box.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.Windows;
using Util.Exceptions;

namespace MibeVio.Configuracoes {
    /// <summary>
    /// Lógica interna para SerialUI.xaml
    /// </summary>
    public partial class SerialUI : DXRibbonWindow {
        #region Properties
        Filial objFilial = new Filial();
        #endregion Properties

        #region Constructor
        public SerialUI(Filial obj) {
            App.valCurrentUserActive(Login.get.TipoSerial);
            CommonBLL.valPermissaoNegativa(Tela.NaoPermiteInformarSerie, Tipo.Inserir);
            InitializeComponent();
            // Replaces the window's resources with the dictionary stored under subWindowResources
            // in its own resources.
            this.Resources = (this.Resources["subWindowResources"] as ResourceDictionary);

            objFilial = obj;
            txtFilial.EditValue = objFilial.Codigo;
            lblFilial__Nome.Label = objFilial.Nome;
            // The grid is bound through DataContext and refreshed so it lists the branch's current
            // keys.
            this.gridControl.DataContext = KeysBLL.listAllByFilial(objFilial);
            this.gridControl.RefreshData();

            this.txtSerial.Focus();
        }
        #endregion Constructor

        private void btnInserir_Click(object sender, RoutedEventArgs e) {
            try {
                // Clears the previous message so an old error does not remain after a successful
                // insert.
                this.bStatus.Content = string.Empty;

                Keys man = new Keys(txtSerial.DisplayText, objFilial);
                // A true result ends the whole application, not just this window.
                if (KeysBLL.insertSerial(man))
                    Application.Current.Shutdown();
                // Reloads the list so the serial just inserted appears in the grid.
                this.gridControl.DataContext = KeysBLL.listAllByFilial(objFilial);
                this.gridControl.RefreshData();

                this.txtSerial.EditValue = null;//limpa campo
                this.txtSerial.Focus();
            }
            catch (ExceptionFP ex) {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());//retorno de mensagem diferente, caso seja falha nas conexões ou de inserção.
            }
        }
    }
}
