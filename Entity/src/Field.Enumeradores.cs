/*
 * Declares the two enumerations that tag Field items: TipoFields names the screen or layout a
 * field list belongs to, and TypeObjetos names the object a field is read from. Members declared
 * without a value count on from the previous one, and members set equal to another are aliases
 * with the same number. Because aliases share a value, converting a value back to a name returns
 * only one of its spellings, and which one is not defined. Code that saves or compares names must
 * therefore not depend on which alias appears.
 */
#region

using System.ComponentModel.DataAnnotations;
using Util.CustomClasses;

#endregion

namespace Entity
{
    public partial class Field : ItemCombobox
    {
        /// <summary>
        /// Identifies which screen or layout a field list belongs to. The Display name is what
        /// users see, so renaming one changes the label but not the stored member name.
        /// </summary>
        public enum TipoFields
        {
            /// <summary>
            /// Members number from 0 in declaration order, so LAYOUT_TICKET is 0, BUSCA_PRODUTO 1
            /// and PRODUTO_TIQUETE_200mm_80mm 15. Inserting a member above another shifts every
            /// later number, so a number saved earlier would then name a different member.
            /// </summary>
            [Display(Name = "Layout Ticket")]
            LAYOUT_TICKET,
            [Display(Name = "Busca Produto")]
            BUSCA_PRODUTO,
            [Display(Name = "Pedido")]
            PEDIDO,
            [Display(Name = "Busca Cliente")]
            BUSCA_CLIENTE,
            [Display(Name = "Movimento produto Wrapper")]
            MOVIMENTO_PRODUTO_WRAPPER,
            [Display(Name = "Saidas View")]
            SAIDAS_VIEW,
            [Display(Name = "Recebiveis View")]
            RecebiveisView,
            [Display(Name = "Conta a pagar")]
            ContaPagarView,
            [Display(Name = "Lucre")]
            LUCRE,
            [Display(Name = "Estoque")]
            ESTOQUE,
            [Display(Name = "Numeração")]
            NUMERACAO,
            [Display(Name = "Movimento")]
            MOVIMENTO,
            [Display(Name = "Movimento cabeçalho")]
            MOVIMENTO_CABECALHO,
            [Display(Name = "SPED registro 0150")]
            SPED_REGISTRO_0150,
            [Display(Name = "SPED registro 0190")]
            SPED_REGISTRO_0190,
            [Display(Name = "Produto 200mm/80mm")]
            PRODUTO_TIQUETE_200mm_80mm,
            // The config windows' names: the ticket layout, the product search, the order.
            Cupom = LAYOUT_TICKET, FIELD = BUSCA_PRODUTO, Pedido = PEDIDO,
            /// <summary>
            /// Aliases carry no Display attribute and add no new value: RecebiveisFields equals
            /// RecebiveisView (6) and SUPER_BUSCA_CONTAPAGAR equals ContaPagarView (7).
            /// </summary>
            RecebiveisFields = RecebiveisView,
            /// <summary>
            /// A member appended after the last alias without a value would take SAIDAS_VIEW's 5
            /// plus one, which collides with RecebiveisView at 6.
            /// </summary>
            SUPER_BUSCA_CONTAPAGAR = ContaPagarView,
            // MibeVio's customer search and sales list set-up.
            Cli_For = BUSCA_CLIENTE, SAIDAS_VIEW_FIELDS = SAIDAS_VIEW,
        }

