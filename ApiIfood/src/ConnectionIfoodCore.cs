using System;

namespace ApiIfood
{
    /// <summary>
    /// Process-wide settings of the iFood connection, filled at login from the bridge settings; the
    /// session token is what the token call handed back.
    /// </summary>
    public class ConnectionIfoodCore
    {
        private static ConnectionIfoodCore instance;

        public string Host { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string GrantType { get; set; }
        public string MerchantId { get; set; }
        public string UsernameRestaurante { get; set; }
        public string PasswordRestaurante { get; set; }
        public Guid TabelaPrecoPadrao__Ide { get; set; }
        public string SessionToken { get; set; }
        public DateTime SessionLifetime { get; set; }

        private ConnectionIfoodCore()
        {
            Host = ClientId = ClientSecret = GrantType = MerchantId = UsernameRestaurante = PasswordRestaurante = SessionToken = string.Empty;
            TabelaPrecoPadrao__Ide = Guid.Empty;
            SessionLifetime = DateTime.MinValue;
        }

        public static ConnectionIfoodCore get
        {
            get
            {
                if (instance == null)
                    instance = new ConnectionIfoodCore();
                return instance;
            }
        }

        /// <summary>
        /// A token is reused until its lifetime runs out.
        /// </summary>
        public bool isValidToken => !string.IsNullOrEmpty(SessionToken) && SessionLifetime > DateTime.Now;

        public string merchantUri => "merchants/" + MerchantId;
    }
}
