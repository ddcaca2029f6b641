/*
 * Turns an order's customer and delivery address into the Movimento's Cli_For. It looks up the
 * client by uuid and tax number, and creates a new one when none is found. It then sets the CNPJ,
 * builds an address whose fields are cut to fixed lengths, attaches that address through
 * EnderecoPessoaBLL and saves the client.
 */
using ApiIfood.Responses.Order;
using Entity;
using Util;
using Util.Extensions;
using System;

namespace BLL.Ifood.Order {
    public class CustomerIfoodBLL {
        public static void parseCustomerToCliFor(Movimento movimento, OrderCustomer customer, OrderAddress deliveryAddress) {
            movimento.Cli_For = Cli_ForBLL.getClientIfood(customer.uuid, customer.taxPayerIdentificationNumber.toLong());
            // An empty Ide means the lookup found no client, so a new one is built with a fresh
            // Guid and the next code.
            if (movimento.Cli_For.Ide.isEmpty()) {
                movimento.Cli_For = new Cli_For() {
                    Ide = Guid.NewGuid(),
                    Codigo = Cli_ForBLL.nextCodigo(),
                    Nome = customer.name.formatMaxLenght(60),
                    IdIfood = customer.uuid,
                    Fone2 = customer.phone.formatMaxLenght(30)
                };
            }
            // This is set on every call, so a number that fails validation clears any CNPJ that
            // was stored before.
            movimento.Cli_For.CNPJ = (Tool.valCPF_CNPJ(customer.taxPayerIdentificationNumber.ToString()) ?
                customer.taxPayerIdentificationNumber.ToString() : string.Empty);

            // O ifood as vezes manda o CEP no formato '97050000' o que confunde o barbix, por isso essa conta
            string cep = deliveryAddress.postalCode.Length.Equals(8) ? string.Format("{0:00000-000}", deliveryAddress.postalCode.toInt()) : deliveryAddress.postalCode;

            // The cep comes from the line above; an 8-character value such as 01310100 becomes
            // 1310100 through toInt, and the format pads it back to 01310-100.
            EnderecoPessoa endPessoa = new EnderecoPessoa() {
                Ide = new Guid().genGuidIfEmpty(),
                Cep = cep,
                Logradouro = deliveryAddress.streetName.formatMaxLenght(255),
                Bairro = deliveryAddress.neighborhood.formatMaxLenght(60),
                Numero = deliveryAddress.streetNumber.formatMaxLenght(60),
                Cidade = deliveryAddress.city.formatMaxLenght(60),
                Complemento = deliveryAddress.complement.formatMaxLenght(60),
                PontoReferencia = deliveryAddress.reference.formatMaxLenght(60)
            };
            // When the state is blank and the order is not a store pickup, Uf is left unset.
            if (deliveryAddress.state.isNotEmpty()) {
                endPessoa.Uf = deliveryAddress.state.formatMaxLenght(2);
            } else if (movimento.RetiradaLoja) {//tratando o estado quando vier em branco, 
                endPessoa.Uf = Login.get.Filial.UF;// gera warning no event viewer por causa do campo not null
            }
            endPessoa.Descricao = EnderecoPessoa.TIPO_ENDERECO.OUTROS.toStringDescription();
            // This must follow the lookup or creation above, so that the address points at the
            // client's final Ide.
            endPessoa.Pessoa__Ide = movimento.Cli_For.Ide;

            // The address is attached to the Movimento before the client is saved.
            EnderecoPessoaBLL.addEnderecoPrincipalOrConfiguraEnderecoEntrega(movimento, endPessoa);
            Cli_ForBLL.save(movimento.Cli_For);
        }
    }
}
