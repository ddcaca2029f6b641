/*
 * Holds the block 0 records of an EFD ICMS/IPI file and reports how many lines they contribute.
 * The constructor fills each single-record property with a new record and each repeated-record
 * property with an empty list, and QuantRegistros then adds up those records' own counts. Callers
 * fill the records and lists afterwards. They may replace any property with another instance, as
 * long as it is not null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Block 0 of the EFD ICMS/IPI file, holding the opening, identification and reference records.
    /// </summary>
    public class Bloco0
    {
        #region 0 - ABERTURA, IDENTIFICACAO E REFERENCIAS
        public Registro0000 b0000 { get; set; }
        public Registro0001 b0001 { get; set; }
        public Registro0002 b0002 { get; set; }
        public Registro0005 b0005 { get; set; }
        /// <summary>
        /// 0015 is a list, so the block may carry any number of these records, including none.
        /// </summary>
        public List<Registro0015> b0015 { get; set; }
        #endregion 0 - ABERTURA, IDENTIFICACAO E REFERENCIAS

        #region 1 - ABERTURA DO ARQUIVO DIGITAL E IDENTIFICACAO DO CONTADOR
        public Registro0100 b0100 { get; set; }
        public List<Registro0150> b0150 { get; set; }
        public List<Registro0190> b0190 { get; set; }
        public List<Registro0200> b0200 { get; set; }
        public List<Registro0300> b0300 { get; set; }
        public List<Registro0400> b0400 { get; set; }
        public List<Registro0450> b0450 { get; set; }
        public List<Registro0460> b0460 { get; set; }
        public List<Registro0500> b0500 { get; set; }
        public List<Registro0600> b0600 { get; set; }
        #endregion 1 - ABERTURA DO ARQUIVO DIGITAL E IDENTIFICACAO DO CONTADOR

        /// <summary>
        /// The closing record sits outside both regions but is still added last in QuantRegistros,
        /// so the block total includes it.
        /// </summary>
        public Registro0990 b0990 { get; set; }

        /// <summary>
        /// Adds each record's own count plus every list entry's count; an empty list adds 0. Any
        /// record or list set to null makes this throw.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                // Suppose 0002 counts 0, each of the other five single records counts 1, b0150
                // holds three entries that count 1 each, and every other list is empty. The sum is
                // then 5 + 3 = 8.
                return b0000.QuantRegistros +
                       b0001.QuantRegistros +
                       b0002.QuantRegistros +
                       b0005.QuantRegistros +
                       b0015.Sum(i => i.QuantRegistros) +
                       b0100.QuantRegistros +
                       b0150.Sum(i => i.QuantRegistros) +
                       b0190.Sum(i => i.QuantRegistros) +
                       b0200.Sum(i => i.QuantRegistros) +
                       b0300.Sum(i => i.QuantRegistros) +
                       b0400.Sum(i => i.QuantRegistros) +
                       b0450.Sum(i => i.QuantRegistros) +
                       b0460.Sum(i => i.QuantRegistros) +
                       b0500.Sum(i => i.QuantRegistros) +
                       b0600.Sum(i => i.QuantRegistros) +
                       b0990.QuantRegistros;
            }
        }

        /// <summary>
        /// Every member is created up front so that QuantRegistros never meets a null.
        /// </summary>
        public Bloco0()
        {
            b0000 = new Registro0000();
            b0001 = new Registro0001();
            b0002 = new Registro0002();
            b0005 = new Registro0005();
            b0015 = new List<Registro0015>();
            b0100 = new Registro0100();
            b0150 = new List<Registro0150>();
            b0190 = new List<Registro0190>();
            b0200 = new List<Registro0200>();
            b0300 = new List<Registro0300>();
            b0400 = new List<Registro0400>();
            b0450 = new List<Registro0450>();
            b0460 = new List<Registro0460>();
            b0500 = new List<Registro0500>();
            b0600 = new List<Registro0600>();
            b0990 = new Registro0990();
        }
    }
}
