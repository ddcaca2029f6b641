/*
 * Holds the Scanntech connection settings in one lazily created shared instance reached through
 * the static get property, so every caller reads and writes the same versions, ids, URLs and
 * credentials. isValid checks that the required settings are present and throws an ExceptionFP
 * naming the first one missing. getHttpAuthorization turns the current Username and Password into
 * a Base64 credential through ToolScanntech.getCryptoAuthentication. The parameter getters only
 * return fixed key names.
 */
using System.Collections.Generic;
using System.Linq;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using static ApiScanntech.Utilities.ToolScanntech;

namespace ApiScanntech
{
    public class ConnectionScanntechCore
    {
        private static ConnectionScanntechCore instance;

        public string PdvVersion { get; set; }
        public string BackendVersion { get; set; }
        public int IdCaja { get; set; }
        public int IdEmpresa { get; set; }
        public int IdLocal { get; set; }
        public List<string> Urls { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int BatchSize { get; }
        public bool ModoDebug { get; set; }

        /// <summary>
        /// Private, so instances come only from get. Starts with empty strings, zero ids, no URLs
        /// and debug off. BatchSize is fixed at 500 and cannot change afterwards, because the
        /// property has no setter.
        /// </summary>
        private ConnectionScanntechCore()
        {
            this.PdvVersion = string.Empty;
            this.BackendVersion = string.Empty;
            this.IdCaja = 0;
            this.IdEmpresa = 0;
            this.IdLocal = 0;
            this.Urls = new List<string>();
            this.Username = string.Empty;
            this.Password = string.Empty;
            this.BatchSize = 500;
            this.ModoDebug = false;
        }

        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access.
        /// </summary>
        public static ConnectionScanntechCore get
        {
            get
            {
                if (instance == null)
                    instance = new ConnectionScanntechCore();
                return instance;
            }
        }

        /// <summary>
        /// Checks run in this order and stop at the first failure: Username, Password, IdEmpresa,
        /// the branch's IdLocalScanntech read from Login.get.Filial, then at least one URL.
        /// </summary>
        public static void isValid()
        {
            if (@get.Username.isEmpty())
                throw new ExceptionFP("O nome de usuário do Scanntech é obrigatório");
            
            if (@get.Password.isEmpty())
                throw new ExceptionFP("Informe a senha do Scanntech");
            
            if (@get.IdEmpresa.isZero())
                throw new ExceptionFP("O id da empresa do Scanntech é obrigatório");
            
            if (Login.get.Filial.IdLocalScanntech.isZero())
                throw new ExceptionFP("O id local do Scanntech é obrigatório (Cadastro de filiais)");
            
            if (!@get.Urls.Any())
                throw new ExceptionFP("É necessário ao menos uma URL da Scanntech configurada");
        }

        public string getIdEmpresaParameter() => "minoristas";

        public string getIdLocalParameter() => "locales";

        public string getIdCajaParameter() => "cajas";

        public string getFechaParameter() => "fecha";

        public string getEstadoPromocionParameter() => "estado";

        /// <summary>
        /// Recomputed on every call, so changes to Username or Password take effect at once.
        /// </summary>
        public string getHttpAuthorization() => getCryptoAuthentication(Username, Password);

    }
}
