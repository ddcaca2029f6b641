/*
 * One notice, split over two lines by its embedded '\n'.
 */
namespace ConstantManager.Messages
{
    public class PlanoContaMessageConstant
    {
        public const string SEARCH_DESABILITADO = "Ñão é possível alterar plano de contas em uma estação do bridge no lançamento.\nAcesse a tela de configurações.";
    }
}
