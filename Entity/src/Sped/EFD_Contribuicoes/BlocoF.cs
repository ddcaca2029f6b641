/*
 * Models a block that holds only an opening and a closing record, both created in the constructor.
 * The block counts 0, 1 or 2 lines, depending on which of the two records has a non-empty REG_001.
 */
using Util.Extensions;
using DevExpress.Mvvm;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class BlocoF
    {
        public RegistroF001 F001 { get; set; }
        public RegistroF990 F990 { get; set; }

        public BlocoF()
        {
            F001 = new RegistroF001();
            F990 = new RegistroF990();
        }

        public int QuantRegistros => F001.QuantRegistros + F990.QuantRegistros;
    }

    public class RegistroF001
    {
        public string REG_001 { get; set; }
        public int IND_MOV_002 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroF990
    {
        public string REG_001 { get; set; }
        public int QTD_LIN_1_002 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }
}
