using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Block D. Header and trailer are always built, and the lists start empty. The total is the
    /// sum of what each part reports. Child lines come in only through each record's own count.
    /// </summary>
    public class BlocoD
    {
        public RegistroD001 Header { get; set; }
        public List<RegistroD100> Documents { get; set; }
        public List<RegistroD300> DailyServices { get; set; }
        public List<RegistroD350> FiscalCashRecords { get; set; }
        public List<RegistroD400> StateRevenues { get; set; }
        public List<RegistroD500> CommunicationServices { get; set; }
        public List<RegistroD600> UtilityServices { get; set; }
        public List<RegistroD695> ConsolidatedInvoices { get; set; }
        public RegistroD990 Trailer { get; set; }

        public BlocoD()
        {
            Header = new RegistroD001();
            Documents = new List<RegistroD100>();
            DailyServices = new List<RegistroD300>();
            FiscalCashRecords = new List<RegistroD350>();
            StateRevenues = new List<RegistroD400>();
            CommunicationServices = new List<RegistroD500>();
            UtilityServices = new List<RegistroD600>();
            ConsolidatedInvoices = new List<RegistroD695>();
            Trailer = new RegistroD990();
        }

        public int QuantRegistros
        {
            get
            {
                // The trailer's line is in the total, so the value for the trailer's count field
                // must be taken after it is filled.
                return Header.QuantRegistros
                        + Documents.Sum(i => i.QuantRegistros)
                        + DailyServices.Sum(i => i.QuantRegistros)
                        + FiscalCashRecords.Sum(i => i.QuantRegistros)
                        + StateRevenues.Sum(i => i.QuantRegistros)
                        + CommunicationServices.Sum(i => i.QuantRegistros)
                        + UtilityServices.Sum(i => i.QuantRegistros)
                        + ConsolidatedInvoices.Sum(i => i.QuantRegistros)
                        + Trailer.QuantRegistros;
            }
        }

        public enum IND_EMIT
        {
            [Description("Própria")]
            PROPRIA,
            [Description("Terceiros")]
            TERCEIROS
        }

        public enum IND_OPER
        {
            [Description("Aquisição")]
            AQUISICAO,
            [Description("Prestação")]
            PRESTACAO
        }

        /// <summary>
        /// Explicit values 0 to 3 pin each type to its number, so reordering the members does not
        /// change them.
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
