/*
 * Bodies sent to Mercos, each built by a factory that copies a local entity into the API's field
 * names. Nested helper types model phones, emails, contacts and color-size quantities. Every
 * record carries its Mercos id as id, which the providers also use as the path segment on update.
 * The excluido flag is set when the local status equals Apagado, so deletion is signalled by that
 * flag. Mercos ids of linked records, such as table, product, customer or category, are passed in
 * by the caller rather than looked up here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ApiMercos.Requests.Entity;

namespace ApiMercos.Requests.Entity
{
    public class TelefoneMercos { public string numero { get; set; } }

    public class EmailMercos { public string email { get; set; } }

    public class ContatoMercos
    {
        public string nome { get; set; }
        public List<EmailMercos> emails { get; set; } = new List<EmailMercos>();
        public List<TelefoneMercos> telefones { get; set; } = new List<TelefoneMercos>();
        /// <summary>
        /// Defaults to false; createClienteRequest leaves it unset on the contacts it builds.
        /// </summary>
        public bool excluido { get; set; }
    }

    public class QuantidadeGradeMercos
    {
        public string cor { get; set; }
        public string tamanho { get; set; }
        public decimal quantidade { get; set; }
    }
}

namespace ApiMercos.Requests
{
    public class ClienteRequest : ModelBaseMercos
    {
        public static string clienteUri = "clientes";

        public int id { get; set; }
        public string razao_social { get; set; }
        public string nome_fantasia { get; set; }
        public string tipo { get; set; }
        public string cnpj { get; set; }
        public string inscricao_estadual { get; set; }
        public string rua { get; set; }
        public string numero { get; set; }
        public string complemento { get; set; }
        public string cep { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string estado { get; set; }
        public string observacao { get; set; }
        public List<EmailMercos> emails { get; set; }
        public List<TelefoneMercos> telefones { get; set; }
        public List<ContatoMercos> contatos { get; set; }

        /// <summary>
        /// CNPJ and CEP keep only their digits, so 01234-567 becomes 01234567, and a null value
        /// becomes an empty string.
        /// </summary>
        public ClienteRequest createClienteRequest(global::Entity.Cli_For cliente)
        {
            // Customer emails are split on semicolons, trimmed, and empty pieces are dropped, so
            // "a@x; b@y;" gives two entries. Fone1 and Fone2 are kept, in that order, when
            // non-empty. Contact emails are split the same way but not trimmed, so "a@x; b@y"
            // keeps a leading space on the second entry. A null Contatos gives an empty list.
            return new ClienteRequest
            {
                id = cliente.IdMercos,
                razao_social = cliente.Nome,
                nome_fantasia = cliente.Fantasia,
                tipo = cliente.FisicaJuridica,
                cnpj = new string((cliente.CNPJ ?? string.Empty).Where(char.IsDigit).ToArray()),
                inscricao_estadual = cliente.Inscricao,
                rua = cliente.Endereco,
                numero = cliente.Numero,
                complemento = cliente.Complemento,
                cep = new string((cliente.CEP ?? string.Empty).Where(char.IsDigit).ToArray()),
                bairro = cliente.Bairro,
                cidade = cliente.Cidade,
                estado = cliente.UF,
                observacao = cliente.Obs,
                emails = (cliente.Email ?? string.Empty).Split(';').Select(e => e.Trim()).Where(e => e.Length > 0).Select(e => new EmailMercos { email = e }).ToList(),
                telefones = new[] { cliente.Fone1, cliente.Fone2 }.Where(f => !string.IsNullOrEmpty(f)).Select(f => new TelefoneMercos { numero = f }).ToList(),
                contatos = (cliente.Contatos ?? new List<global::Entity.Cli_For_Contato>()).Select(c => new ContatoMercos
                {
                    nome = c.Nome,
                    emails = (c.Email ?? string.Empty).Split(';').Where(e => e.Length > 0).Select(e => new EmailMercos { email = e }).ToList(),
                    telefones = string.IsNullOrEmpty(c.Telefone) ? new List<TelefoneMercos>() : new List<TelefoneMercos> { new TelefoneMercos { numero = c.Telefone } }
                }).ToList()
            };
        }
    }

    public class TransportadoraRequest : ModelBaseMercos
    {
        public static string transportadoraUri = "transportadoras";

        public int id { get; set; }
        public string nome { get; set; }
        public string cidade { get; set; }
        public string estado { get; set; }
        public string informacoes_adicionais { get; set; }
        public List<TelefoneMercos> telefones { get; set; }

        public TransportadoraRequest createTransportadora(global::Entity.Cli_For transportadora)
        {
            // Phones follow the customer rule: Fone1 then Fone2, with empty ones dropped.
            return new TransportadoraRequest
            {
                id = transportadora.IdMercos,
                nome = transportadora.Nome,
                cidade = transportadora.Cidade,
                estado = transportadora.UF,
                informacoes_adicionais = transportadora.Obs,
                telefones = new[] { transportadora.Fone1, transportadora.Fone2 }.Where(f => !string.IsNullOrEmpty(f)).Select(f => new TelefoneMercos { numero = f }).ToList()
            };
        }
    }

    public class TabelaPrecoRequest : ModelBaseMercos
    {
        public static string tabelaPrecoUri = "tabelas_preco";

        public int id { get; set; }
        public string nome { get; set; }
        public bool excluido { get; set; }

        public TabelaPrecoRequest createTabelaPrecoRequest(global::Entity.TabelaPreco tabela)
        {
            // excluido is true only when Status equals Apagado; any other status sends false.
            return new TabelaPrecoRequest { id = tabela.IdMercos, nome = tabela.Nome, excluido = tabela.Status == (int)Util.Enumerators.Registro.Status.Apagado };
        }
    }

    public class ProdutoRequest : ModelBaseMercos
    {
        public static string produtoUri = "produtos";

        public int id { get; set; }
        public string codigo { get; set; }
        public string nome { get; set; }
        public decimal preco_tabela { get; set; }
        public string unidade { get; set; }
        public int? categoria_id { get; set; }
        public bool excluido { get; set; }

        public ProdutoRequest createProdutoRequest(global::Entity.Produto produto, string unidade, int idCategoria)
        {
            // An idCategoria of 0 becomes null rather than 0, and a missing Produto_Preco1 gives a
            // price of 0.
            return new ProdutoRequest
            {
                id = produto.IdMercos,
                codigo = produto.Codigo,
                nome = produto.Nome,
                preco_tabela = produto.Produto_Preco1?.Preco ?? 0m,
                unidade = unidade,
                categoria_id = idCategoria == 0 ? (int?)null : idCategoria,
                excluido = produto.Status == (int)Util.Enumerators.Registro.Status.Apagado
            };
        }
    }

    public class ProdutoPrecoRequest : ModelBaseMercos
    {
        public static string produtoPrecoUri = "produtos_tabela_preco";

        public int id { get; set; }
        public int produto_id { get; set; }
        public int tabela_id { get; set; }
        public decimal preco { get; set; }

        public ProdutoPrecoRequest createProdutoPrecoRequest(global::Entity.ProdutoPreco produtoPreco, int idTabela, int idProduto)
        {
            // The Mercos product and table ids come from the caller; only the price and this
            // entry's IdMercos come from the local record.
            return new ProdutoPrecoRequest { id = produtoPreco.IdMercos, produto_id = idProduto, tabela_id = idTabela, preco = produtoPreco.Preco };
        }
    }

    public class FinanceiroContaRequest : ModelBaseMercos
    {
        public static string financeiroContaUri = "titulos";

        public int id { get; set; }
        public int cliente_id { get; set; }
        public string numero_documento { get; set; }
        public decimal valor { get; set; }
        public DateTime data_vencimento { get; set; }
        public string observacao { get; set; }
        public bool excluido { get; set; }

        public FinanceiroContaRequest createFinanceiroContaRequest(global::Entity.Financeiro_Conta conta, int idCliente, string numeroDoc)
        {
            // Amount, due date and description come from the local account, and excluido follows
            // its Apagado status.
            return new FinanceiroContaRequest { id = conta.IdMercos, cliente_id = idCliente, numero_documento = numeroDoc, valor = conta.Valor, data_vencimento = conta.Vencimento, observacao = conta.Descricao, excluido = conta.Status == (int)Util.Enumerators.Registro.Status.Apagado };
        }
    }

    public class MovimentoRequest : ModelBaseMercos
    {
        /// <summary>
        /// Movements are read from the pedidos resource.
        /// </summary>
        public static string movimentoUri = "pedidos";

        /// <summary>
        /// The descriptions 0, 1 and 2 match the members' implicit numeric values.
        /// </summary>
        public enum STATUS_PEDIDO_MERCOS
        {
            [Description("0")]
            CANCELADO,
            [Description("1")]
            ORCAMENTO,
            [Description("2")]
            NOVO
        }
    }

    public class UsuarioRequest : ModelBaseMercos
    {
        /// <summary>
        /// Holds only the path used by UsuarioProvider.
        /// </summary>
        public static string usuarioUri = "usuarios";
    }
}
