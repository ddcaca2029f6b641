using System.Windows;

namespace Gourmet
{
    public partial class Venda_RapidaUI
    {
        /// <summary>
        /// Collapses every panel and title of the right-hand side, so the caller shows only the
        /// one it opens next.
        /// </summary>
        public void hideAllView()
        {
            layClassMercadReceb.Visibility = laySelectedItem.Visibility = layOutrasOpcoes.Visibility =
                laySelecionarMesa.Visibility = layPedidosEmEspera.Visibility = layDeliveryPedidos.Visibility = Visibility.Collapsed;
            layMesaEmConferencia.Visibility = layMesaCancelada.Visibility = Visibility.Collapsed;
            txtTitulo.Visibility = txtTituloSelectedItem.Visibility = txtTituloOpcoes.Visibility = txtTituloSelecionarMesas.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Builds the payment screen for the current movement (the split one while a split is
        /// active) the first time it is needed; later calls keep the one built.
        /// </summary>
        public void verifTelaRecebimentoIsLoaded()
        {
            if (recebUI == null)
                recebUI = new RecebimentoUI(this, movimentoOrDesmembrado);
        }

        /// <summary>Takes the payment screen off the panel and drops it, so the next sale builds a new one.</summary>
        public void unloadRecebimento()
        {
            layClassMercadReceb.Children.Remove(recebUI);
            recebUI = null;
        }
    }
}
