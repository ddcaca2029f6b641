/*
 * Dialog that lets the user pick client search filters for inactive status, blocked status and an
 * integer id, starting from values the caller passes in. The caller reads the public filter fields
 * afterwards; they change only when Confirmar copies the controls into them and sets DialogResult
 * to true. Limpar resets only the controls, and Cancelar closes without touching the fields, so
 * they keep the constructor values.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using Util.Extensions;

namespace MibeVio.CRM.ClienteUIs
{
    public partial class Cliente_SearchUI_SuperBusca : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        public int filtroInativos = (int)Cli_For.FILTRO_INATIVO.Todos;
        public int filtroBloqueados = (int)Cli_For.FILTRO_BLOQUEADO.Todos;
        /// <summary>
        /// Never set by the constructor, so it stays 0 unless Confirmar reads the id text box.
        /// </summary>
        public int filtroIdMercos = 0;
        private bool padraoAtivos;

        public Cliente_SearchUI_SuperBusca(int inativos, int bloqueados, bool defaultAtivos = false)
        {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();

            this.filtroInativos = inativos;
            this.filtroBloqueados = bloqueados;

            padraoAtivos = defaultAtivos;

            // Must run after InitializeComponent, because the combo boxes exist only once the XAML
            // is loaded.
            fillCombos();
        }

        public void Dispose()
        {

        }
        private void fillCombos()
        {
            cbFiltroInativo.selectIndexFromIntValue(filtroInativos);
            cbFiltroBloqueados.selectIndexFromIntValue(filtroBloqueados);
        }

        private void clearForm()
        {
            if (padraoAtivos) 
                 cbFiltroInativo.selectIndexFromIntValue(((int) Cli_For.FILTRO_INATIVO.Ativos));
            else
                cbFiltroInativo.selectIndexFromIntValue(((int)Cli_For.FILTRO_INATIVO.Todos));
            cbFiltroBloqueados.selectIndexFromIntValue(((int)Cli_For.FILTRO_BLOQUEADO.Todos));
            txtFiltroIdMercos.EditValue = string.Empty;
        }
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            this.filtroInativos = cbFiltroInativo.getIntValue();
            this.filtroBloqueados = cbFiltroBloqueados.getIntValue();
            this.filtroIdMercos = txtFiltroIdMercos.getIntValue();
            // Setting DialogResult also closes a window opened with ShowDialog.
            this.DialogResult = true;
        }
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
