/*
 * Links the customer of an external order to a movement's Cli_For and saves it. It looks the
 * customer up in the supplied list by CodigoCcmPedido, or creates one with a new Guid and the next
 * code. It then refreshes phone and CPF from the order and builds a principal address. For store
 * pickups with no city or state, the logged-in branch supplies them, before the address is handed
 * to EnderecoPessoaBLL and the customer is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using Util.Extensions;
using Pedido = ApiCcmPedido.Entities.Pedido;

namespace BLL.CcmPedido
{
    public class ClienteCcmBLL
    {
        /// <summary>
        /// pedido.cliente and pedido.endereco are dereferenced without checks, so both must be
        /// non-null.
        /// </summary>
        public static void convertClienteCcmToCliFor(Movimento movimento, Pedido pedido, List<Cli_For> clientes)
        {

            // The empty Cli_For fallback lets the Ide test below decide between the matched record
            // and a new one.
            movimento.Cli_For = clientes.FirstOrDefault(i => i.CodigoCcmPedido.Equals(pedido.cliente.codigo.toInt())) ?? new Cli_For();

            // A new customer takes name, phone, email and CPF from the order, each cut to its
            // column length.
            if (movimento.Cli_For.Ide.isEmpty())
            {
                movimento.Cli_For = new Cli_For()
                {
                    Ide = Guid.NewGuid(),
                    Codigo = Cli_ForBLL.nextCodigo(),
                    Nome = pedido.cliente.nome.formatMaxLenght(60),
                    CodigoCcmPedido = pedido.cliente.codigo.toInt(),
                    Fone1 = pedido.cliente.telefone.formatMaxLenght(30),
                    Email = pedido.cliente.email,
                    CNPJ = pedido.PedidoCPF.formatMaxLenght(30),
                };
            }

            // This also runs for matched customers, so a phone or CPF in the order overwrites the
            // stored value.
            if (pedido.cliente.telefone.isNotNull()) movimento.Cli_For.Fone1 = pedido.cliente.telefone.formatMaxLenght(30);

            if (pedido.PedidoCPF.isNotNull()) movimento.Cli_For.CNPJ = pedido.PedidoCPF.formatMaxLenght(30);

            EnderecoPessoa enderecoPessoa = new EnderecoPessoa();

            if (pedido.endereco.rua.isNotNull()) enderecoPessoa.Logradouro = pedido.endereco.rua.formatMaxLenght(50);
            
            if (pedido.endereco.numero.isNotNull()) enderecoPessoa.Numero = pedido.endereco.numero.formatMaxLenght(10);
            
            if (pedido.endereco.complemento.isNotNull()) enderecoPessoa.Complemento = pedido.endereco.complemento.formatMaxLenght(30);
            
            if (pedido.endereco.bairro.isNotNull()) enderecoPessoa.Bairro = pedido.endereco.bairro.formatMaxLenght(50);

            // City and state require a non-empty value, not just non-null; otherwise a pickup
            // order of type Loja falls back to the branch.
            if (pedido.endereco.cidade.isNotEmpty()) enderecoPessoa.Cidade = pedido.endereco.cidade.formatMaxLenght(50);
            else if (pedido.retira.Equals(Pedido.RETIRAR_TIPO.Loja.toInt().ToString())) enderecoPessoa.Cidade = Login.get.Filial.Cidade.formatMaxLenght(50);

            if (pedido.endereco.estado.isNotEmpty()) enderecoPessoa.Uf = pedido.endereco.estado.formatMaxLenght(2);
            else if (pedido.retira.Equals(Pedido.RETIRAR_TIPO.Loja.toInt().ToString())) enderecoPessoa.Uf = Login.get.Filial.UF;

            if (pedido.endereco.cep.isNotNull()) enderecoPessoa.Cep = pedido.endereco.cep.formatMaxLenght(10);

            if (pedido.endereco.referencia.isNotNull()) enderecoPessoa.PontoReferencia = pedido.endereco.referencia.formatMaxLenght(50);

            // The address is always tagged Principal and keyed to the customer's Ide.
            enderecoPessoa.Descricao = EnderecoPessoa.TIPO_ENDERECO.Principal.toStringDescription();
            enderecoPessoa.Pessoa__Ide = movimento.Cli_For.Ide;

            EnderecoPessoaBLL.addEnderecoPrincipalOrConfiguraEnderecoEntrega(movimento, enderecoPessoa);

            Cli_ForBLL.save(movimento.Cli_For);
        }
    }
}
