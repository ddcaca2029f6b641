/*
 * Holds a single Portuguese text saying the chart of accounts is required.
 */
namespace ConstantManager.Exceptions
{
    public class RecebiveisCarneRapidoConfigExceptionConstant
    {
        public const string PLANO_CONTAS_OBRIGATORIO = "Plano de contas é obrigatório.";
    }
}
