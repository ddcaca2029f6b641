using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using DevExpress.Mvvm;

namespace Entity.Sped.EFD_Contribuicoes
{
    public class Bloco1
    {
        public Registro1001 OpeningRecord { get; set; }
        public List<Registro1010> JudicialDecisions { get; set; }
        public List<Registro1050> JudicialAdjustments { get; set; }
        public Registro1990 ClosingRecord { get; set; }

        public Bloco1()
        {
            OpeningRecord = new Registro1001();
            JudicialDecisions = new List<Registro1010>();
            JudicialAdjustments = new List<Registro1050>();
            ClosingRecord = new Registro1990();
        }
        /// <summary>
        /// Adds the opening, every judicial decision with its documents, every adjustment and the
        /// closing record. Lists must not be set to null, or Sum throws.
        /// </summary>
        public int QuantRegistros =>
            OpeningRecord.QuantRegistros + JudicialDecisions.Sum(i => i.QuantRegistros) + JudicialAdjustments.Sum(i => i.QuantRegistros)
            + ClosingRecord.QuantRegistros;
    }

    public class Registro1001
    {
        public string RecordType { get; set; }
        public int MovementIndicator { get; set; }

        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }

    public class Registro1010
    {
        public string RecordType { get; set; }
        public string NUM_PROC_002 { get; set; }
        public string ID_SEC_JUD_003 { get; set; }
        public string ID_VARA_004 { get; set; }
        public string IND_NAT_ACAO_005 { get; set; }
        public string DESC_DEC_JUD_006 { get; set; }
        public string DT_SENT_JUD_007 { get; set; }

        public List<Registro1011> DecisionDocuments { get; set; }

        public Registro1010()
        {
            DecisionDocuments = new List<Registro1011>();
        }

        /// <summary>
        /// The ternary binds as empty ? 0 : (1 + children), so an untyped 1010 drops its 1011
        /// documents from the count. Example: typed with three typed documents gives 4.
        /// </summary>
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1 + DecisionDocuments.Sum(i => i.QuantRegistros);
        /// <summary>
        /// Counts only this record, leaving out its 1011 children.
        /// </summary>
        public int QuantRegistroUnico => RecordType.isEmpty() ? 0 : 1;
    }

    /// <summary>
    /// Every field is kept as text, including values and rates, so formatting of numbers happens
    /// before they are assigned.
    /// </summary>
    public class Registro1011
    {
        public string RecordType { get; set; }
        public string REG_REF_002 { get; set; }
        public string CHAVE_DOC_003 { get; set; }
        public string COD_PART_004 { get; set; }
        public string COD_ITEM_005 { get; set; }
        public string DT_OPER_006 { get; set; }
        public string VL_OPER_007 { get; set; }
        public string PisTaxSituation { get; set; }
        public string PisTaxBaseValue { get; set; }
        public string ALIQ_PIS_010 { get; set; }
        public string PisValue { get; set; }
        public string CST_COFINS_012 { get; set; }
        public string VL_BC_COFINS_013 { get; set; }
        public string ALIQ_COFINS_014 { get; set; }
        public string VL_COFINS_015 { get; set; }
        public string CST_PIS_SUSP_016 { get; set; }
        public string VL_BC_PIS_SUSP_017 { get; set; }
        public string ALIQ_PIS_SUSP_018 { get; set; }
        public string VL_PIS_SUSP_019 { get; set; }
        public string CST_COFINS_SUSP_020 { get; set; }
        public string VL_BC_COFINS_SUSP_021 { get; set; }
        public string ALIQ_COFINS_SUSP_022 { get; set; }
        public string VL_COFINS_SUSP_023 { get; set; }
        public string AccountCode { get; set; }
        public string COD_CCUS_025 { get; set; }
        public string DESC_DOC_OPER_026 { get; set; }

        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }

    /// <summary>
    /// Adjustment fields are strings, one per CST column, written as given.
    /// </summary>
    public class Registro1050
    {
        public string RecordType { get; set; }
        public string DT_REF_002 { get; set; }
        public string TaxBaseAdjustmentIndicator { get; set; }
        public string Cnpj { get; set; }
        public string TotalAdjustmentValue { get; set; }
        public string AdjustmentValueCst01 { get; set; }
        public string AdjustmentValueCst02 { get; set; }
        public string AdjustmentValueCst03 { get; set; }
        public string AdjustmentValueCst04 { get; set; }
        public string AdjustmentValueCst05 { get; set; }
        public string AdjustmentValueCst06 { get; set; }
        public string AdjustmentValueCst07 { get; set; }
        public string AdjustmentValueCst08 { get; set; }
        public string AdjustmentValueCst09 { get; set; }
        public string AdjustmentValueCst49 { get; set; }
        public string AdjustmentValueCst99 { get; set; }
        public string IND_APROP_017 { get; set; }
        public string NUM_REC_018 { get; set; }
        public string INFO_COMPL_019 { get; set; }

        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }

    public class Registro1990
    {
        public string RecordType { get; set; }
        /// <summary>
        /// Set externally; not derived from Bloco1.QuantRegistros.
        /// </summary>
        public int BlockOneLineCount { get; set; }
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }
}
