/*
 * Holds one Portuguese text saying the selected subclass could not be identified.
 */
namespace ConstantManager.Exceptions
{
    public class SubclasseExceptionConstant
    {
        public const string SUBCLASSE_NAO_ENCONTRADA = "Não foi possível identificar a subclasse selecionada";
    }
}
