/*
 * Title text for the state tax authority's validator page.
 */
namespace ConstantManager.Messages
{
    public class MovimentoNfeMessageConstant
    {
        public const string TITULO_SITE_VALIDADOR_SEFAZ = "Validador sefaz RS";
    }
}
