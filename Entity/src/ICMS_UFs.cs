/*
 * Serializable record keyed by an origin string and a destination string, holding a decimal
 * Aliquota and a decimal FundoCombatePobreza; a new instance starts empty and zeroed, stamped with
 * the local time of construction.
 */
using System;

namespace Entity
{
    [Serializable]
    public class ICMS_UFs
    {
        public Guid Ide { get; set; }
        public string Origem { get; set; }
        public string Destino { get; set; }
        public decimal Aliquota { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public decimal FundoCombatePobreza { get; set; }
        public ICMS_UFs()
        {
            Ide = Guid.Empty;
            Origem = string.Empty;
            Destino = string.Empty;
            Aliquota = 0;
            Data_Alteracao = DateTime.Now;

            FundoCombatePobreza = 0;
        }
    }
}
