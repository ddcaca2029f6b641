/*
 * Two user messages for print areas: one for a delete blocked while products refer to the area,
 * and one for a missing selection.
 */
namespace ConstantManager.Exceptions
{
    public class AreaImpressaoExceptionConstant
    {
        public const string PRODUTO_COM_AREA_IMPRESSAO = "Não é possível apagar, pois existe produto relacionado";
        public const string SelecioneAreaImpressao = "Selecione uma área de impressão";

    }
}
