using System.Collections.Generic;
using System.Linq;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Block 1. Its total is the sum of its parts. Header, indicators and trailer each add 0 or 1,
    /// by their REG_001.
    /// </summary>
    public class Bloco1
    {
        public Registro1001 Header { get; set; }
        public Registro1010 ObligationIndicators { get; set; }
        public List<Registro1600> CardTotals { get; set; }
        public List<Registro1700> DocumentBooklets { get; set; }
        public Registro1990 Trailer { get; set; }

        public Bloco1()
        {
            Header = new Registro1001();
            ObligationIndicators = new Registro1010();
            CardTotals = new List<Registro1600>();
            DocumentBooklets = new List<Registro1700>();
            Trailer = new Registro1990();
        }

        public int QuantRegistros
        {
            get
            {
                // The trailer is included, so a total copied into QTD_LIN_1_002 counts the trailer
                // line too.
                return Header.QuantRegistros +
                       ObligationIndicators.QuantRegistros +
                       CardTotals.Sum(i => i.QuantRegistros) +
                       DocumentBooklets.Sum(i => i.QuantRegistros) +
                       Trailer.QuantRegistros;
            }
        }
    }
}
