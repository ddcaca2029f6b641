/*
 * Builds a user control that, on construction, checks that the current user is active, loads its
 * layout, checks permission for the SPED screen and logs the access. Its ribbon item opens the
 * SPED entry window. Any exception raised while opening that window is shown in the parent
 * window's result area.
 */
#pragma warning disable CS1591

using BLL;
using Entity;

namespace MibeVio.Outros.SpedUIs
{
    public partial class SPED_View : System.Windows.Controls.UserControl
    {
        private Principal winPai;

        public SPED_View(Principal p)
        {
            initializeWindow();
            winPai = p;
        }

        private void initializeWindow()
        {
            App.valCurrentUserActive();
            InitializeComponent();
            CommonBLL.valPermissao(Tela.SPED_Belvevik);
            LogBLL.save(Tipo.PERMISSAO, Tela.SPED_Belvevik.logAcessou(), Tela.SPED_Belvevik);
        }

        private void biBelvevikEntrada_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                SpedBelvevik_EntradaUI mWin = new SpedBelvevik_EntradaUI();
                mWin.Show();
            }
            catch (System.Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
