/*
 * Shows the users connected under a given licence type, with a header giving the licensed number
 * of active users. It lets the operator either disconnect them all or end the program. The window
 * cannot be closed by the user, because closing is always cancelled. It ends only through the two
 * buttons, and both shut down the whole application.
 */
using DevExpress.Xpf.Grid;
using Entity;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace MibeVio.Configuracoes
{
    public partial class Usuarios_AtivosUI : DXWindow
    {
        private Entity.Keys.TIPO tipo;
        private Entity.Funcionario Funcionario = new Entity.Funcionario();

        /// <summary>
        /// Construtor de Janela estado ativa.
        /// </summary>
        public Usuarios_AtivosUI(Entity.Keys.TIPO tipo)
        {
            this.InitializeComponent();
            this.tipo = tipo;
            this.setMensagem();
            // The list is bound through DataContext, and the grid is then refreshed to show it.
            this.gridControl.DataContext = BLL.Usuarios_AtivosBLL.listAll(tipo);
            this.gridControl.RefreshData();
        }

        /// <summary>
        /// Seta a mensagem do topo.
        /// </summary>
        private void setMensagem()
        {
            // The licence count comes from KeysBLL.countRedes for this window's type, called with
            // 0 as its second argument.
            this.lblMensagem.Text = "Você possui licença para " + BLL.KeysBLL.countRedes(tipo, 0) + " usuários ativos. Abaixo uma lista de usuários conectados:";
        }

        /// <summary>
        /// desconecta todos os usuarios logados.
        /// </summary>
        private void btnDesconectar_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Ao desconectar, todos os usuários irão perder o acesso ao sistema e o mesmo será encerrado.", "Você tem certeza?", MessageBoxButton.YesNo);

            if (result == MessageBoxResult.Yes)
            {
                try
                {
                    // For Rede licences the Placa_de_Rede sessions are removed as well, while
                    // other types clear only their own.
                    if (tipo.Equals(Entity.Keys.TIPO.Rede))
                    {
                        BLL.Usuarios_AtivosBLL.delAll(tipo);
                        BLL.Usuarios_AtivosBLL.delAll(Entity.Keys.TIPO.Placa_de_Rede);
                    }
                    else BLL.Usuarios_AtivosBLL.delAll(tipo);

                    // Shutdown follows the deletion, so disconnecting also ends this instance.
                    // Only ExceptionFP is caught: when it is raised, its message is shown and the
                    // application keeps running.
                    Application.Current.Shutdown();
                }
                catch (Util.Exceptions.ExceptionFP ex)
                {
                    MessageBox.Show(ex.getExceptionMessage());
                }
            }
        }

        /// <summary>
        /// Abre nav para a página de suporte.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://support.example/publico/contato.aspx");
        }

        /// <summary>
        /// Se o usuario tentar fechar, cancelamos.
        /// </summary>
        private void DXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        private void btnEncerrar_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
