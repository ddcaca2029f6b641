/*
 * Serves as the transport menu: each bar item replaces the parent window's documentFrame content
 * with a new view (romaneios, delivery areas, vehicles, staff, MDF-e) and passes the same
 * Principal along. The constructor checks the active user against the login's TipoSerial before
 * building the UI. The delivery area, vehicle and staff items split errors into two paths:
 * ExceptionFP goes to the parent's setResult, and any other exception opens a message box. The
 * romaneio and MDF-e items write every error to bResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using Entity;
using Entity.Enumerators;
using MibeVio.Comercial.RomaneioUIs;

namespace MibeVio.Comercial.TransporteUIs
{
    public partial class TransporteView : UserControl
    {
        Principal winPai;

        public TransporteView(Principal p)
        {
            // Called before InitializeComponent, so a failed check throws out of the constructor
            // and the view is never created.
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            this.winPai = p;
        }

        private void BiRomaneio_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new RomaneioView(winPai));
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = Extensions.getExceptionMessage(exc);
            }
        }

        private void BiAreaEntrega_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // ViewTipo.Visualizar opens the target view in its viewing mode.
                winPai.documentFrame.Navigate(new MibeVio.Outros.GourmetUIs.AreaEntregaUIs.AreaEntrega_View(winPai, ViewTipo.Visualizar));
            }
            catch (Util.Exceptions.ExceptionFP exFP)
            {
                winPai.setResult(exFP.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void BiVeiculo_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new MibeVio.Outros.GourmetUIs.VeiculoUIs.Veiculo_View(winPai, ViewTipo.Visualizar));
            }
            catch (Util.Exceptions.ExceptionFP exFP)
            {
                winPai.setResult(exFP.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void BiEntregador_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The two boolean arguments are passed through to Funcionario_View unchanged;
                // their meaning is defined there.
                winPai.documentFrame.Navigate(new MibeVio.Configuracoes.FuncionarioUIs.Funcionario_View(winPai, ViewTipo.Visualizar, true, false));
            }
            catch (Util.Exceptions.ExceptionFP exFP)
            {
                winPai.setResult(exFP.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biMDFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new MibeVio.Comercial.MdfeUIs.MdfeView(winPai));
            }
            catch (Exception exc)
            {
                winPai.bResult.Content = Extensions.getExceptionMessage(exc);
            }
        }
    }
}
