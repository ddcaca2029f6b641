/*
 * Groups the records of block D and reports their total count by adding each child's
 * QuantRegistros, with list children summed per item. It also nests three enums whose Description
 * attributes carry display text for code values.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class BlocoD
    {
        public RegistroD001 d001 { get; set; }
        public List<RegistroD100> d100 { get; set; }
        public List<RegistroD300> d300 { get; set; }
        public List<RegistroD350> d350 { get; set; }
        public List<RegistroD400> d400 { get; set; }
        public List<RegistroD500> d500 { get; set; }
        public List<RegistroD600> d600 { get; set; }
        public List<RegistroD695> d695 { get; set; }
        public RegistroD990 d990 { get; set; }

        /// <summary>
        /// All seven lists start empty and both single records exist, so the sums in QuantRegistros
        /// never meet a null reference.
        /// </summary>
        public BlocoD()
        {
            d001 = new RegistroD001();
            d100 = new List<RegistroD100>();
            d300 = new List<RegistroD300>();
            d350 = new List<RegistroD350>();
            d400 = new List<RegistroD400>();
            d500 = new List<RegistroD500>();
            d600 = new List<RegistroD600>();
            d695 = new List<RegistroD695>();
            d990 = new RegistroD990();
        }

        public int QuantRegistros
        {
            get
            {
                // With d001 and d990 filled and two filled d100 entries, the total is 1 + 2 + 1 =
                // 4; each empty list adds 0.
                return d001.QuantRegistros
                        + d100.Sum(i => i.QuantRegistros)
                        + d300.Sum(i => i.QuantRegistros)
                        + d350.Sum(i => i.QuantRegistros)
                        + d400.Sum(i => i.QuantRegistros)
                        + d500.Sum(i => i.QuantRegistros)
                        + d600.Sum(i => i.QuantRegistros)
                        + d695.Sum(i => i.QuantRegistros)
                        + d990.QuantRegistros;
            }
        }

        /// <summary>
        /// Nested inside BlocoD, so callers write BlocoD.IND_EMIT; with no explicit values, PROPRIA
        /// is 0 and TERCEIROS is 1.
        /// </summary>
        public enum IND_EMIT
        {
            [Description("Própria")]
            PROPRIA,
            [Description("Terceiros")]
            TERCEIROS
        }

        /// <summary>
        /// Implicit values apply here too: AQUISICAO is 0 and PRESTACAO is 1.
        /// </summary>
        public enum IND_OPER
        {
            [Description("Aquisição")]
            AQUISICAO,
            [Description("Prestação")]
            PRESTACAO
        }

        /// <summary>
        /// Values are set explicitly from 0 to 3, so reordering members does not change the stored
        /// numbers.
        /// </summary>
        public enum TIPO_CTE
        {
            [Description("CT-e Normal")]
            NORMAL = 0,
            [Description("CT-e de Complemento de Valores")]
            COMPLEMENTAR = 1,
            [Description("CT-e emitido em hipótese de anulação de débito")]
            ANULACAO = 2,
            [Description("CTE substituto do CT-e anulado")]
            SUBSTITUICAO = 3
        }

    }
}
