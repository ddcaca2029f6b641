/*
 * Fuel module home screen, shown inside the main window's frame. Construction checks the active
 * user and the module permission and logs the access. The supply-channel item replaces the frame's
 * content with that screen, and any failure is reported on the main window.
 */
using DevExpress.Xpf.Bars;
using MibeVio.Outros.FuelUIs;
using Entity;
using System;
using System.Windows.Controls;

namespace MibeVio.Outros.FuelUIs {

    public partial class Fuel_View : UserControl {
        private Principal winPai;

        public Fuel_View(Principal p) {
            App.valCurrentUserActive();

            initializeWindow();

            // Stored only after the checks and the access log have run, so if any of them throws,
            // the parent is never kept.
            winPai = p;
        }

        private void initializeWindow() {
            InitializeComponent();

            App.valCurrentUserActive();

            BLL.CommonBLL.valPermissao(Entity.Tela.Modulo_Fuel);

            BLL.LogBLL.save(BLL.Tipo.Task_DM1, Entity.Tela.Modulo_Fuel.logAcessou(), Entity.Tela.Modulo_Fuel);
        }

        private void biCanaisAbastecimento_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                winPai.documentFrame.Navigate(new Canal_AbastecimentoUIs.Canal_Abastecimento_View(winPai));
            } catch (Util.Exceptions.ExceptionFP ex) {
                winPai.setResult(ex.getExceptionMessage());
            } catch (Exception ex) {
                winPai.setResult(ex.getExceptionMessage());
            }
        }

        private void biFuelConfiguracao_ItemClick(object sender, ItemClickEventArgs e) {

        }
    }
}
