/*
 * Holds REG_001 and an integer IND_MOV_002, counting itself as 0 or 1 by REG_001. A nested enum
 * names the two movement indicator values.
 */
using System;
using System.ComponentModel;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroB001
    {
        public string REG_001 { get; set; }
        public Int32 IND_MOV_002 { get; set; }

        public int QuantRegistros
        {
            get
            {
                if (REG_001.isEmpty())
                    return 0;

                return 1;
            }
        }

        /// <summary>
        /// COM_DADOS is 0 and SEM_DADOS is 1. Sem_Dados is assigned SEM_DADOS, so both names share
        /// the value 1 and compare equal.
        /// </summary>
        public enum IND_MOV
        {
            [Description("Com dados informados")]
            COM_DADOS,
            [Description("Sem dados informados")]
            SEM_DADOS,
            [Description("Sem dados informados")]
            Sem_Dados = SEM_DADOS,
        }
    }
}
