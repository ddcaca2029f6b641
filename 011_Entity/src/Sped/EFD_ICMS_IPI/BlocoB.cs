using System.Collections.Generic;
using System.Linq;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Block B. Every list and record is created in the constructor, so the count never meets a
    /// null. Lists that stay empty add 0.
    /// </summary>
    public class BlocoB
    {
        public RegistroB001 Header { get; set; }
        public List<RegistroB020> ServiceNotes { get; set; }
        public List<RegistroB030> ServiceDocumentSeries { get; set; }
        public List<RegistroB350> CostCenterEntries { get; set; }
        public List<RegistroB420> ServiceRevenues { get; set; }
        public List<RegistroB440> RetainedIssTotals { get; set; }
        public List<RegistroB460> Deductions { get; set; }
        public RegistroB470 IssSummary { get; set; }
        public RegistroB500 ProfessionalSummary { get; set; }
        public RegistroB990 BlockTrailer { get; set; }

        public BlocoB()
        {
            Header = new RegistroB001();
            ServiceNotes = new List<RegistroB020>();
            ServiceDocumentSeries = new List<RegistroB030>();
            CostCenterEntries = new List<RegistroB350>();
            ServiceRevenues = new List<RegistroB420>();
            RetainedIssTotals = new List<RegistroB440>();
            Deductions = new List<RegistroB460>();
            IssSummary = new RegistroB470();
            ProfessionalSummary = new RegistroB500();
            BlockTrailer = new RegistroB990();
        }

        public int QuantRegistros
        {
            get
            {
                // Child lines come in through each parent's own count: B025 through B020, B035
                // through B030, B510 through B500. None is added here on its own, so nothing is
                // counted twice. The trailer's own line is part of the total.
                return Header.QuantRegistros
                    + ServiceNotes.Sum(i => i.QuantRegistros)
                    + ServiceDocumentSeries.Sum(i => i.QuantRegistros)
                    + CostCenterEntries.Sum(i => i.QuantRegistros)
                    + ServiceRevenues.Sum(i => i.QuantRegistros)
                    + RetainedIssTotals.Sum(i => i.QuantRegistros)
                    + Deductions.Sum(i => i.QuantRegistros)
                    + IssSummary.QuantRegistros
                    + ProfessionalSummary.QuantRegistros
                    + BlockTrailer.QuantRegistros;
            }
        }
    }
}
