/*
 * Label-printing messages for quantities, empty lists, missing selections and templates, plus one
 * for a carnê print on a movement with no instalments.
 */
namespace ConstantManager.Exceptions
{
    public class EtiquetaExceptionConstant
    {
        public const string SUPERIOR_ZERO = "A quantidade deve ser superior a zero.";
        public const string SEM_REGISTROS_IMPRESSAO = "Não há registros para imprimir";
        public const string SEM_REGISTROS_DELETAR = "Não há registros para deletar";
        public const string SELECIONE_REGISTROS = "Selecione o(s) registro(s)";
        public const string SEM_MODELO_ETIQUETA = "Sem modelo de etiqueta configurado";
        /// <summary>
        /// Reports a success rather than an error, although it sits among the exception texts.
        /// </summary>
        public const string ImpressaoAgendadaComSucesso = "As impressões de etiqueta foram agendadas com sucesso!";
        public const string NaoTemParcelaNoMovimentoParaCarne = "Não tem Parcelado no movimento para impressão do carnê.";
    }
}
