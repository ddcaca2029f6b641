namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Constantes para exceção de layout de impressão
    /// </summary>
    public class LayoutImpressaoExceptionConstant
    {
        /// <summary>
        /// Ide é obrigatório.
        /// </summary>
        public const string IDE_OBRIGATORIO = "Ide é obrigatório.";
        /// <summary>
        /// Nome é obrigatório.
        /// </summary>
        public const string NOME_OBRIGATORIO = "Nome é obrigatório.";
        /// <summary>
        /// Nome já existente.
        /// </summary>
        public const string NOME_JA_EXISTENTE = "Nome já existe em outro layout.";
        /// <summary>
        /// Não é possível apagar o Layout, pois existe operação ligada.
        /// </summary>
        public const string LAYOUT_RELACIONADO_OPERACAO = "Não é possível apagar o Layout, pois existe uma operação relacionada.";
        /// <summary>
        /// Necessário Gravar o ticket
        /// </summary>
        public const string GRAVAR_ANTES_EXPORTACAO = "Grave o ticket antes de exportar";
        /// <summary>
        /// Lyaout sem campos adicionados
        /// </summary>
        public const string LAYOUT_SEM_CAMPOS = "Layout não possui campos adicionados";
        /// <summary>
        /// Necessário Gravar o layout
        /// </summary>
        public const string NECESSARIO_GRAVAR_LAYOUT = "Grave o ticket antes de importar";
        /// <summary>
        /// Layout de estar vazio para importação
        /// </summary>
        public const string NECESSARIO_LAYOUT_VAZIO = "Layout deve estar vazio para importação";
        /// <summary>
        /// Não é possível apagar o Layout, pois existe filial ligada.
        /// </summary>
        public const string LAYOUT_RELACIONADO_FILIAL = "Não é possível apagar o Layout, pois existe uma filial relacionada.";
        /// <summary>
        /// Não foi possível identificar o layout de impressão.
        /// </summary>
        public const string LAYOUT_IMPRESSAO_NAO_ENCONTRADO = "Não foi possível identificar o layout de impressão.";
        /// <summary>
        /// Todos os campos da linha precisam ter a mesma configuração de fonte.
        /// </summary>
        public const string CAMPOS_MESMA_LINHA = "Todos os campos da linha precisam ter a mesma configuração de fonte. Campo:";
        /// <summary>
        /// Layout impressão forma de pagamento não encontrado
        /// </summary>
        public const string LAYOUT_IMPRESSAO_FORMA_PAGAMENTO_NAO_ENCONTRADO = "Sem layout de impressão da forma de pagamento.";
        /// <summary>
        /// Não permite altura zero.
        /// </summary>
        public const string NaoPermiteAlturaZero = "Não permite altura zero.";
        /// <summary>
        /// Não é possível apagar o Layout, pois existe carne ligado.
        /// </summary>
        public const string LayoutRelacionadoCarne = "Não é possível apagar o Layout, pois existe uma configuração de carnê relacionada.";
    }
}
