/*
 * Holds the web service connection settings in one lazily created shared instance and turns the
 * host and port into a base URL. Callers set Host, Port and Token on that shared instance. Until
 * they do, the host is empty, the port is 0, the timeout is 30 and the token is Guid.Empty.
 */
using ApiDroid.Util;
using System;

namespace ApiDroid
{
    public class ConnectionWSCore
    {
        private static ConnectionWSCore lu_instance = null;

        public string Host { get; set; }
        public int Port { get; set; }
        public int Timeout { get; set; }
        public Guid Token { get; set; }
        public bool ModoDebug { get; set; }

        public ConnectionWSCore()
        {
            Host = string.Empty;
            Port = 0;
            Timeout = 30;
            Token = Guid.Empty;
        }

        #region Public
        public static ConnectionWSCore get
        {
            get
            {
                if (lu_instance == null)
                    lu_instance = new ConnectionWSCore();

                return lu_instance;
            }
        }

        public bool isValid
        {
            get
            {
                // Reads the shared instance rather than the one it is called on. The result is
                // true only with a non-empty host, a positive port and a token other than
                // Guid.Empty.
                return get.Host.isValid() && get.Port > 0 && get.Token.isValid();
            }
        }

        public string getUrlConnection
        {
            get
            {
                string url = Host.ToLower().StartsWith("http://") ? Host.ToLower() : "http://" + Host.ToLower();
                url = url.EndsWith("/") ? url.Substring(0, url.Length - 1) : url;

                return Port > 0 ? url + ":" + Port : url;
            }
        }
        #endregion
    }
}
