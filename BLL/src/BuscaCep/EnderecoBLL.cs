/*
 * Looks up an address for a Brazilian postal code over HTTP. Only the digits are kept, and a
 * request is made only when exactly 8 remain. The JSON reply becomes an Endereco, and an error
 * flag in the body or a 400 status is raised as an exception.
 */
using System.Net;
using Entity.BuscaCep;
using Newtonsoft.Json;
using System;
using Util.Extensions;
using System.Net.Http;

namespace BLL.BuscaCep
{
    public class EnderecoBLL
    {

        public static Endereco getEnderecoByCep(string cep)
        {
            cep = cep.removeCaracteresExcetoOnlyNumero();
            if (cep.Length.Equals(8))
            {
                using (var httpClient = new HttpClient() { Timeout = TimeSpan.FromSeconds(10) })
                {
                    HttpResponseMessage response = httpClient.GetAsync(Endereco.getUrl(cep)).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        Endereco endereco =  JsonConvert.DeserializeObject<Endereco>(response.Content.ReadAsStringAsync().Result);
                        validResponse(endereco);
                        return endereco;
                    }
                    else if (response.StatusCode.Equals(HttpStatusCode.BadRequest))
                        throw new Exception("Formato de CEP incorreto");
                }
            }
            // Inputs such as "12345-67" (7 digits) end up here with an empty Endereco, and so do
            // failure statuses other than 400.
            return new Endereco();
        }

        private static void validResponse(Endereco endereco)
        {
            if (endereco.erro)
                throw new Exception("CEP não encontrado");
        }

    }
}
