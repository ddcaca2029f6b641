/*
 * Declares two public constant angle-bracketed marker strings, PERC_APROV and VALOR_APROV.
 */
using Entity;

namespace Entity
{
    public class ATALHOS_OBS
    {
        public const string PERC_APROV = "<PERC_APROV>";
        public const string VALOR_APROV = "<VALOR_APROV>";
    }
}
