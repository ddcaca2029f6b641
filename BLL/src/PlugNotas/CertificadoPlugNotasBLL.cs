/*
 * Registers a branch's digital certificate with the PlugNotas API, or updates it if one already
 * exists. It first scans every certificate returned by the provider for one matching the branch
 * CNPJ. If it finds one, it sends a PUT that carries that id; otherwise it sends a POST. In both
 * cases it returns the certificate id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiPlugNotas;  
using ApiPlugNotas.Providers; 
using ApiPlugNotas.Requests;
using ApiPlugNotas.Responses;
using Util.Extensions;

namespace BLL.PlugNotas
{
    public class CertificadoPlugNotasBLL
    {
        /// <summary>
        /// When an existing id is found, that same id is the return value. On a new upload, the id
        /// comes from response.data of the POST.
        /// </summary>
        public static String saveCertificado(String filialCnpj, String nomeCertificado, Byte[] certificado, String senha, String email)
        {
            CertificadoProvider provider = new CertificadoProvider();
            CertificadoResponse response = new CertificadoResponse();
            string idCertificado = getIdCertificadosByCNPJ(filialCnpj);

            if (idCertificado.isNotEmpty())
            {
                response = provider.putCertificado(createCertificadoRequest(nomeCertificado, certificado, senha, email, idCertificado));
            }
            else
            { 
                response = provider.postCertificado(createCertificadoRequest(nomeCertificado, certificado, senha, email));
                return response.data.id;
            }

            return idCertificado;
        }

        public static String getIdCertificadosByCNPJ(string filialCnpj)
        {
            CertificadoProvider provider = new CertificadoProvider();
            List<CertificadoResponse> response = provider.getCertificado();

            foreach (CertificadoResponse certificado in response)
            {
                // Because && binds tighter than ||, a certificate matches in two ways. One is a
                // non-empty cnpj equal to the filtered CNPJ. The other is a nome that contains the
                // filtered CNPJ, whatever the cnpj field holds. The first match in list order
                // wins.
                if (certificado.cnpj.isNotEmpty() && certificado.cnpj.Equals(filialCnpj.filterNumbers()) || certificado.nome.Contains(filialCnpj.filterNumbers()))
                {
                    return certificado.id;
                }
            }

            // An empty string signals that no certificate matched, which makes saveCertificado
            // take the POST branch.
            return String.Empty;
        }

        /// <summary>
        /// The default empty id is used for POSTs, and a real id is passed for PUTs.
        /// </summary>
        private static CertificadoRequest createCertificadoRequest(String nomeCertificado, Byte[] certificado, String senha, String email, String idCertificado = "")
        {
            return new CertificadoRequest()
            { 
               arquivo = certificado,
               senha = senha,
               email = email,
               nomeArquivo = nomeCertificado,
               id = idCertificado
            };
        }
    }
}
