/*
 * One notice that the settings apply only after the delivery monitor restarts.
 */
namespace ConstantManager.Messages
{
    public class MonitorDeliveryMessageConstant
    {
        public const string REINICIALIZACAO_NECESSARIA = "Reinicie o Monitor Delivery para que as alterações tenham efeito.";
    }
}
