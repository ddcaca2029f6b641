using Util.Extensions;
using DevExpress.Mvvm;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Block F holds only its opening and closing records, so its line count is at most 2.
    /// </summary>
    public class BlocoF
    {
        public RegistroF001 OpeningRecord { get; set; }
        public RegistroF990 ClosingRecord { get; set; }

        public BlocoF()
        {
            OpeningRecord = new RegistroF001();
            ClosingRecord = new RegistroF990();
        }

        public int QuantRegistros => OpeningRecord.QuantRegistros + ClosingRecord.QuantRegistros;
    }

    public class RegistroF001
    {
        public string RecordType { get; set; }
        public int MovementIndicator { get; set; }
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }

    public class RegistroF990
    {
        public string RecordType { get; set; }
        /// <summary>
        /// Stored value, not kept in step with BlocoF.QuantRegistros.
        /// </summary>
        public int BlockFLineCount { get; set; }
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }
}
