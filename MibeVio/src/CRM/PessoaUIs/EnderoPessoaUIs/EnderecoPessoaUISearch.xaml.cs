/*
 * Lets the user pick one address of a client, limited to a single address type, or create a new
 * one. The grid is filled from EnderecoPessoaBLL.listByCliFor and sorted by description. Choosing
 * a row, or saving through EnderecoPessoaUI in its Cli_For mode, stores the address in SelEndereco
 * and closes with a true DialogResult.
 */
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.CRM.PessoaUIs.EnderoPessoaUIs
{
    public partial class EnderecoPessoaUISearch : ThemedWindow
    {
        /// <summary>
        /// Starts as an empty EnderecoPessoa rather than null, and holds a real choice only after a
        /// true DialogResult.
        /// </summary>
        public EnderecoPessoa SelEndereco { get; set; }
        private Cli_For selCliente;

        private EnderecoPessoa.TIPO_ENDERECO onlyTipoEndereco = EnderecoPessoa.TIPO_ENDERECO.Principal;

        public EnderecoPessoaUISearch(Cli_For cliente, EnderecoPessoa.TIPO_ENDERECO onlyTipoEnderecoFiltro)
        {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
            selCliente = cliente;
            SelEndereco = new EnderecoPessoa();
            onlyTipoEndereco = onlyTipoEnderecoFiltro;
            // Appends the type's description to the title so the user sees which address type is
            // listed.
            Title += " "+onlyTipoEndereco.toStringDescription();

            filllistEnderecos();
            // The first row is preselected so Enter can choose it at once.
            gridEnderecos.selectFirstItem();
        }

        private void filllistEnderecos()
        {
            try
            {
                gridEnderecos.ItemsSource = BLL.EnderecoPessoaBLL.listByCliFor(selCliente.Ide, onlyTipoEndereco).OrderBy(i => i.Descricao);
            }
            catch (Exception e) { bStatus.Content = e.getExceptionMessage(); }
        }

        #region TrataEventos
        private void ThemedWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F3 creates an address, Escape closes, and Enter selects the current row.
            if (e.Key.Equals(Key.F3)) inserirEndereco();
            else if (e.Key.Equals(Key.Escape)) this.Close();
            else if (e.Key.Equals(Key.Return)) selecionarEndereco();
        }

        private void TableEnderecos_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) => selecionarEndereco();

        private void selecionarEndereco()
        {
            try
            {
                // If this check throws, SelEndereco and DialogResult are left unchanged and the
                // message goes to bStatus.
                gridEnderecos.validRegistroSelecionado();

                SelEndereco = gridEnderecos.getSelectedItem<EnderecoPessoa>();

                DialogResult = true;
            }
            catch (Exception e) { bStatus.Content = e.getExceptionMessage(); }
        }

        private void GridEnderecos_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return)) selecionarEndereco();
        }

        private void btnInserir_Click(object sender, RoutedEventArgs e) => inserirEndereco();

        private void inserirEndereco()
        {
            try
            {
                var endereco = new EnderecoPessoaUI(selCliente) { Owner = this };

                // The new address is taken only when that window reports true. It then becomes
                // this window's result as well, so one F3 both creates and selects an address.
                if (endereco.ShowDialog().Value)
                {
                    SelEndereco = endereco.SelObject;
                    DialogResult = true;
                }
            }
            catch (Exception i) { bStatus.Content = i.getExceptionMessage(); }

        }

        #endregion

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSelecionar_Click(object sender, RoutedEventArgs e) => selecionarEndereco();
    }
}
