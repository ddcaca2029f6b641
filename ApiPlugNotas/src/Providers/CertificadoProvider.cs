/*
 * Lists, uploads and updates digital certificates on the certificado endpoint. Uploads are sent as
 * multipart forms with password, email and file parts, through requestPost or requestPut of the
 * base Api.
 */
using System.Net.Http;
using System.Text;
using ApiPlugNotas.Entities;
using ApiPlugNotas.Enums;
using ApiPlugNotas.Models;
using ApiPlugNotas.Requests;
using ApiPlugNotas.Responses;
using Util.Extensions;

namespace ApiPlugNotas.Providers
{
    public class CertificadoProvider : Api
    {
        /// <summary>
        /// Form field names of the multipart parts.
        /// </summary>
        public const string FILE_VALUE = "arquivo";
        public const string KEY_SENHA = "senha";
        public const string KEY_EMAIL = "email";

        public CertificadoProvider()
        {

        }

        public System.Collections.Generic.List<CertificadoResponse> getCertificado()
        {
            var requestUri = new StringBuilder(CertificadoRequest.certificadoUri);
            // The endpoint returns a JSON array, and only its first item gets success set.
            return this.requestGetList<CertificadoResponse>(requestUri);
        }

        public CertificadoResponse postCertificado(CertificadoRequest certificado)
        {
            var requestUri = new StringBuilder(CertificadoRequest.certificadoUri);

            // senha, email and arquivo must be non-null, since StringContent and ByteArrayContent
            // reject null; nomeArquivo becomes the file name of the file part.
            MultipartFormDataContent content = new MultipartFormDataContent();
            content.Add(new StringContent(certificado.senha, Encoding.UTF8, CONTENT_TYPE.TEXT_PLAIN.toStringDescription()), KEY_SENHA);
            content.Add(new StringContent(certificado.email, Encoding.UTF8, CONTENT_TYPE.TEXT_PLAIN.toStringDescription()), KEY_EMAIL);
            content.Add(new ByteArrayContent(certificado.arquivo), FILE_VALUE, certificado.nomeArquivo);

            // request is null, so requestPost sends the multipart content instead of JSON;
            // CertificadoRequest only fills the K type parameter.
            return this.requestPost<CertificadoResponse, CertificadoRequest>(requestUri, null, content);
        }

        public CertificadoResponse putCertificado(CertificadoRequest certificado)
        {
            var requestUri = new StringBuilder(CertificadoRequest.certificadoUri);

            // Targets certificado/{id}, and the same form as in postCertificado is sent there.
            addUriParameter(requestUri, certificado.id);

            MultipartFormDataContent content = new MultipartFormDataContent();
            content.Add(new StringContent(certificado.senha, Encoding.UTF8, CONTENT_TYPE.TEXT_PLAIN.toStringDescription()), KEY_SENHA);
            content.Add(new StringContent(certificado.email, Encoding.UTF8, CONTENT_TYPE.TEXT_PLAIN.toStringDescription()), KEY_EMAIL);
            content.Add(new ByteArrayContent(certificado.arquivo), FILE_VALUE, certificado.nomeArquivo);

            return this.requestPut<CertificadoResponse, CertificadoRequest>(requestUri, null, content);
        }
    }
}
