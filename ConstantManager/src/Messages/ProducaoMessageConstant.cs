/*
 * One success text confirming that a disaggregation was completed.
 */
namespace ConstantManager.Messages
{
    public class ProducaoMessageConstant
    {
        public const string DESAGREGACAO_EFETIVADA_COM_SUCESSO = "Desagregação efetivada com sucesso!";
    }
}
