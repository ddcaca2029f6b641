/*
 * Carries the parameters sent with a web service call: user and seller Ides, a token, version
 * strings and the machine's name and MAC. Every constructor chains back to the parameterless one,
 * so each field it does not set stays at Guid.Empty or an empty string.
 */
using System;

namespace Entity
{
    public class ParameterWS
    {
        public Guid User__Ide { get; set; }
        public Guid Vendedor__Ide { get; set; }
        public string MibeVioVersion { get; set; }
        public string MachineName { get; set; }
        public string MachineMac { get; set; }
        public Guid Token { get; set; }
        public string DroidVersion { get; set; }

        #region "ClassZero"
        public ParameterWS()
        {
            User__Ide = Guid.Empty;
            Vendedor__Ide = Guid.Empty;
            MibeVioVersion = String.Empty;
            MachineName = string.Empty;
            MachineMac = string.Empty;
            Token = Guid.Empty;
            DroidVersion = String.Empty;
        }

        /// <summary>
        /// Sets only the token and the droid version.
        /// </summary>
        public ParameterWS(Guid token, string droidVersion) : this()
        {
            Token = token;
            DroidVersion = droidVersion;
        }

        /// <summary>
        /// A null mibevio version becomes an empty string.
        /// </summary>
        public ParameterWS(Guid token, string droidVersion, string mibevioVersion) : this(token, droidVersion)
        {
            MibeVioVersion = mibevioVersion ?? String.Empty;
        }

        /// <summary>
        /// The MAC and host name are stored as given, so a null argument stays null.
        /// </summary>
        public ParameterWS(Guid token, string droidVersion, string mac, string hostName) : this(token, droidVersion)
        {
            MachineMac = mac;
            MachineName = hostName;
        }
        #endregion
    }
}
