/*
 * Lists the certificates in the current user's personal store that are valid right now, wrapping
 * each one in a Filial_Certificado. The store is opened read-only, filtered once by time validity,
 * and each remaining certificate is added in the order the filtered collection gives.
 */
using DALCore.Databases.SqlRecords;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Security.Cryptography.X509Certificates;
using Entity;

namespace BLL
{
    public class Filial_CertificadoBLL
    {
        public static List<Filial_Certificado> listCertificadosLocais()
        {
            List<Filial_Certificado> list = new List<Filial_Certificado>();
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            // OpenExistingOnly keeps the call from creating a personal store that does not exist.
            store.Open(OpenFlags.OpenExistingOnly);

            X509Certificate2Collection storecollection = (X509Certificate2Collection)store.Certificates;
            // The final true is the validOnly flag of Find, so a certificate must also validate to
            // be kept, not just fall within its dates.
            X509Certificate2Collection storecollectionFiltrada = storecollection.Find(X509FindType.FindByTimeValid, DateTime.Now, true); //Pega os que estão validos (por data)

            foreach (X509Certificate2 x509 in storecollectionFiltrada)
            {
                Filial_Certificado objCer = new Filial_Certificado();
                objCer.Certificado = x509;
                
                list.Add(objCer);
            }

            return list;
        }
    }
}
