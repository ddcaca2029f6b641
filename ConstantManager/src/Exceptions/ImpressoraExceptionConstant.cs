namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Message for an action that needs a printer but has none selected.
    /// </summary>
    public class ImpressoraExceptionConstant
    {
        /// <summary>
        /// Necessário selecionar uma impressora
        /// </summary>
        public const string SELECIONE_UMA_IMPRESSORA = "Selecione uma impressora!";
    }
}
