/*
 * Three short texts for loading, selecting and cancelling a dining table.
 */
namespace ConstantManager.Messages
{
    public class MesaMessageConstant
    {
        public const string CARREGANDO_MESA = "Carregando mesa.";
        public const string SelecioneMesa = "Selecione uma mesa.";
        public const string MesaCancelada = "Mesa cancelada com sucesso.";
    }
}
