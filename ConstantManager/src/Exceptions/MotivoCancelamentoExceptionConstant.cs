namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Messages for cancellation and discount reasons. OBS_OBRIGATORIO and
    /// MOTIVO_OBRIGATORIO_GOURMET both ask for an observation but in different wording, so choose
    /// the one matching the screen that raises it.
    /// </summary>
    public class MotivoCancelamentoExceptionConstant
    {
        /// <summary>
        /// O campo de observação é obrigatório.
        /// </summary>
        public const string OBS_OBRIGATORIO = "O campo de observação é obrigatório.";
        /// <summary>
        /// É obrigatório selecionar o motivo do cancelamento.
        /// </summary>
        public const string MOTIVO_OBRIGATORIO = "É obrigatório selecionar o motivo do cancelamento.";
        /// <summary>
        /// É obrigatório inserir a observação para o cancelamento
        /// </summary>
        public const string MOTIVO_OBRIGATORIO_GOURMET = "É obrigatório inserir uma observação para o cancelamento.";
        /// <summary>
        /// Não é possível deletar este motivo de cancelamento.
        /// </summary>
        public const string DELETAR_MOTIVO_CANCELAMENTO = "Não é possível deletar esse motivo de cancelamento, pois ele está relacionado a produto que foi cancelado.";
        /// <summary>
        /// O campo de motivo de desconto é obrigatório.
        /// </summary>
        public const string MotivoDesconto = "É obrigatório selecionar o motivo do desconto.";
    }
}
