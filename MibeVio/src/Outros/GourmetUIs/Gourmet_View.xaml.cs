/*
 * Menu handlers for the gourmet and delivery module: each click builds a new screen and shows it
 * in the host window's document frame, except favorites, which opens a separate window. The host
 * Principal passed to the constructor is the only state; handlers use it to navigate and to show
 * ExceptionFP messages through setResult. Any other exception goes to a message box.
 */
using BLL;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;
using System;
using DevExpress.Xpf.Grid;
using MibeVio.Configuracoes.FuncionarioUIs;
using Entity.Enumerators;
using MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs;
using MibeVio.Outros.GourmetUIs.AdicionalUIs;
using MibeVio.Outros.GourmetUIs.AreaEntregaUIs;
using MibeVio.Outros.GourmetUIs.FavoritoUIs;
using MibeVio.Outros.GourmetUIs.KitUIs;
using MibeVio.Outros.GourmetUIs.MesaUIs;
using MibeVio.Outros.GourmetUIs.SetorUIs;
using MibeVio.Outros.GourmetUIs.VeiculoUIs;
using Util.Exceptions;
using static Entity.Extensions;
using System.Windows.Controls;
using System.Windows;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using Entity;

namespace MibeVio.Outros.GourmetUIs
{
    /// <summary>
    /// Interaction logic for Gourmet_View.xaml
    /// </summary>
    public partial class Gourmet_View : UserControl
    {

        /// <summary>
        /// Host window, set once in the constructor; every handler goes through it to navigate or
        /// report a result.
        /// </summary>
        Principal winPai;
        public Gourmet_View(Principal p)
        {
            // The active-user check runs on both sides of InitializeComponent: before the XAML
            // elements exist and again after they are created.
            App.valCurrentUserActive();
            InitializeComponent();
            App.valCurrentUserActive();
            this.winPai = p;
        }

        private void biSetor_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Each click builds a new page and passes it the host window, so that page can
                // navigate and report through the same frame. Nothing is reused between clicks.
                winPai.documentFrame.Navigate(new Setor_View(winPai));
            }
            catch (ExceptionFP fp)
            {
                // ExceptionFP messages go to the host's result area. The specific catch must come
                // before the Exception clause, because C# rejects a catch that an earlier clause
                // already covers.
                winPai.setResult(fp.getExceptionMessage());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void biMesa_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Mesa_View(winPai));
            }
            catch (ExceptionFP fp)
            {
                winPai.setResult(fp.getExceptionMessage());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void biAdicional_Produto_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Adicional_Produto_View(winPai));
            }
            catch (ExceptionFP fp)
            {
                winPai.setResult(fp.getExceptionMessage());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void biMesa_C_Mercadologica_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Adicional_C_Mercadologica_View(winPai));
            }
            catch (ExceptionFP fp)
            {
                winPai.setResult(fp.getExceptionMessage());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void biProduto_FavoritoClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Favorites open as a modeless window instead of a page in the frame. Show returns
                // at once, and the window gets no reference to the host.
                FavoritoUI f = new FavoritoUI();
                f.Show();
            }
            catch (ExceptionFP fp)
            {
                winPai.setResult(fp.getExceptionMessage());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void biAreaImpressao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Area_Impressao_View(winPai));
            }
            catch (ExceptionFP fp)
            {
                winPai.setResult(fp.getExceptionMessage());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void biAreaEntrega_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The delivery area, vehicle and courier screens are all opened with
                // ViewTipo.Delivery.
                winPai.documentFrame.Navigate(new AreaEntrega_View(winPai, ViewTipo.Delivery));
            }
            catch (ExceptionFP fp)
            {
                winPai.setResult(fp.getExceptionMessage());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void biVeiculo_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Veiculo_View(winPai, ViewTipo.Delivery));
            }
            catch (ExceptionFP fp)
            {
                winPai.setResult(fp.getExceptionMessage());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void biEntregador_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Couriers are handled by the employee screen, opened with two literal flags in
                // addition to ViewTipo.Delivery.
                winPai.documentFrame.Navigate(new Funcionario_View(winPai, ViewTipo.Delivery, true, false));
            }
            catch (ExceptionFP fp)
            {
                winPai.setResult(fp.getExceptionMessage());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.getExceptionMessage());
            }
        }

        private void biKit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // This handler has no try/catch, so an exception from building or navigating to
            // Kit_View reaches the WPF dispatcher instead of setResult or a message box.
            winPai.documentFrame.Navigate(new Kit_View(winPai));
        }
    }
}
