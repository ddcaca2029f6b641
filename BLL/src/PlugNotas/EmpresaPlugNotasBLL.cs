/*
 * Syncs a branch (Filial) with the PlugNotas company registry. saveEmpresa looks the company up by
 * formatted CNPJ, then patches the full record if found or posts it if not. saveEmpresaRps patches
 * only the RPS numbering, and saveLogoEmpresa uploads the logo. Every method creates its own
 * provider, so no state is shared between calls.
 */
using System;
using ApiPlugNotas;
using ApiPlugNotas.Providers;
using ApiPlugNotas.Responses;
using ApiPlugNotas.Requests;
using ApiPlugNotas.Entities;
using Entity;
using Util.Extensions;

namespace BLL.PlugNotas
{
    public class EmpresaPlugNotasBLL
    {
        #region SaveEmpresa

        /// <summary>
        /// createEmpresaRequest runs after verifyEmpresa, inside whichever branch is taken, so the
        /// request is built from the Filial as it stands at that point.
        /// </summary>
        public static void saveEmpresa(Filial filial)
        {
            EmpresaProvider provider = new EmpresaProvider();

            if (verifyEmpresa(filial))
                provider.pacthEmpresa(createEmpresaRequest(filial));
            else
                provider.postEmpresa(createEmpresaRequest(filial));
        }

        public static void saveEmpresaRps (Filial filial)
        {
            EmpresaProvider provider = new EmpresaProvider();
            provider.pacthEmpresaRps(createEmpresaRPSRequest(filial));
        }

        /// <summary>
        /// Does nothing when Logo is null. Otherwise the request carries only the formatted CNPJ
        /// and the logo.
        /// </summary>
        public static void saveLogoEmpresa(Filial filial)
        {
            if (filial.Logo != null)
            {
                EmpresaProvider provider = new EmpresaProvider();
                provider.postLogoEmpresa(
                new EmpresaRequest()
                    {
                        cpfCnpj = filial.getFormatCNPJ(),
                        logo = filial.Logo
                    }
                );
            }
        }

        /// <summary>
        /// Any ApiRequestException from the lookup counts as "not registered", which sends
        /// saveEmpresa down the POST path; other exception types propagate. The method returns true
        /// only when the response reports success and its cpfCnpj equals this branch's formatted
        /// CNPJ.
        /// </summary>
        private static Boolean verifyEmpresa(Filial filial)
        {
            try
            {
                EmpresaProvider provider = new EmpresaProvider();
                EmpresaResponse empresa = provider.getEmpresa(new EmpresaRequest() { cpfCnpj = filial.getFormatCNPJ() });
                return empresa.success && empresa.cpfCnpj.Equals(filial.getFormatCNPJ()) ? true : false;
            }
            catch (ApiRequestException ex)
            {
                return false;
            }
        }

        private static EmpresaRequest createEmpresaRequest(Filial filial)
        {
            EmpresaRequest request = new EmpresaRequest();
            request.cpfCnpj = filial.getFormatCNPJ();
            request.inscricaoMunicipal = filial.getFormatInscricaoMunicipal();
            request.inscricaoEstadual = filial.getFormatInscricaoEstadual();
            request.razaoSocial = filial.Razao;
            request.nomeFantasia = filial.Fantasia;
            request.simplesNacional = filial.OptanteSimples;
            // When there is no certificate id, the request's certificado field keeps its default
            // and is not overwritten.
            if (filial.NfseIdCertificado.isNotEmpty())
                request.certificado = filial.NfseIdCertificado;

            request.endereco = new Endereco()
            {
                logradouro = filial.Endereco,
                numero = filial.Num,
                complemento = filial.Comp,
                bairro = filial.Bairro,
                codigoCidade = filial.Cidades.Cod_Cidade.ToString(),
                descricaoCidade = filial.Cidade,
                estado = filial.UF, 
                cep = filial.CEP
            };

            // The phone is split only when the filtered number has at least 10 characters. numero
            // is everything after the first two characters, for example "1133334444" gives
            // "33334444", and ddd comes from formatMaxLenght(2). With fewer characters, both
            // fields are sent empty.
            request.telefone = new Telefone()
            {
                ddd = filial.Telefone.filterNumbers().Length >= 10 ? filial.Telefone.filterNumbers().formatMaxLenght(2) : String.Empty,
                numero = filial.Telefone.filterNumbers().Length >= 10 ? filial.Telefone.filterNumbers().Substring(2) : String.Empty
            };

            request.email = filial.Email;
            request.nfse = new Nfse()
            {
                ativo = true,
                config = new NfseConfig()
                {
                    producao = !Login.get.DebugMode,
                    prefeitura = new Prefeitura()
                    {
                        login = filial.NfseUsuario,
                        senha = filial.CryptoSenhaNfse
                    },
                    email = new Email()
                    {
                        envio = false
                    }
                }
            };

            return request;
        }

        /// <summary>
        /// Builds the reduced payload for the RPS patch: the formatted CNPJ plus nfse with the RPS
        /// series, number and batch. It uses the same producao rule as createEmpresaRequest.
        /// </summary>
        private static EmpresaRpsRequest createEmpresaRPSRequest(Filial filial)
        {
            EmpresaRpsRequest request = new EmpresaRpsRequest();

            request.cpfCnpj = filial.getFormatCNPJ();
            request.nfse = new Nfse()
            {
                ativo = true,
                config = new NfseConfig()
                {
                    producao = !Login.get.DebugMode,
                    rps = new Rps()
                    {
                        serie = filial.NfseRpsSerie,
                        numero = filial.NfseRpsNumero,
                        lote = filial.NfseRpsLote
                    }
                }
            };

            return request;
        }



        #endregion


    }
}
