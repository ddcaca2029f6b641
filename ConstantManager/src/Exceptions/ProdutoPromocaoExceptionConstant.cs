/*
 * Gathers Portuguese message texts for product promotions and their date, hour, quantity and price
 * conditions as const strings. Most are complete sentences, but the first ends in a colon and a
 * space, so it reads as a prefix.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoPromocaoExceptionConstant
    {
        /// <summary>
        /// Ends with ": ", so text appended to it follows directly; for an item X the result reads
        /// "...lista de promoção do item: X".
        /// </summary>
        public const string NAO_POSSIVEL_CARREGAR_LISTA_PROMO = "Não consegui carregar a lista de promoção do item: ";
        public const string PRECO_TOTAL_APLICADO_PROMO_MAIOR_ZERO = "Preço Total aplicado a promoção deve ser maior do que zero";
        public const string NAO_ENCONTRAMOS_SERIAL = "Não foi encontrado serial para o módulo de Promoção, verifique!";
        public const string IMPOSSIVEL_REMOVER_PROMOCAO_SCANNTECH = "Não é possível remover promoções Scanntech. Rejeite-a pelo Clube de Promoções e sincronize o Bridge!";

        public const string DATAS_OBRIGATORIAS = "Data inicial e final são obrigatórias.";
        public const string DATA_FINAL_MENOR_INICIAL = "Data final não pode ser menor que a data inicial.";
        public const string HORA_FINAL_MENOR_INICIAL = "Hora final não pode ser menor que a hora inicial.";
        public const string CONFLITO_PERIODO = "Conflito no período informado, verifique.";
        public const string CONFLITO_QTDE = "Conflito na quantidade informada, verifique.";
        public const string DATAS_PREENCHIDAS_ATACAREJO = "Data inicial e final não devem ser preenchidas no Atacarejo.";
        public const string QTDE_OBRIGATORIA = "Qtde é obrigatória.";
        /// <summary>
        /// The trailing "..." is part of the string itself.
        /// </summary>
        public const string CONFLITO_CONDICOES_ATACAREJO = "Não é permitido mais de uma condição promocional para Atacarejo - a cada...";
        public const string PERCENTUAL_OU_VALOR_OBRIGATORIO = "Um percentual ou valor de desconto deve ser preenchido.";
        public const string TABELA_PRECO_OBRIGATORIA = "Tabela de preço é obrigatória.";
        /// <summary>
        /// By the text, the quantity to take must exceed the quantity to pay: take 3 pay 2 fits,
        /// while take 2 pay 2 matches this message.
        /// </summary>
        public const string QTDE_LEVAR_MAIOR_QTDE = "A quantidade a levar deve ser maior que a quantidade a pagar.";

        public const string PrecoCalculadoIgualZero = "Preço calculado não pode ser menor ou igual a zero";
    }
}
