/*
 * Wraps an X509Certificate2 and exposes its subject's simple name and serial number as read-only
 * properties; neither getter checks for null, so Certificado must be set first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Security.Cryptography.X509Certificates;

namespace Entity
{
    [Serializable]
    public class Filial_Certificado
    {
        public X509Certificate2 Certificado { get; set; }
        
        public String getIssueTo
        {
            get
            {
                // Passing false asks for the subject's name rather than the issuer's.
                return Certificado.GetNameInfo(X509NameType.SimpleName, false);
            }
        }

        public String getSerialNumber
        {
            get
            {
                return Certificado.SerialNumber;
            }
        }
    }
}
