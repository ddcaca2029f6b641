/*
 * Names color themes by number, explicit for the first five and implicit after.
 */
namespace Entity.Enumerators {
    /// <summary>
    /// Color themes, stored by their numeric value.
    /// </summary>
    public enum Theme {
        Blue = 0,
        White = 1,
        Yellow = 2,
        Black = 3,
        Green = 4,
        /// <summary>
        /// These count on from Green's 4: Default is 5, Dark 15, and Light, after the DARK alias,
        /// 16.
        /// </summary>
        Default, Normal, Padrao, Principal, Mesa, Palette, Theme0, Theme1, Theme2, TealAccordion,
        Dark, DARK = Dark, Light, LIGHT = Light, LightGray, LightGrayPrimario, DevExpressDarkStyle,
        VERMELHO, PRO_VERMELHO, LOGIN_SCREEN, HOME_SCREEN, LANCAMENTO, TERMINAL, CONFERENCIA
    }
}
