/*
 * Keeps the exchange-rate service token in one shared instance that every provider call reads.
 */
namespace ApiStock
{
    /// <summary>
    /// Process-wide settings of the exchange-rate service (the branch's TokenApiStock).
    /// </summary>
    public class ConnectionStockCore
    {
        private static ConnectionStockCore instance;

        public string Token { get; set; }

        private ConnectionStockCore()
        {
            Token = string.Empty;
        }

        /// <summary>
        /// Creates the instance on first access; its Token stays empty until assigned.
        /// </summary>
        public static ConnectionStockCore get
        {
            get
            {
                if (instance == null)
                    instance = new ConnectionStockCore();
                return instance;
            }
        }
    }
}
