namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Messages for payables and receivables. IDE_INCORRETO, PAGAR_RECEBER_INCORRETO and
    /// TIPO_CONTA_INCORRETO point the user to support, since those fields are not entered by the
    /// user. SEM_DADOS_PARA_CREDITO and FaltaDadosParaGerarCredito hold the same text, so a change
    /// to one leaves the other as it was.
    /// </summary>
    public class FinanceiroContaExceptionConstant
    {
        /// <summary>
        /// Filial da conta é obrigatório
        /// </summary>
        public const string FILIAL_OBRIGATORIA = "Filial da conta é obrigatório";

        /// <summary>
        /// Ide da conta incorreto
        /// </summary>
        public const string IDE_INCORRETO = "Ide da conta incorreto, entre em contato com o suporte.";

        /// <summary>
        /// Pagar e Receber incorreto
        /// </summary>
        public const string PAGAR_RECEBER_INCORRETO = "Pagar e Receber da conta incorreto, entre em contato com o suporte";

        /// <summary>
        /// Tipo da conta incorreto
        /// </summary>
        public const string TIPO_CONTA_INCORRETO = "Tipo da conta incorreto, entre em contato com o suporte";

        /// <summary>
        /// Cliente é obrigatório
        /// </summary>
        public const string CLIENTE_OBRIGATORIO = "Cliente é obrigatório";

        /// <summary>
        /// Fornecedor é obrigatório
        /// </summary>
        public const string FORNECEDOR_OBRIGATORIO = "Fornecedor é obrigatório";

        /// <summary>
        /// Vencimento é obrigatório
        /// </summary>
        public const string VENCIMENTO_OBRIGATORIO = "Vencimento é obrigatório";

        /// <summary>
        /// Emissão é obrigatório
        /// </summary>
        public const string EMISSAO_OBRIGATORIA = "Emissão é obrigatório";

        /// <summary>
        /// Valor é obrigatório
        /// </summary>
        public const string VALOR_OBRIGATORIO = "Valor é obrigatório";

        /// <summary>
        /// Valor final é obrigatório
        /// </summary>
        public const string VALOR_FINAL_OBRIGATORIO = "Valor Final é obrigatório";

        /// <summary>
        /// Descrição é obrigatório
        /// </summary>
        public const string DESCRICAO_OBRIGATORIO = "Descrição é obrigatório";

        /// <summary>
        /// Valor deve ser maior que zero
        /// </summary>
        public const string VALOR_MAIOR_ZERO = "Valor deve ser maior que zero";

        /// <summary>
        /// Plano de contas é obrigatório
        /// </summary>
        public const string PLANO_CONTAS_OBRIGATORIO = "Plano de Contas é obrigatório";

        /// <summary>
        /// Valor final não pode ser inferior ou igual a zero
        /// </summary>
        public const string VALOR_FINAL_INFERIOR_ZERO = "Valor final não pode ser inferior ou igual a zero";

        /// <summary>
        /// Caixa é obrigatório
        /// </summary>
        public const string CAIXA_OBRIGATORIO = "Caixa é obrigatório";

        /// <summary>
        /// Banco é obrigatório
        /// </summary>
        public const string BANCO_OBRIGATORIO = "Banco é obrigatório";

        /// <summary>
        /// Número do cheque é obrigatório
        /// </summary>
        public const string NUMERO_CHEQUE_OBRIGATORIO = "Número do cheque é obrigatório";

        /// <summary>
        /// Administradora do cartão é obrigatório
        /// </summary>
        public const string ADMINISTRADORA_CARTAO_OBIRGATORIO = "Administradora do cartão é obrigatório";

        /// <summary>
        /// Tipo de parcelamento é obrigatório
        /// </summary>
        public const string TIPO_PARCELAMENTO_OBRIGATORIO = "Tipo de parcelamento é obrigatório";

        /// <summary>
        /// O Número do Boleto excede o tamanho limite
        /// </summary>
        public const string NUMERO_BOLETO_EXCEDE_TAMANHO = "O Número do Boleto excede o tamanho limite";

        /// <summary>
        /// Conta bancária é obrigatória
        /// </summary>
        public const string CONTA_BANCARIA_OBRIGATORIA = "Conta bancária é obrigatória";

        /// <summary>
        /// Valor Tipo obrigatório
        /// </summary>
        public const string TIPO_OBRIGATORIO = "O tipo é obrigatório";

        /// <summary>
        /// Falta dados para gerar o credito.
        /// </summary>
        public const string SEM_DADOS_PARA_CREDITO = "Falta dados para gerar o credito.";

        /// <summary>
        /// Deve estar salvo no banco para editar.
        /// </summary>
        public const string NECESSARIO_SALVAR_PARA_EDITAR = "Confirme o lançamento antes de editar.";
        /// <summary>
        /// Conta é obrigatoria.
        /// </summary>
        public const string INFORME_CONTA_SALVAR = "Informe uma conta antes de salvar.";
        /// <summary>
        /// Serie do documento fiscal está incorreta.
        /// </summary>
        public const string SERIE_DFE_INVALIDA = "Não foi possivel identificar a série do documento fiscal";
        /// <summary>
        /// Data emissão do documento fiscal
        /// </summary>
        public const string EMISSAO_DFE_INVALIDA = "Data emissão do documento fiscal inválida"; 
        /// <summary>
        /// Data entrada do documento fiscal
        /// </summary>
        public const string ENTRADA_DFE_INVALIDA = "Data entrada do documento fiscal inválida"; 
        /// <summary>
        /// cfop inválido.
        /// </summary>
        public const string CFOP_DFE_INVALIDA = "Preencha um cfop válido";
        /// <summary>
        /// Valor inválido.
        /// </summary>
        public const string VALOR_INVALIDO = "Preencha um valor válido.";
        /// <summary>
        /// Número nota é obrigatório quando selecionado um modelo de documento fiscal.
        /// </summary>
        public const string NUMERO_NOTA_OBRIGATORIO = "Numero nota é obrigatório quando selecionado um modelo de documento fiscal.";

        /// <summary>
        /// Credito de cliente invalido.
        /// </summary>
        public const string CREDITO_INVALIDO = "Crédito de cliente inválido";

        /// <summary>
        /// Credito não pertence ao cliente.
        /// </summary>
        public const string CREDITO_NAO_PERTENCE_CLIENTE = "Crédito não pertence a este cliente";

        /// <summary>
        /// CodeBar de crédito não igual a valor informado a receber
        /// </summary>
        public const string CODEBAR_CREDITO_NAO_IGUAL_VALOR_A_RECEBER = "CodeBar de crédito não é igual a valor informado a receber.";

        /// <summary>
        /// Credito já utilizado.
        /// </summary>
        public const string CODE_BAR_REPETIDO = "Credito já utilizado.";

        /// <summary>
        /// Data emissão maior que o vencimento.
        /// </summary>
        public const string EMISSAO_MAIOR_VENCIMENTO = "Emissão maior que o vencimento.";

        /// <summary>
        /// Saldo insuficiente.
        /// </summary>
        public const string SALDO_INSUFICIENTE = "Saldo insuficiente";

        /// <summary>
        /// SEm contas.
        /// </summary>
        public const string SEM_CONTAS = "Não foram encontradas contas";

        /// <summary>
        /// Exception código barra de crédito no contas a receber.
        /// </summary>
        public const string VALOR_MAIOR_CREDITO_DISPONIVEL = "Valor informado no crédito é superior ao crédito disponível";

        /// <summary>
        /// Shown when maintenance is attempted on an account that is not open.
        /// </summary>
        public const string ManutencaoApenasParaContasEmAberto = "Manutenção apenas para contas em aberto.";

        /// <summary>
        /// Shown when an account is saved with no status.
        /// </summary>
        public const string SituacaoObrigatorio = "A situação é obrigatório";

        /// <summary>
        /// Shown when a search for bank slips returns nothing.
        /// </summary>
        public const string NenhumBoletoEncontrado = "Nenhum boleto encontrado";

        /// <summary>
        /// In interest mode the final value may not be less than the sum of the selected accounts,
        /// since interest can only add to it.
        /// </summary>
        public const string ValorFinalNaoPodeSerMenorQueAsContas = "Modo juros o valor final não pode ser menor que as contas.";

        /// <summary>
        /// Chave de acesso incorreta.
        /// </summary>
        public const string ChaveDfeNaoPertenceAoFornecedor = "Chave do documento fiscal não pertence ao fornecedor.";

        /// <summary>
        /// Falta dados para gerar o credito
        /// </summary>
        public const string FaltaDadosParaGerarCredito = "Falta dados para gerar o credito.";
    }
}
