namespace ApiCcmPedido
{
    /// <summary>
    /// Process-wide settings of the ordering service: the company token from the bridge settings.
    /// </summary>
    public class ConnectionCcmPedidosCore
    {
        private static ConnectionCcmPedidosCore instance;

        public string TokenCcmPedido { get; set; }

        private ConnectionCcmPedidosCore()
        {
            TokenCcmPedido = string.Empty;
        }

        public static ConnectionCcmPedidosCore get
        {
            get
            {
                if (instance == null)
                    instance = new ConnectionCcmPedidosCore();
                return instance;
            }
        }
    }
}
