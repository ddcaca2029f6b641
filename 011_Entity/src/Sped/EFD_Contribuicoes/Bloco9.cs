using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using DevExpress.Mvvm;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class Bloco9
    {
        /// <summary>
        /// These field initializers run and the constructor then assigns fresh instances again, so
        /// the first objects are discarded.
        /// </summary>
        public Registro9001 OpeningRecord = new Registro9001();
        /// <summary>
        /// Public fields, not properties, unlike the other blocks; they can be replaced with null,
        /// which would make QuantRegistros throw.
        /// </summary>
        public List<Registro9900> RecordCounts = new List<Registro9900>();
        public Registro9990 BlockNineClosingRecord = new Registro9990();
        public Registro9999 FileClosingRecord = new Registro9999();

        public Bloco9()
        {
            OpeningRecord = new Registro9001();
            RecordCounts = new List<Registro9900>();
            BlockNineClosingRecord = new Registro9990();
            FileClosingRecord = new Registro9999();
        }

        /// <summary>
        /// Includes the file closing 9999 record, so this count covers lines of block 9 plus that
        /// record.
        /// </summary>
        public int QuantRegistros=>
            OpeningRecord.QuantRegistros + RecordCounts.Sum(i=>i.QuantRegistros)+ BlockNineClosingRecord.QuantRegistros + FileClosingRecord.QuantRegistros;
    }

    public class Registro9001
    {
            public string RecordType { get; set; }
            public int MovementIndicator { get; set; }
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }

    public class Registro9900
    {
        public string RecordType { get; set; }
        public string REG_BLC_002 { get; set; }
        public int QTD_REG_BLC_003 { get; set; }

        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }


    public class Registro9990
    {
        public string RecordType { get; set; }
        public int BlockNineLineCount { get; set; }
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }

    public class Registro9999
    {
        public string RecordType { get; set; }
        /// <summary>
        /// Stored value only; nothing here sums the blocks into it.
        /// </summary>
        public int FileLineCount { get; set; }
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }
}
