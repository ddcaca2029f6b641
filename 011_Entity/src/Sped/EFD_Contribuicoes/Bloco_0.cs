using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Block 0 of the contributions return. Single records are created in the constructor and lists
    /// start empty. A record whose RecordCode stays empty adds no lines.
    /// </summary>
    public class Bloco0
    {
        #region [Registro]

        public Registro0000 OpeningRecord { get; set; }
        public Registro0001 MovementRecord { get; set; }

        public List<Registro0035> Scps { get; set; }
        public List<Registro0100> Accountants { get; set; }
        public Registro0110 TaxRegimeRecord { get; set; }
        public List<Registro0120> ReferenceMonths { get; set; }

        public List<Registro0140> Establishments { get; set; }

        public List<Registro0500> ChartOfAccounts { get; set; }
        public List<Registro0600> CostCenters { get; set; }

        public Registro0900 ReceiptTotals { get; set; }
        public Registro0990 ClosingRecord { get; set; }

        #endregion

        public Bloco0()
        {
            OpeningRecord = new Registro0000();
            MovementRecord = new Registro0001();

            Scps = new List<Registro0035>();
            Accountants = new List<Registro0100>();
            TaxRegimeRecord = new Registro0110();
            ReferenceMonths = new List<Registro0120>();

            Establishments = new List<Registro0140>();

            ChartOfAccounts = new List<Registro0500>();
            CostCenters = new List<Registro0600>();

            ReceiptTotals = new Registro0900();
            ClosingRecord = new Registro0990();
        }

        public int QuantRegistros
        {
            get
            {
                // Every member is added with no null checks, so the constructor's instances and
                // lists must not be replaced with null. With no codes set and all lists empty, the
                // block counts 0.
                return OpeningRecord.QuantRegistros + MovementRecord.QuantRegistros + Scps.Sum(i => i.QuantRegistros) + Accountants.Sum(i => i.QuantRegistros) + TaxRegimeRecord.QuantRegistros + ReferenceMonths.Sum(i => i.QuantRegistros) + Establishments.Sum(i => i.QuantRegistros) + ChartOfAccounts.Sum(i => i.QuantRegistros) + CostCenters.Sum(i => i.QuantRegistros) + ReceiptTotals.QuantRegistros + ClosingRecord.QuantRegistros;
            }
        }
    }

    public class Registro0000
    {
        #region [Campos]

        public string RecordCode { get; set; }
        public int VersionCode { get; set; }
        public int TIPO_ESCRIT_003 { get; set; }
        public int SpecialSituationIndicator { get; set; }
        public string NUM_REC_ANTERIOR_005 { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public string Name { get; set; }
        public string CompanyTaxId { get; set; }
        public string State { get; set; }
        public int MunicipalityCode { get; set; }
        public string SufRamaCode { get; set; }
        public int LegalEntityNatureIndicator { get; set; }
        public int IND_ATIV_014 { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion

        #region [Enum]

        /// <summary>
        /// These values are set explicitly so that casting VersionCode gives 4, 5 or 6 directly.
        /// </summary>
        public enum CODIGO_VERSAO
        {
            VERSAO_4 = 4,
            VERSAO_5 = 5,
            VERSAO_6 = 6
        }

        /// <summary>
        /// The members have no explicit values, so they run 0 to 4. That matches the numbers in the
        /// summaries. The Description attribute holds the display text.
        /// </summary>
        public enum INDICADOR_SITUACAO_ESPECIAL
        {
            /// <summary>
            /// 0 - Abertura
            /// </summary>
            [Description("Abertura")]
            ABERTURA,
            /// <summary>
            /// 1 - Cisão
            /// </summary>
            [Description("Cisão")]
            CISAO,
            /// <summary>
            /// 2 - Fusão
            /// </summary>
            [Description("Fusão")]
            FUSAO,
            /// <summary>
            /// 3 - Incorporação
            /// </summary>
            [Description("Incorporação")]
            INCORPORAÇÃO,
            /// <summary>
            /// 4 - Encerramento
            /// </summary>
            [Description("Encerramento")]
            ENCERRAMENTO
        }

        /// <summary>
        /// Original is 0 and Retificadora is 1, by default ordering. TIPO_ESCRIT_003 holds the int
        /// form.
        /// </summary>
        public enum TIPO_ESCRITURACAO
        {
            /// <summary>
            /// 0 - Original
            /// </summary>
            [Description("Original")]
            ESCRITURACAO_ORIGINAL,
            /// <summary>
            /// 1 - Retificadora
            /// </summary>
            [Description("Retificadora")]
            ESCRITURACAO_RETIFICADORA
        }

        #endregion
    }

    public class Registro0001
    {
        #region [Campos]

        public string RecordCode { get; set; }

        public int MovementIndicator { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class Registro0035
    {
        #region [Campos]

        public string RecordCode { get; set; }

        public int ScpCode { get; set; }

        public string DESC_SCP_003 { get; set; }

        public string INF_CONP_004 { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class Registro0100
    {
        #region [Campos]

        public string RecordCode { get; set; }

        public string Name { get; set; }

        public string PersonalTaxId { get; set; }

        public string AccountantRegistration { get; set; }

        public string CompanyTaxId { get; set; }

        public int PostalCode { get; set; }

        public string Address { get; set; }

        public string Number { get; set; }

        public string Complement { get; set; }

        public string Neighborhood { get; set; }

        public string Phone { get; set; }

        public string Fax { get; set; }

        public string Email { get; set; }

        public int MunicipalityCode { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class Registro0110
    {
        #region [Campos]

        public string RecordCode { get; set; }

        public int COD_INC_TRIB_002 { get; set; }

        public int? IND_APRO_CRED_003 { get; set; }

        public int COD_TIPO_CONT_004 { get; set; }

        public int? IND_REG_CUM_005 { get; set; }

        public Registro0111 RevenueDetails { get; set; }

        #endregion

        /// <summary>
        /// RevenueDetails is created empty so the count can read it. It adds no line until its
        /// RecordCode is set.
        /// </summary>
        public Registro0110()
        { 
            RevenueDetails = new Registro0111();
        }

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                // One line for 0110, plus 0111 if that has a code. When 0110's own code is empty,
                // the 0111 is not counted even if it has a code.
                return RecordCode.isEmpty() ? 0 : 1 + RevenueDetails.QuantRegistros;
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class Registro0111
    {
        #region [Campos]

        public string RecordCode { get; set; }

        public int REC_BRU_NCUM_TRIB_MI_002 { get; set; }

        public int REC_BRU_NCUM_NT_MI_003 { get; set; }

        public int REC_BRU_NCUM_EXP_004 { get; set; }

        public int REC_BRU_CUM_005 { get; set; }

        public int REC_BRU_TOTAL_006 { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class Registro0120
    {
        #region [Campos]
        
        public string RecordCode { get; set; }

        public string MES_REFER_002 { get; set; }

        public string INF_COMP_003 { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class Registro0140
    {
        #region [Campos]

        public string RecordCode { get; set; }

        public int EstablishmentCode { get; set; }

        public string Name { get; set; }

        public string CompanyTaxId { get; set; }

        public string State { get; set; }

        public string StateRegistration { get; set; }

        public int MunicipalityCode { get; set; }

        public string MunicipalRegistration { get; set; }

        public string SufRamaCode { get; set; }

        #endregion

        public Registro0145 TaxInclusionDetails { get; set; }
        public List<Registro0150> Participants { get; set; }
        public List<Registro0190> Units { get; set; }
        public List<Registro0200> Products { get; set; }
        public List<Registro0400> NaturesOfOperation { get; set; }
        public List<Registro0450> Notices { get; set; }

        /// <summary>
        /// The children start as an empty record and empty lists, so the Sum calls in
        /// QuantRegistros never see null.
        /// </summary>
        public Registro0140()
        {
            TaxInclusionDetails = new Registro0145();
            Participants = new List<Registro0150>();
            Units = new List<Registro0190>();
            Products = new List<Registro0200>();
            NaturesOfOperation = new List<Registro0400>();
            Notices = new List<Registro0450>();
        }

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                // Counts one line for 0140, plus 0145 if it has a code, plus every participant,
                // unit, product, nature of operation and notice under this establishment. An
                // establishment with an empty code hides all of them, even ones that have codes.
                // Example: a code with 2 participants and 3 products gives 1 + 0 + 2 + 3 = 6.
                return RecordCode.isEmpty() ? 0 : 1 + TaxInclusionDetails.QuantRegistros + Participants.Sum(i => i.QuantRegistros) + Units.Sum(i => i.QuantRegistros) + Products.Sum(i => i.QuantRegistros) + NaturesOfOperation.Sum(i => i.QuantRegistros) + Notices.Sum(i => i.QuantRegistros);
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class Registro0145
    {
        #region [Campos]

        public string RecordCode { get; set; }

        public int COD_INC_TRIB_002 { get; set; }

        /// <summary>
        /// The amount fields in 0145 and 0111 are int, so any fractional value must be rounded
        /// before it is assigned.
        /// </summary>
        public int VL_REC_TOT_003 { get; set; }

        public int VL_REC_ATIV_004 { get; set; }

        public int VL_REC_DEMAIS_ATIV_005 { get; set; }

        public string INFO_COMPL_006 { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class Registro0150
    {
        #region [Campos]

        public string RecordCode { get; set; }

        public string COD_PART_002 { get; set; }

        public string Name { get; set; }

        public string COD_PAIS_004 { get; set; }

        public string CompanyTaxId { get; set; }

        public string PersonalTaxId { get; set; }

        public string StateRegistration { get; set; }

        public int MunicipalityCode { get; set; }

        public string SufRamaCode { get; set; }

        public string Address { get; set; }

        public string Number { get; set; }

        public string Complement { get; set; }

        public string Neighborhood { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class Registro0190
    {
        #region [Campos]

        public string RecordCode { get; set; }

        public string Unit { get; set; }

        public string Description { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return RecordCode.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }
}