        /// <summary>
        /// Groups fields by the object they are read from. Members mix naming styles, so anything
        /// that matches on the member name must use the exact spelling shown.
        /// </summary>
        public enum TypeObjetos
        {
            /// <summary>
            /// GERAL is 0 and each following member adds one, so CUSTOM_FIELD is 1 and CLIENTE is
            /// 4. A saved number depends on this position.
            /// </summary>
            [Display(Name = "Geral")]
            GERAL,
            [Display(Name = "Custom field")]
            CUSTOM_FIELD,
            [Display(Name = "Custom field recebiveis")]
            CUSTOM_FIELD_RECEBIVEIS,
            [Display(Name = "Custom field recebiveis rodapé")]
            CUSTOM_FIELD_RECEBIVEIS_RODAPE,
            [Display(Name = "Cliente")]
            CLIENTE,
            [Display(Name = "Cliente Recebiveis")]
            CLIENTE_RECEBIVEIS,
            [Display(Name = "Produto")]
            PRODUTO,
            [Display(Name = "Estoque Atual")]
            ESTOQUE_ATUAL,
            [Display(Name = "Estoque Atual Composicao")]
            ESTOQUE_ATUAL_COMPOSICAO,
            [Display(Name = "Filial")]
            FILIAL,
            [Display(Name = "Filial Recebiveis")]
            FILIAL_RECEBIVEIS,
            [Display(Name = "Movimento")]
            MOVIMENTO,
            [Display(Name = "Situação Movimento")]
            SITUACAO_MOVIMENTO,
            [Display(Name = "Caixa")]
            CAIXA,
            [Display(Name = "Caixa Recebiveis")]
            CAIXA_RECEBIVEIS,
            [Display(Name = "Operacao")]
            OPERACAO,
            [Display(Name = "Operador")]
            OPERADOR,
            [Display(Name = "Vendedor")]
            VENDEDOR,
            [Display(Name = "NFe")]
            NFE,
            [Display(Name = "NFCe")]
            NFCE,
            [Display(Name = "NFSe")]
            NFSE,
            [Display(Name = "Classe")]
            CLASSE,
            [Display(Name = "Subclasse")]
            SUBCLASSE,
            [Display(Name = "Grupo")]
            GRUPO,
            [Display(Name = "Familia")]
            FAMILIA,
            [Display(Name = "Marca")]
            MARCA,
            [Display(Name = "Tamanho")]
            TAMANHO,
            [Display(Name = "Cor")]
            COR,
            [Display(Name = "CEST")]
            CEST,
            [Display(Name = "Unidade Venda")]
            UNIDADE_VENDA,
            [Display(Name = "Movimento produto")]
            MOVIMENTO_PRODUTO,
            [Display(Name = "Movimento mesa")]
            MOVIMENTO_MESA,
            [Display(Name = "Produto preço")]
            PRODUTO_PRECO,
            [Display(Name = "Delivery")]
            DELIVERY,
            [Display(Name = "Movimento produto vendedor")]
            MOVIMENTO_PRODUTO_VENDEDOR,
            [Display(Name = "Movimento OS")]
            MOVIMENTO_OS,
            [Display(Name = "CFE")]
            CFE,
            [Display(Name = "Histórico Produto")]
            HISTORICO_PRODUTO,
            [Display(Name = "Usuario caixa")]
            USUARIO_CAIXA,
            [Display(Name = "Financeiro Conta")]
            FINANCEIRO_CONTA,
            [Display(Name = "Totais Recebiveis")]
            TOTAIS_RECEBIVEIS,
            [Display(Name = "Financeiro caixa")]
            FINANCEIRO_CAIXA,
            [Display(Name = "Informação nutrional produto")]
            INFORMACAO_NUTRICIONAL,
            [Display(Name = "Endereço cobrança")]
            ENDERECO_COBRANCA,
            [Display(Name = "Endereço entrega")]
            ENDERECO_ENTREGA,
            [Display(Name = "Classe Imposto")]
            CLASSE_IMPOSTO,
            /// <summary>
            /// This is spelled without an underscore. ESTOQUE_TOTAL further down is an alias of it,
            /// so both spellings parse to the same value, 46.
            /// </summary>
            [Display(Name = "Estoque Total")]
            ESTOQUETOTAL,
            [Display(Name = "Financeiro Conta Pessoa")]
            FinanceiroContaCliFor,
            [Display(Name = "Financeiro Conta Plano Conta")]
            FinanceiroContaPlanoConta,
            /// <summary>
            /// The display name differs from the member name, so lookups by label and lookups by
            /// name give different strings for this entry.
            /// </summary>
            [Display(Name = "Imendes: Código Fornecedor Pedido de Compra")]
            ProdutoImendes,
            [Display(Name = "TicketImpressao")]
            TicketImpressao,
            [Display(Name = "MovimentoImpressao")]
            MovimentoImpressao,
            // Field groups of FieldBLL's layout lists.
            ARQUIVO_XML,
            /// <summary>
            /// Starting with ARQUIVO_XML at 52, right after MovimentoImpressao at 51, these members
            /// run on to VELHO_TITULO at 95. They carry no Display attribute, so a label read from
            /// that attribute finds none for them.
            /// </summary>
            CADASTRO,
            CATALOGO_UNIDADE_PRODUTO_CODIGO,
            COBRANCA,
            DIGITAL_SIGN,
            ENTREGA,
            FORMA_PAGAMENTO,
            LUCRATIVIDADE_CABECALHO,
            LUCRATIVIDADE_ITENS,
            MEMBROS_COMISSION,
            NFE_XML_ENTRADA,
            ORCAMENTO_ANALITICO,
            PRODUTO_CENTRO_CUSTO,
            PRODUTO_COMPLEMENTO,
            PRODUTO_FISCAL,
            PRODUTO_GRADE_COR,
            PRODUTO_GRADE_ESPECIE,
            PRODUTO_GRADE_MATERIAL,
            PRODUTO_GRADE_TAMANHO,
            PRODUTO_LOTE,
            PRODUTO_SERVICO_ITEM_LISTA_SERVICO,
            PRODUTO_TIPO_ITEM,
            PRODUTO_UNIDADE,
            RECEBIVEIS_CABECALHO_BOLETO,
            RECEBIVEIS_CABECALHO_CARTAO,
            RECEBIVEIS_CABECALHO_CLIENTE,
            RECEBIVEIS_CABECALHO_EMPRESA,
            RECEBIVEIS_ITENS,
            RECEBIVEIS_RODAPE,
            RECEBIVEIS_RODAPE_BARCODE,
            RECEBIVEIS_RODAPE_TOTAIS,
            REPRESENTACAO,
            RETENCOES,
            SPED_UNIDADE,
            SUBSTITUICAO_TRIBUTARIA_CABECALHO,
            TEXT,
            TRIBUTOS,
            VELHO_CLIENTE,
            VELHO_CLIENTE_PJ,
            VELHO_PEDIDO,
            VELHO_PEDIDO_PRODUTO,
            VELHO_PRODUTO_SERVICO,
            VELHO_RECEBIVEIS,
            VELHO_TITULO,
            /// <summary>
            /// Each alias takes the number of the member it names, e.g. PRODUTO_MARCA is MARCA (25)
            /// and PRODUTO_TABELA_PRECO is PRODUTO_PRECO (32).
            /// </summary>
            ESTOQUE_TOTAL = ESTOQUETOTAL, PRODUTO_ESTOQUE_ATUAL = ESTOQUE_ATUAL, PRODUTO_ESTOQUE_ATUAL_COMPOSICAO = ESTOQUE_ATUAL_COMPOSICAO, PRODUTO_TABELA_PRECO = PRODUTO_PRECO, PRODUTO_MARCA = MARCA,
            /// <summary>
            /// A member appended after RecebivelRodape without a value would get 3 plus one, that
            /// is 4, silently equal to CLIENTE. New members need an explicit value or a place
            /// before the aliases.
            /// </summary>
            Recebivel = CUSTOM_FIELD_RECEBIVEIS, RecebivelRodape = CUSTOM_FIELD_RECEBIVEIS_RODAPE
        }
    }
}
