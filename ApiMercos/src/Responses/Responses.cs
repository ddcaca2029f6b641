/*
 * Plain data shapes for records read back from the Mercos service: a full client, a user, an order
 * with its items, and several kinds that carry only an id. Property names are in lower snake case
 * and have no mapping attributes, so they match the JSON field names as written. Every list starts
 * empty, so an object built without those fields holds an empty list rather than null.
 */
using System;
using System.Collections.Generic;
using ApiMercos.Requests.Entity;

namespace ApiMercos.Responses
{
    public class ClienteResponse : ModelBaseMercos
    {
        public int id { get; set; }
        public bool excluido { get; set; }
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
        public List<EmailMercos> emails { get; set; } = new List<EmailMercos>();
        public List<TelefoneMercos> telefones { get; set; } = new List<TelefoneMercos>();
        public List<ContatoMercos> contatos { get; set; } = new List<ContatoMercos>();
    }

    /// <summary>
    /// These kinds, like the financial account one below, keep only an int id on top of what
    /// ModelBaseMercos adds.
    /// </summary>
    public class TransportadoraResponse : ModelBaseMercos { public int id { get; set; } }

    public class TabelaPrecoResponse : ModelBaseMercos { public int id { get; set; } }

    public class ProdutoResponse : ModelBaseMercos { public int id { get; set; } }

    public class ProdutoPrecoResponse : ModelBaseMercos { public int id { get; set; } }

    public class FinanceiroContaResponse : ModelBaseMercos { public int id { get; set; } }

    public class UsuarioResponse : ModelBaseMercos
    {
        public int id { get; set; }
        public string nome { get; set; }
        public string email { get; set; }
        public bool excluido { get; set; }
    }

    /// <summary>
    /// Not derived from ModelBaseMercos; in the shown code it appears only as an element of
    /// MovimentoResponse.itens.
    /// </summary>
    public class ItemMovimentoResponse
    {
        public int produto_id { get; set; }
        public string produto_codigo { get; set; }
        public string produto_nome { get; set; }
        public int tabela_preco_id { get; set; }
        public decimal quantidade { get; set; }
        public decimal preco_tabela { get; set; }
        public decimal subtotal { get; set; }
        public bool excluido { get; set; }
        /// <summary>
        /// A list, so several seller discounts on one item are kept as separate values rather than
        /// one combined rate.
        /// </summary>
        public List<decimal> descontos_do_vendedor { get; set; } = new List<decimal>();
        public List<QuantidadeGradeMercos> quantidade_grades { get; set; } = new List<QuantidadeGradeMercos>();
    }

    /// <summary>
    /// An order as returned: the client, the carrier and the creator are referenced only by their
    /// int ids, not as nested objects.
    /// </summary>
    public class MovimentoResponse : ModelBaseMercos
    {
        public int id { get; set; }
        public int numero { get; set; }
        public int cliente_id { get; set; }
        public int transportadora_id { get; set; }
        public int criador_id { get; set; }
        public string status { get; set; }
        /// <summary>
        /// Typed as DateTime rather than string, so the date text in the reply must be in a form
        /// the deserializer can parse.
        /// </summary>
        public DateTime data_emissao { get; set; }
        public decimal total { get; set; }
        public decimal valor_frete { get; set; }
        public string condicao_pagamento { get; set; }
        public string observacoes { get; set; }
        public List<ItemMovimentoResponse> itens { get; set; } = new List<ItemMovimentoResponse>();
    }
}
