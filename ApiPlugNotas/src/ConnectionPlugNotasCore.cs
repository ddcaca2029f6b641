/*
 * Holds process-wide settings in one lazily created instance reached through the static get
 * property; ModoDebug, false by default, makes Api use the sandbox URL and token instead of
 * production.
 */
using System;

namespace ApiPlugNotas
{
    public class ConnectionPlugNotasCore
    {
        public Guid CompanyToken { get; set; }
        
        public bool ModoDebug { get; set; }

        private ConnectionPlugNotasCore()
        {
            CompanyToken = Guid.Empty;
            ModoDebug = false;
        }

        private static ConnectionPlugNotasCore instance = null;

        public static ConnectionPlugNotasCore get
        {
            get
            {
                if (instance == null)
                {
                    instance = new ConnectionPlugNotasCore();
                }

                return instance;
            }
        }
    }
}
