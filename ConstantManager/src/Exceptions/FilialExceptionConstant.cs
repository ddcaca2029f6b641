namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Descrição para exceções de mensagem da filial
    /// </summary>
    public class FilialExceptionConstant
    {
        /// <summary>
        /// Código é obrigatório
        /// </summary>
        public const string EXCEPTION_CODIGO = "Código é obrigatório";
        /// <summary>
        /// Código deve ser entre 1 e 99
        /// </summary>
        public const string EXCEPTION_CODIGO_OUT_OF_RANGE = "Código deve ser entre 1 e 99";
        /// <summary>
        /// Cidade da filial é obrigatório
        /// </summary>
        public const string EXCEPTION_CIDADE = "Cidade da filial é obrigatório";
        /// <summary>
        /// UF da filial é obrigatório
        /// </summary>
        public const string EXCEPTION_UF = "UF da filial é obrigatório";
        /// <summary>
        /// Nome filial é obrigatório
        /// </summary>
        public const string EXCEPTION_NOME = "Nome filial é obrigatório";
        /// <summary>
        /// Cidade da filial não encontrada na tabela IBGE
        /// </summary>
        public const string EXCEPTION_CIDADE_NAO_ENCONTRADA = "Cidade da filial não encontrada na tabela IBGE";
        /// <summary>
        /// Tamanho do QrCode não pode ser menor que 96
        /// </summary>
        public const string EXCEPTION_QRCODE = "Tamanho do QrCode não pode ser menor que 96";
        /// <summary>
        /// A senha Bridge deve conter 4 dígitos
        /// </summary>
        public const string EXCEPTION_BRIDGE_SENHA_LENGHT = "A senha Bridge deve conter 4 dígitos";
        /// <summary>
        /// Formato incorreto da senha Bridge
        /// </summary>
        public const string EXCEPTION_BRIDGE_SENHA_FORMAT = "Formato incorreto da senha Bridge";
        /// <summary>
        /// Período de envio do bot inválido
        /// </summary>
        public const string EXCEPTION_BOT_PERIODO = "Período de envio do bot inválido";
        /// <summary>
        /// Para ativar o bot é preciso preencher o e-mail e nome da contabilidade e da filial
        /// </summary>
        public const string EXCEPTION_BOT_INCOMPLETO = "Para ativar o bot é preciso preencher o e-mail e nome da contabilidade e da filial";
        /// <summary>
        /// Nome do contador é obrigatório.
        /// </summary>
        public const string EXCEPTION_NOME_CONTADOR = "Nome do contador é obrigatório.";
        /// <summary>
        /// Código da Filial do contador é obrigatório.
        /// </summary>
        public const string EXCEPTION_CODIGO_CONTADOR = "Código da Filial do contador é obrigatório.";
        /// <summary>
        /// Obrigatório preencher CPF do contador.
        /// </summary>
        public const string EXCEPTION_CPF_OBRIGATORIO_CONTADOR = "Obrigatório preencher CPF do contador.";
        /// <summary>
        /// CPF inválido.
        /// </summary>
        public const string EXCEPTION_CPF_CONTADOR = "CPF inválido.";
        /// <summary>
        /// CNPJ inválido.
        /// </summary>
        public const string EXCEPTION_CNPJ_CONTADOR = "CNPJ inválido.";
        /// <summary>
        /// CRC do contador é obrigatório.
        /// </summary>
        public const string EXCEPTION_CRC_CONTADOR = "CRC do contador é obrigatório.";
        /// <summary>
        /// Email do contador é obrigatório.
        /// </summary>
        public const string EXCEPTION_EMAIL_CONTADOR = "Email do contador é obrigatório.";
        /// <summary>
        /// Cidade do contador é obrigatório.
        /// </summary>
        public const string EXCEPTION_CIDADE_CONTADOR = "Cidade do contador é obrigatório.";
        /// <summary>
        /// UF do contador é obrigatório.
        /// </summary>
        public const string EXCEPTION_UF_CONTADOR = "UF do contador é obrigatório.";
        /// <summary>
        /// Cidade do contador não encontrada na tabela IBGE.
        /// </summary>
        public const string EXCEPTION_CIDADE_CONTADOR_NAO_ENCONTRADA = "Cidade do contador não encontrada na tabela IBGE.";
        /// <summary>
        /// Não foi possível identificar a filial selecionada
        /// </summary>
        public const string FILIAL_NAO_ENCONTRADA = "Não foi possível identificar a filial selecionada";
        /// <summary>
        /// Filial inválida.
        /// </summary>
        public const string FILIAL_INVALIDA = "Filial inválida.";
        /// <summary>
        /// Filial já existe.
        /// </summary>
        public const string FILIAL_JA_EXISTE = "Filial já existe.";
        /// <summary>
        /// Layout de impressão de NFCe obrigatório
        /// </summary>
        public const string LAYOUT_IMPRESSAO_NFCE_OBRIGATORIO = "É necessário informar o modelo de layout para impressão de NFCe.";
        /// <summary>
        /// Layout de impressão de CFe obrigatório
        /// </summary>
        public const string LAYOUT_IMPRESSAO_CFE_OBRIGATORIO = "É necessário informar o modelo de layout para impressão de CFe.";
        /// <summary>
        /// Application token inválido
        /// </summary>
        public const string APLICATION_TOKEN_MERCOS = "O application token não é válido.";
        /// <summary>
        /// Company token inválido
        /// </summary>
        public const string COMPANY_TOKEN_MERCOS = "O company token não é válido.";
        /// <summary>
        /// Layout de impressão de recebíveia obrigatório
        /// </summary>
        public const string LAYOUT_IMPRESSAO_RECEBIVEL_OBRIGATORIO = "É necessário informar o modelo de layout para impressão de recebíveis (Cadastro de filial - Aba financeiro).";
        /// <summary>
        /// Período mensal do bot não pode ser maior que 30 para periodicidade 'todo início de mês'
        /// </summary>
        public const string BOT_PERIODO_MENSAL_MAIOR_30 = "Período de pendências não pode ser maior que 30 para periodicidade 'todo início de mês'";
        /// <summary>
        /// Período de pendências não pode ser maior que a periodicidade do bot
        /// </summary>
        public const string BOT_PERIODO_MENSAL_MAIOR_PERIODO_BOT = "Período de pendências não pode ser maior que a periodicidade do bot";
        /// <summary>
        /// O certificado informado não é válido.
        /// </summary>
        public const string CERTIFICADO_INVALIDO = "O certificado informado não é válido.";
        /// <summary>
        /// A senha do certificado informado não é válida.
        /// </summary>
        public const string CERTIFICADO_SENHA_INVALIDO = "A senha do certificado informado não é válida.";
        /// <summary>
        /// NaoIdentificaTipoNota
        /// </summary>
        public const string NaoIdentificaTipoNota = "Impossível identificar o tipo de Nota Eletrônica ao gravar o ultimo número no cadastro de filiais.";
        /// <summary>
        /// FilialIncorreta
        /// </summary>
        public const string FilialIncorreta = "Filial incorreta, verifique com o suporte";
    }
}
