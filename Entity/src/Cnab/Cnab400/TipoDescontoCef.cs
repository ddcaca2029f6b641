using System.ComponentModel;

namespace Entity.Cnab.Cnab400 {
    /// <summary>
    /// Tipo de Desconto
    /// </summary>
    public enum TipoDescontoCef {
        /// <summary>
        /// ‘0’ = Sem Desconto
        /// </summary>
        [Description("‘0’ = Sem Desconto")]
        SemDesconto = 0,
        /// <summary>
        /// ‘1’ = Valor Fixo até a data informada
        /// </summary>
        [Description("‘1’ = Valor Fixo até a data informada")]
        ValorFixo = 1,
        /// <summary>
        /// ‘2’ = Percentual até a data informada
        /// </summary>
        [Description("‘2’ = Percentual até a data informada")]
        PercentualFixo = 2,
        /// <summary>
        /// ‘3’ = Valor por antecipação dia corrido
        /// </summary>
        [Description("‘3’ = Valor por antecipação dia corrido")]
        ValorDiaCorrido = 3,
        /// <summary>
        /// ‘4’ = Valor por antecipação dia útil
        /// </summary>
        [Description("‘4’ = Valor por antecipação dia útil")]
        ValorDiaUtil = 4,
        /// <summary>
        /// ‘5’ = Percentual por antecipação dia corrido
        /// </summary>
        [Description("‘5’ = Percentual por antecipação dia corrido")]
        PercentualDiaCorrido = 5,
        /// <summary>
        /// ‘6’ = Percentual por antecipação dia útil
        /// </summary>
        [Description("‘6’ = Percentual por antecipação dia útil")]
        PercentualDiaUtil = 6,
    }
}
