/*
 * Describes a document booklet by text fields and owns a list of Registro1710 ranges. Two counts
 * are offered: QuantRegistros includes the ranges, while QuantRegistroUnico counts only this
 * record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro1700
    {
        public string REG_001 { get; set; }
        public string COD_DISP_002 { get; set; }
        public string COD_MOD_003 { get; set; }
        public string SER_004 { get; set; }
        public string SUB_005 { get; set; }
        public string NUM_DOC_INI_006 { get; set; }
        public string NUM_DOC_FIN_007 { get; set; }
        public string NUM_AUT_008 { get; set; }

        public List<Registro1710> BookletRanges { get; set; }

        /// <summary>
        /// The list starts empty so the Sum in QuantRegistros works before any range is added.
        /// </summary>
        public Registro1700()
        {
            BookletRanges = new List<Registro1710>();
        }

        /// <summary>
        /// If REG_001 is empty the ranges are ignored, even filled ones. Otherwise one record with
        /// three filled ranges gives 1 + 3 = 4.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                if (REG_001.isEmpty())
                    return 0;

                return 1 + BookletRanges.Sum(i => i.QuantRegistros);
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                if (REG_001.isEmpty())
                    return 0;

                return 1;
            }
        }
    }
}
