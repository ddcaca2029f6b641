/*
 * Models a closing block made of an opening record, a list of per-record count records and two
 * total records, and counts how many of those lines are filled. Each part counts 1 only when its
 * REG_001 is not empty, and the block total sums them.
 */
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using DevExpress.Mvvm;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class Bloco9
    {
        /// <summary>
        /// These are public fields, not properties, and they are initialised both here and in the
        /// constructor, so all four are non-null from the start.
        /// </summary>
        public Registro9001 R9001 = new Registro9001();
        public List<Registro9900> R9900 = new List<Registro9900>();
        public Registro9990 R9990 = new Registro9990();
        public Registro9999 R9999 = new Registro9999();

        public Bloco9()
        {
            R9001 = new Registro9001();
            R9900 = new List<Registro9900>();
            R9990 = new Registro9990();
            R9999 = new Registro9999();
        }

        /// <summary>
        /// Example: R9001, R9990 and R9999 set and four filled R9900 entries gives 1 + 4 + 1 + 1 =
        /// 7.
        /// </summary>
        public int QuantRegistros=>
            R9001.QuantRegistros + R9900.Sum(i=>i.QuantRegistros)+ R9990.QuantRegistros + R9999.QuantRegistros;
    }

    public class Registro9001
    {
            public string REG_001 { get; set; }
            public int IND_MOV_002 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro9900
    {
        public string REG_001 { get; set; }
        public string REG_BLC_002 { get; set; }
        /// <summary>
        /// Held as given; this class does not compute the count from other records.
        /// </summary>
        public int QTD_REG_BLC_003 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }


    public class Registro9990
    {
        public string REG_001 { get; set; }
        public int QTD_LIN_9_002 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro9999
    {
        public string REG_001 { get; set; }
        public int QTD_LIN_002 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }
}
