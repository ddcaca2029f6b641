namespace ApiNuvemShop
{
    /// <summary>
    /// Process-wide settings of the store connection: the decrypted access token and the store's user id.
    /// </summary>
    public class ConnectionNuvemShopCore
    {
        private static ConnectionNuvemShopCore instance;

        public string AccessToken { get; set; }
        public string UserId { get; set; }

        private ConnectionNuvemShopCore()
        {
            AccessToken = string.Empty;
            UserId = string.Empty;
        }

        public static ConnectionNuvemShopCore get
        {
            get
            {
                if (instance == null)
                    instance = new ConnectionNuvemShopCore();
                return instance;
            }
        }
    }
}
