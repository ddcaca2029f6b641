/*
 * Describes one configurable field and turns its stored type into DevExpress editor settings. Tipo
 * holds the enum's integer as text, and getMask, getMaskType and getPlaceHolder each convert it
 * and branch over the same four types. A new type must be added to all three to keep them
 * consistent. Any other value gets an empty mask, MaskType.None and a space placeholder.
 */
using DevExpress.Xpf.Editors;
using System;
using System.ComponentModel;
using Util.Extensions;

namespace Entity
{
    public class CampoConfigOs
    {
        public string CampoNome { get; set; }
        public bool CampoObrigatorio { get; set; }
        public string Tipo { get; set; }

        public enum CAMPO_TIPO
        {
            [Description("Texto")]
            STRING = 1,
            [Description("Número inteiro")]
            INT = 2,
            [Description("Número decimal")]
            DECIMAL = 3,
            [Description("Data")]
            DATE = 4,
            [Description("Data e hora")]
            DATE_TIME = 5,
            /// <summary>
            /// Each alias shares the value of an earlier member, so DATA equals DATE (4) and
            /// INTEIRO equals INT (2). Converting either name gives the same integer in Tipo.
            /// </summary>
            [Description("Data")] DATA = DATE,
            [Description("Data e hora")] DATA_COM_HORA = DATE_TIME,
            [Description("Número decimal")] DESIMAL = DECIMAL,
            [Description("Número inteiro")] INTEIRO = INT
        }

        public CampoConfigOs()
        {
            CampoNome = string.Empty;
            CampoObrigatorio = false;
            // Stored as text, so the default is "1" (STRING), which falls through to the no-mask
            // branch in all three methods below.
            Tipo = CAMPO_TIPO.STRING.toInt().ToString();
        }

        /// <summary>
        /// Integers get n0 and decimals n2, .NET numeric formats with group separators and zero or
        /// two decimals. Dates get a digit pattern for day, month and year, and date-times add a
        /// time part.
        /// </summary>
        public string getMask()
        {
            if (Tipo.toInt().Equals(CAMPO_TIPO.INT.toInt()))
                return "n0";
            else if (Tipo.toInt().Equals(CAMPO_TIPO.DECIMAL.toInt()))
                return "n2";
            else if (Tipo.toInt().Equals(CAMPO_TIPO.DATE.toInt()))
                return "99/99/9999";
            else if (Tipo.toInt().Equals(CAMPO_TIPO.DATE_TIME.toInt()))
                return "99/99/9999 90:00:00";
            else
                return "";
        }

        public MaskType getMaskType()
        {
            if (Tipo.toInt().Equals(CAMPO_TIPO.INT.toInt()))
                return MaskType.Numeric;
            else if (Tipo.toInt().Equals(CAMPO_TIPO.DECIMAL.toInt()))
                return MaskType.Numeric;
            else if (Tipo.toInt().Equals(CAMPO_TIPO.DATE.toInt()))
                return MaskType.Simple;
            else if (Tipo.toInt().Equals(CAMPO_TIPO.DATE_TIME.toInt()))
                return MaskType.Simple;
            else
                return MaskType.None;
        }

        public char getPlaceHolder()
        {
            if (Tipo.toInt().Equals(CAMPO_TIPO.INT.toInt()))
                return ' ';
            else if (Tipo.toInt().Equals(CAMPO_TIPO.DECIMAL.toInt()))
                return ' ';
            else if (Tipo.toInt().Equals(CAMPO_TIPO.DATE.toInt()))
                return '_';
            else if (Tipo.toInt().Equals(CAMPO_TIPO.DATE_TIME.toInt()))
                return '_';
            else
                return ' ';
        }

    }
}
