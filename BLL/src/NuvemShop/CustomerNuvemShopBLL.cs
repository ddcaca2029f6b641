/*
 * Pulls customers from NuvemShop page by page and saves each one as a local Cli_For record with
 * its addresses. sendCustomer drives the paging. It reports the outcome by appending to the static
 * logHistory and errorHistory strings of NuvemShopBLL, then reports progress through that class's
 * worker. saveCustomerForNuvemShop maps one response onto the record found by its formatted
 * CPF/CNPJ. Both methods read NuvemShopBLL state, so runSyncNuvemShop must have set it first.
 */
using ApiNuvemShop.Provider;
using ApiNuvemShop.Request;
using ApiNuvemShop.Response;
using DAL.DataRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Extensions;

namespace BLL.NuvemShop
{
    public class CustomerNuvemShopBLL
    {
        public static void sendCustomer()
        {
            string nome = string.Empty;

            try
            {
                List<CustomerResponse> cList = new List<CustomerResponse>();

                CustomerRequest cRequest = new CustomerRequest();

                // Pages start at 1 because the counter is pre-incremented before each request.
                int page_atual = 0;
                int total_pages = 0;
                int total_reg = 0;

                do
                {
                    cRequest.CustomerPage = ++page_atual;

                    cList = new CustomerProvider().getCustomer(cRequest);

                    total_reg += cList.Count();
                    // The first item's itemsTotal is taken as the total item count, and paging
                    // stops once the running count reaches it. For example, with 250 items and
                    // pages of 100, the count runs 100, 200, 250 and three pages are fetched. An
                    // empty page makes First() throw, which lands in the general catch below.
                    total_pages = cList.First().itemsTotal;

                    foreach (CustomerResponse cliente in cList)
                    { 
                        saveCustomerForNuvemShop(cliente);
                    }

                } while (total_reg < total_pages);

                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Clientes enviados para NuvemShop com sucesso!"} ({cList.Count} {"registros"}) {Environment.NewLine}";
            }
            catch (ApiNuvemShop.Exceptions.ApiRequestException ex)
            {
                // API failures are logged with their HTTP status but with no fixed "Erro" marker,
                // unlike the branch below; runSyncNuvemShop checks for that marker before saving
                // the sync date.
                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step} - Cliente:{nome} - {ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                NuvemShopBLL.errorHistory += $"{ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
            }
            catch (Exception ex)
            {
                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}{">------ Erro: Falha no cliente (ide): "} {nome} - {ex.getExceptionMessage()} {Environment.NewLine}";
                NuvemShopBLL.errorHistory += $"{">------ Erro: Falha no cliente (ide): "} {nome} - {ex.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                // Runs on success and on failure alike, so progress is reported once per call.
                NuvemShopBLL.worker.ReportProgress(10);
            }
        }

        private static void saveCustomerForNuvemShop(CustomerResponse cliente)
        {
            // The identification is normalized before the lookup, so the search key and the stored
            // CNPJ field share one format.
            cliente.Identification = Cli_ForBLL.getCpfCnpjFormatado(cliente.Identification);

            Cli_For obj = Cli_ForBLL.getByCpfOrCnpj(cliente.Identification);
            obj.Enderecos = EnderecoPessoaBLL.listByCliFor(obj.Ide, EnderecoPessoa.TIPO_ENDERECO.PRINCIPAL);
            obj.DataAlteracao = DateTime.Now;
            // Id is read through the ModelBaseNuvemShop base type and converted to int.
            obj.IdNuvemShop = ((ApiNuvemShop.Model.ModelBaseNuvemShop)cliente).Id.toInt();
            if (!cliente.Active) obj.Inativo = true; else obj.Inativo = false;

            // A customer without an Ide gets a GUID here; Codigo is generated only after that, so
            // genCodigo receives the record with its Ide set.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            obj.Codigo = Cli_ForBLL.genCodigo(obj);
            obj.CNPJ = cliente.Identification;
            obj.Nome = cliente.Name;
            obj.Obs = cliente.Note.isNotEmpty() ? cliente.Note : string.Empty;
            obj.Fone1 = cliente.Phone;

            // Each billing field falls back to an empty string when null, so the address holds no
            // null text.
            EnderecoPessoa enderecoPrincipal = new EnderecoPessoa()
            {
                Logradouro = cliente.Biling_address.isNotNull() ? cliente.Biling_address : string.Empty,
                Cidade = cliente.Biling_city.isNotNull() ? cliente.Biling_city : string.Empty,
                Pais = PaisBLL.get("", "Brasil"),
                Numero = cliente.Biling_number.isNotNull() ? cliente.Biling_number : string.Empty,
                Uf = CidadesBLL.convertToUf(cliente.Biling_province).isNotNull() ? CidadesBLL.convertToUf(cliente.Biling_province) : string.Empty,
                Cep = cliente.Biling_zipcode.isNotNull() ? cliente.Biling_zipcode : string.Empty,
                Complemento = cliente.Biling_floor.isNotNull() ? cliente.Biling_floor : string.Empty,
                Bairro = cliente.Biling_locality.isNotNull() ? cliente.Biling_locality : string.Empty
            };

            // The billing address is offered only when its street is non-empty;
            // addEnderecoPrincipalIfEmpty decides whether it is used.
            if (cliente.Biling_address.isNotEmpty()) EnderecoPessoaBLL.addEnderecoPrincipalIfEmpty(obj, enderecoPrincipal);

            foreach (CustomerAddressResponse endereco in cliente.Addresses)
            {
                //Endereco Entrega
                EnderecoPessoa enderecoEntrega = new EnderecoPessoa()
                {
                    Logradouro = endereco.Address,
                    Cidade = endereco.City,
                    Pais = PaisBLL.get("", "Brasil"),
                    Numero = endereco.Number,
                    Uf = CidadesBLL.convertToUf(endereco.Province),
                    Cep = endereco.Zipcode,
                    Complemento = endereco.Floor,
                    Bairro = endereco.Locality
                };

                // Each delivery address is also offered as principal. It is added to the list only
                // when no listed address already carries this customer's Ide in Pessoa__Ide.
                EnderecoPessoaBLL.addEnderecoPrincipalIfEmpty(obj, enderecoEntrega);               
                if (!obj.Enderecos.Select(i => i.Pessoa__Ide).Contains(obj.Ide)) obj.Enderecos.Add(enderecoEntrega);
            }

            // All mapping is saved in one call at the end. An exception above leaves this record
            // unsaved and, since sendCustomer has one try around its whole loop, also stops the
            // remaining customers.
            Cli_ForBLL.save(obj);
        }
    }
}
