/*
 * Holds a DateTime DT_ALT and two strings, and counts one line when REG_001 is filled.
 */
using System;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0175
    {
        public string REG_001 { get; set; }

        public DateTime DT_ALT_002 { get; set; }

        public string NR_CAMPO_003 { get; set; }

        public string CONT_ANT_004 { get; set; }

        public int QuantRegistros =>  StringExtension.isEmpty(this.REG_001)? 0 : 1;

    }
}
