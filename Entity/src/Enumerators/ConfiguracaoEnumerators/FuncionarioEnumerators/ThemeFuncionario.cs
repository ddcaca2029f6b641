/*
 * Maps employee themes to theme names in Description; Black and BlackWhite alias Dark's and
 * Light's values.
 */
using System.ComponentModel;

namespace Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators {
    public enum ThemeFuncionario {

        [Description("VS2019Light")]
        Light = 0,

        [Description("VS2019Dark")]
        Dark = 1,
        // The searches' fallback theme names.
        [Description("VS2019Dark")]
        Black = Dark,
        [Description("VS2019Light")]
        BlackWhite = Light
    }
}
