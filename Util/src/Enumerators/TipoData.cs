using System.ComponentModel;

namespace Util.Enumerators
{
    /// <summary>
    /// Which date of a record a report or search filters by.
    /// </summary>
    public enum TipoData
    {
        [Description("Emissão")]
        EMISSAO = 0,
        [Description("Emissão")]
        Emissao = EMISSAO,
        [Description("Data de entrada")]
        DataEntrada = 1,
        [Description("Data de saída")]
        DataSaida = 2,
        [Description("Competência fiscal de entrada")]
        CompetenciaFiscalEntrada = 3,
        // Further dates the reports filter by. No stored setting or query fixes their numbers,
        // so each takes the next unused one; a report's choices always get different numbers.
        [Description("Data do movimento")]
        DATA = 4,
        [Description("Efetivação do estoque")]
        EFETIVACAO_ESTOQUE = 5,
        [Description("Emissão da nota")]
        dtEmissaoNF = 6,
        [Description("Digitação")]
        DIGITACAO = 7,
        [Description("Previsão de entrega")]
        DATA_PREVISAO_OU_ENTREGA = 8,
        [Description("Comissão parcial")]
        DATA_COMISSAO_PARCIAL = 9,
        [Description("Data de referência")]
        DATA_REFERENCIA = 10,
        [Description("Última alteração")]
        ULTIMA_ALTERACAO = 11,
        [Description("Saída do caixa")]
        SaidaCaixa = 12,
        [Description("Operação")]
        OPERACAO = 13,
        [Description("Movimento")]
        Movimento = 14,
        // Other spellings of the dates above. They carry the same Description, because
        // toStringDescription looks the attribute up by the name that ToString returns.
        [Description("Emissão")]
        DATA_EMISSAO = EMISSAO,
        [Description("Emissão")]
        dtEmissao = EMISSAO,
        [Description("Emissão")]
        DATA_MOVIMENTO = EMISSAO,
        [Description("Emissão")]
        dataDoMovimento = EMISSAO,
        [Description("Data de saída")]
        SAIDA = DataSaida,
        [Description("Data de saída")]
        Saida = DataSaida,
        [Description("Data de saída")]
        dtEntSaida = DataSaida,
        [Description("Efetivação do estoque")]
        EfetivacaoEstoque = EFETIVACAO_ESTOQUE,
        [Description("Efetivação do estoque")]
        EstoqueEfetivado = EFETIVACAO_ESTOQUE,
        [Description("Efetivação do estoque")]
        SAIDA_DO_ESTOQUE = EFETIVACAO_ESTOQUE,
        [Description("Efetivação do estoque")]
        DATA_FINAL_ESTOQUE = EFETIVACAO_ESTOQUE,
        [Description("Efetivação do estoque")]
        DATA_EFETIVACAO = EFETIVACAO_ESTOQUE,
        [Description("Efetivação do estoque")]
        DATA_EFETIVADO = EFETIVACAO_ESTOQUE,
        [Description("Efetivação do estoque")]
        efetivado = EFETIVACAO_ESTOQUE,
        [Description("Efetivação do estoque")]
        DATA_FINALIZACAO_MOV = EFETIVACAO_ESTOQUE,
        [Description("Digitação")]
        DATA_CADASTRO = DIGITACAO,
        [Description("Digitação")]
        DATA_CRIACAO = DIGITACAO,
        [Description("Digitação")]
        CriacaoRegistro = DIGITACAO,
        [Description("Digitação")]
        criadoNoPDV = DIGITACAO,
        [Description("Previsão de entrega")]
        PREVISAO_FATURAMENTO = DATA_PREVISAO_OU_ENTREGA,
        // The date-mask screens fill their combo from RelVendas.TIPO_DATA (1 date, 2 date and
        // time) and read it back under these names.
        [Description("Data de entrada")]
        Data = 1,
        [Description("Data de entrada")]
        tdData = 1,
        [Description("Data de entrada")]
        BASE_SEM_HORA = 1,
        [Description("Data de saída")]
        Data_e_Hora = 2,
        [Description("Data de saída")]
        tdDataHora = 2,
        [Description("Emissão")]
        SYSTEM = EMISSAO,
    }
}
