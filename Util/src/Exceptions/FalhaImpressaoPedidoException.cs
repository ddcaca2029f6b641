namespace Util.Exceptions
{
    /// <summary>
    /// An order ticket that could not be printed however often it was retried.
    /// </summary>
    public class FalhaImpressaoPedidoException : ExceptionFP
    {
        public FalhaImpressaoPedidoException(string message)
            : base(message) { }
    }
}
