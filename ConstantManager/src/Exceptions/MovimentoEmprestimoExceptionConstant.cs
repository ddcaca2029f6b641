namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Messages for loan movements. A movement is finished by generating a sales or purchase
    /// sequence and a return sequence, and each can be generated only once and must exist before it
    /// can be viewed. Settlements are added or removed only through the selection tab.
    /// </summary>
    public class MovimentoEmprestimoExceptionConstant
    {
        /// <summary>
        /// Movimento empréstimo ja efetivado.
        /// </summary>
        public const string MOVIMENTO_EMPRESTIMO_EFETIVADO = "Movimento empréstimo já efetivado.";

        /// <summary>
        /// Nenhum acerto identificado.
        /// </summary>
        public const string SEM_ACERTOS_ADICIONADOS = "Não foram encontrados acertos no movimento empréstimo.";

        /// <summary>
        /// Nao e possível gerar acerto com pendência negativa.
        /// </summary>
        public const string ACERTO_COM_PENDENCIA_NEGATIVA = "Não é possível gerar acerto com pendência negativa.";

        /// <summary>
        /// Não foi possível identificar movimento devolução para os acertos selecionados.
        /// </summary>
        public const string ACERTO_DEVOLUCAO_NAO_ENCONTRADA = "Não foi possível identificar movimento de devolução para os acertos selecionados.";

        /// <summary>
        /// Não foi possível identificar movimento de venda/compra para os acertos selecionados.
        /// </summary>
        public const string ACERTO_VENDA_OU_COMPRA_NAO_ENCONTRADA = "Não foi possível identificar movimento de venda/compra para os acertos selecionados.";

        /// <summary>
        /// Não foi informando a data do novo acerto para devolução
        /// </summary>
        public const string DATA_NOVO_ACERTO_NAO_ENCONTRADA = "Informe a data do novo acerto para os itens pendentes.";

        /// <summary>
        /// O movimento empréstimo não pode ser editado
        /// </summary>
        public const string EMPRESTIMO_BLOQUEADO_EDICAO = "O movimento empréstimo não pode ser editado.";

        /// <summary>
        /// Sequencia do movimento venda ja gerada
        /// </summary>
        public const string SEQUENCIA_MOV_JA_GERADA = "A sequência do movimento de venda/compra já foi gerada.";

        /// <summary>
        /// Sequencia do movimento devolução ja gerada
        /// </summary>
        public const string SEQUENCIA_MOV_DEVOLUCAO_JA_GERADA = "A sequência do movimento de devolução já foi gerada.";

        /// <summary>
        /// Necessário gerar a sequencia do movimento devolução para visualizar
        /// </summary>
        public const string GERAR_SEQUENCIA_MOV_DEVOLUCAO_VISUALIZACAO = "Necessário gerar a sequência do movimento de devolução para visualizá-lo.";

        /// <summary>
        /// Necessário gerar a sequencia do movimento para visualizar
        /// </summary>
        public const string GERAR_SEQUENCIA_MOV_VISUALIZACAO = "Necessário gerar a sequência do movimento de venda/compra para visualizá-lo.";

        /// <summary>
        /// Adicionar/remover movimentos pela guia de seleção
        /// </summary>
        public const string REMOVER_ADICIONAR_MOVIMENTOS_AO_ACERTO = "Vá para guia de seleção para adicionar/remover movimentos.";

        /// <summary>
        /// Nao foi possivel identificar o tipo de operacao
        /// </summary>
        public const string TIPO_OPERACAO_NAO_DETECTADA = "Não foi possível identificar a operação do movimento emprestimo.";

        /// <summary>
        /// Nao foi possivel recuperar os movimentos no grid
        /// </summary>
        public const string NENHUM_ACERTO_ENCONTRADO = "Não foram identificados acertos no empréstimo para prosseguir.";

        /// <summary>
        /// Nao foi possivel recuperar os acertos para remover no grid
        /// </summary>
        public const string NENHUM_ACERTO_PARA_REMOVER = "Não foram identificados acertos no empréstimo para remover.";

        /// <summary>
        /// Data inicial obrigatória.
        /// </summary>
        public const string DataInicialObrigatoria = "Data inicial obrigatória.";

        /// <summary>
        /// Data final obrigatória.
        /// </summary>
        public const string DataFinalObrigatoria = "Data final obrigatória.";

        /// <summary>
        /// Cliente obrigatório.
        /// </summary>
        public const string ClienteNaoInformado = "Cliente não informado.";

        /// <summary>
        /// Desconto maior que o total.
        /// </summary>
        public const string DescontoMaiorQueTotal = "Desconto maior que o total.";

        /// <summary>
        /// Obrigatório informar medições.
        /// </summary>
        public const string NenhumaMedicaoInformada = "Nenhuma medição informada.";
    }
}
