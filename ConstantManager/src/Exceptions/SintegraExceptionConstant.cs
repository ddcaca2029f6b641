/*
 * Keeps Portuguese message texts for a fiscal file export as const strings: an empty period, a
 * missing serial, the destination path and write permission, the date range, settings for
 * operations and interstate UF, and sending the file by e-mail.
 */
namespace ConstantManager.Exceptions
{
    public class SintegraExceptionConstant
    {
        public const string PERIODO_SEM_MOVIMENTACAO = "Não há dados para emissão do Sintegra no período informado.";
        public const string SERIAL_NAO_ENCONTRADO = "Não foi encontrado serial para o módulo do Sintegra, verifique!";
        public const string CAMINHO_INVALIDO = "Caminho inválido.";
        public const string DESTINO_OBRIGATORIO = "Local de destino é obrigatório.";
        public const string SEM_PERMISSAO_GRAVACAO = "O usuário não possui permissão de gravação no caminho informado.";
        /// <summary>
        /// Despite the name, the text says the initial date cannot be later than the final date.
        /// </summary>
        public const string DATAFN_SUPERIOR_DATAIN = "Data inicial não pode ser superior a data final.";
        public const string CIDADE_NAO_ENCONTRADA = "Cidade da filial não encontrada na tabela IBGE.";
        public const string NATUREZA_OPERACAO_NAO_ENCONTRADA = "Necessário indicar a natureza das operação nas configurações do Sintegra.";
        public const string OPERACAO_PADRAO_NAO_ENCONTRADA = "Selecione a operação padrão nas configurações do Sintegra.";
        public const string GERAR_INVENTARIO_OPERACOES_INTERESTADUAIS = "O registro de inventário não pode ser gerado para operações de natureza interestaduais.";
        public const string OPERACOES_INTERESTADUAIS_SEM_UF = "Necessário indicar a UF das movimentações de natureza interestadual.";
        public const string UF_INVALIDA = "UF inválida.";
        /// <summary>
        /// Same wording as SpedExceptionConstant.FiltroDataEntradaInvalido; each is its own
        /// constant, so editing one does not change the other.
        /// </summary>
        public const string FILTRO_DATA_INVALIDO = "Filtro de data para as entradas inválido.";

        public const string EmailNaoConfigurado = "E-mail não configurado.";
        public const string TamanhoDeArquivoNaoSuportado = "O tamanho do arquivo ultrapassa o máximo para o envio de e-mail.";
    }
}
