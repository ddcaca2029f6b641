/*
 * Models records of the EFD_ICMS_IPI layout as classes that each hold one record's fields. Some of
 * these records are parents that own child lists, and BlocoH and SpedEFD are containers that add
 * up record counts. The E-records return a fixed code from a read-only REG_001, while the
 * H-records keep REG_001 settable, like the Bloco0 records. A parent computes QuantRegistros by
 * adding itself to its children. For each child it uses either QuantRegistroUnico, which counts
 * that child alone, or QuantRegistros, which counts the child's whole subtree. SpedEFD sits on top
 * and adds the QuantRegistros of its ten block objects.
 */
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REG_001 is a getter returning a literal, so no caller can clear it and the count does not
    /// depend on any field a caller sets.
    /// </summary>
    public class RegistroE310
    {
        public string REG_001 { get { return "E310"; } }
        public int IND_MOV_FCP_DIFAL_002 { get; set; }
        public decimal VL_SLD_CRED_ANT_DIFAL_003 { get; set; }
        public decimal VL_TOT_DEBITOS_DIFAL_004 { get; set; }
        public decimal VL_OUT_DEB_DIFAL_005 { get; set; }
        public decimal VL_TOT_CREDITOS_DIFAL_006 { get; set; }
        public decimal VL_OUT_CRED_DIFAL_007 { get; set; }
        public decimal VL_SLD_DEV_ANT_DIFAL_008 { get; set; }
        public decimal VL_DEDUCOES_DIFAL_009 { get; set; }
        public decimal VL_RECOL_DIFAL_010 { get; set; }
        public decimal VL_SLD_CRED_TRANSPORTAR_DIFAL_011 { get; set; }
        public decimal DEB_ESP_DIFAL_012 { get; set; }
        public decimal VL_SLD_CRED_ANT_FCP_013 { get; set; }
        public decimal VL_TOT_DEB_FCP_014 { get; set; }
        public decimal VL_OUT_DEB_FCP_015 { get; set; }
        public decimal VL_TOT_CRED_FCP_016 { get; set; }
        public decimal VL_OUT_CRED_FCP_017 { get; set; }
        public decimal VL_SLD_DEV_ANT_FCP_018 { get; set; }
        public decimal VL_DEDUCOES_FCP_019 { get; set; }
        public decimal VL_RECOL_FCP_020 { get; set; }
        public decimal VL_SLD_CRED_TRANSPORTAR_FCP_021 { get; set; }
        public decimal DEB_ESP_FCP_022 { get; set; }

        /// <summary>
        /// These lists have public setters; assigning null to one makes QuantRegistros throw
        /// ArgumentNullException from Sum.
        /// </summary>
        public List<RegistroE311> e311 { get; set; }
        public List<RegistroE316> e316 { get; set; }

        public int QuantRegistros
        {
            get
            {
                // E311 entries count with their full subtree, E316 entries one each. Example: two
                // E311, one holding three E312 and one E313, plus one E316 give 1 + (1 + 3 + 1) +
                // 1 + 1 = 8.
                return REG_001.isEmpty() ? 0 : 1 + e311.Sum(i => i.QuantRegistros) + e316.Sum(i => i.QuantRegistroUnico);
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                // Counts this record without e311 or e316 entries, so it stays at most 1 while
                // QuantRegistros grows with the lists.
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        /// <summary>
        /// Creates both lists so QuantRegistros can call Sum on them right away.
        /// </summary>
        public RegistroE310()
        {
            e311 = new List<RegistroE311>();
            e316 = new List<RegistroE316>();
        }
    }

    /// <summary>
    /// Holds one adjustment with its own lists of E312 and E313 records.
    /// </summary>
    public class RegistroE311
    {
        public string REG_001 { get { return "E311"; } }
        public string COD_AJ_APUR_002 { get; set; }
        public string DESCR_COMPL_AJ_003 { get; set; }
        public decimal VL_AJ_APUR_004 { get; set; }

        public List<RegistroE312> e312 { get; set; }
        public List<RegistroE313> e313 { get; set; }

        public int QuantRegistros
        {
            get
            {
                // E312 and E313 have no children and expose only QuantRegistroUnico, so each entry
                // adds at most one.
                return REG_001.isEmpty() ? 0 : 1 + e312.Sum(i => i.QuantRegistroUnico) + e313.Sum(i => i.QuantRegistroUnico);
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        /// <summary>
        /// Creates both lists so the parent's count can reach them without null checks.
        /// </summary>
        public RegistroE311()
        {
            e312 = new List<RegistroE312>();
            e313 = new List<RegistroE313>();
        }
    }

    /// <summary>
    /// Leaf under RegistroE311; IND_PROC_004 is an int here, while RegistroE316 keeps IND_PROC_007
    /// as a string, so values moved between them need conversion.
    /// </summary>
    public class RegistroE312
    {
        public string REG_001 { get { return "E312"; } }
        public string NUM_DA_002 { get; set; }
        public string NUM_PROC_003 { get; set; }

        public int IND_PROC_004 { get; set; }

        public string PROC_005 { get; set; }
        public string TXT_COMPL_006 { get; set; }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }
    }

    /// <summary>
    /// Leaf under RegistroE311; SUB_005 and NUM_DOC_006 are ints, so leading zeros in those numbers
    /// are not kept.
    /// </summary>
    public class RegistroE313
    {
        public string REG_001 { get { return "E313"; } }
        public string COD_PART_002 { get; set; }
        public string COD_MOD_003 { get; set; }
        public string SER_004 { get; set; }
        public int SUB_005 { get; set; }
        public int NUM_DOC_006 { get; set; }
        public string CHV_DOCe_007 { get; set; }
        public System.DateTime DT_DOC_008 { get; set; }
        public string COD_ITEM_009 { get; set; }
        public decimal VL_AJ_ITEM_010 { get; set; }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }
    }

    /// <summary>
    /// Leaf under RegistroE310; it has no children, which is why E310 counts its entries with
    /// QuantRegistroUnico.
    /// </summary>
    public class RegistroE316
    {
        public string REG_001 { get { return "E316"; } }
        public string COD_OR_002 { get; set; }
        public decimal VL_OR_003 { get; set; }
        public System.DateTime DT_VCTO_004 { get; set; }
        public string COD_REC_005 { get; set; }
        public string NUM_PROC_006 { get; set; }
        public string IND_PROC_007 { get; set; }
        public string PROC_008 { get; set; }
        public string TXT_COMPL_009 { get; set; }
        public string MES_REF_010 { get; set; }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }
    }

    /// <summary>
    /// Parent of a list of E510 records and a single E520 record; E520 in turn owns E530 records,
    /// which own E531 records.
    /// </summary>
    public class RegistroE500
    {
        public string REG_001 { get { return "E500"; } }

        public string IND_APUR_002 { get; set; }

        public System.DateTime DT_INI_003 { get; set; }

        public System.DateTime DT_FIN_004 { get; set; }

        public List<RegistroE510> e510 { get; set; }

        public RegistroE520 e520 { get; set; }

        public int QuantRegistros
        {
            get
            {
                // E510 entries count one each, while e520 brings its E530 and E531 descendants.
                // Example: four E510 and an E520 with two E530, one of them holding three E531,
                // give 1 + 4 + (1 + (1 + 3) + 1) = 11.
                return REG_001.isEmpty() ? 0 : 1 + e510.Sum(i => i.QuantRegistroUnico) + e520.QuantRegistros;
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        /// <summary>
        /// Creates e510 and e520 so QuantRegistros can read both without null checks.
        /// </summary>
        public RegistroE500()
        {
            e510 = new List<RegistroE510>();
            e520 = new RegistroE520();
        }

        /// <summary>
        /// MENSAL is 0 and DECENDIAL 1; Mensal is an alias of 0. IND_APUR_002 is a string, so this
        /// enum is not stored in it directly.
        /// </summary>
        public enum PERIODO_IPI
        {
            MENSAL,
            DECENDIAL,
            Mensal = MENSAL,
        }
    }

    public class RegistroE510
    {
        public string REG_001 { get { return "E510"; } }

        public int CFOP_002 { get; set; }

        public string CST_IPI_003 { get; set; }

        public decimal VL_CONT_IPI_004 { get; set; }

        public decimal VL_BC_IPI_005 { get; set; }

        public decimal VL_IPI_006 { get; set; }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }
    }

    /// <summary>
    /// Holds single IPI totals and a list of E530 adjustments; it is counted with its subtree by
    /// RegistroE500.
    /// </summary>
    public class RegistroE520
    {
        public string REG_001 { get { return "E520"; } }

        public decimal VL_SD_ANT_IPI_002 { get; set; }

        public decimal VL_DEB_IPI_003 { get; set; }

        public decimal VL_CRED_IPI_004 { get; set; }

        public decimal VL_OD_IPI_005 { get; set; }

        public decimal VL_OC_IPI_006 { get; set; }

        public decimal VL_SC_IPI_007 { get; set; }

        public decimal VL_SD_IPI_008 { get; set; }

        public List<RegistroE530> e530 { get; set; }

        public int QuantRegistros
        {
            get
            {
                // Each E530 counts with its own E531 entries, so this total covers two levels
                // below this record.
                return REG_001.isEmpty() ? 0 : 1 + e530.Sum(i => i.QuantRegistros);
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        /// <summary>
        /// Creates e530 so the count works on a fresh record.
        /// </summary>
        public RegistroE520()
        {
            e530 = new List<RegistroE530>();
        }
    }

    /// <summary>
    /// Adjustment record whose list of E531 records adds to its count.
    /// </summary>
    public class RegistroE530
    {
        public string REG_001 { get { return "E530"; } }

        public int IND_AJ_002 { get; set; }

        public decimal VL_AJ_003 { get; set; }

        public string COD_AJ_004 { get; set; }

        public string IND_DOC_005 { get; set; }

        public string NUM_DOC_006 { get; set; }

        public string DESCR_AJ_007 { get; set; }

        public List<RegistroE531> e531 { get; set; }

        public int QuantRegistros
        {
            get
            {
                // E531 has no children, so each entry adds at most one.
                return REG_001.isEmpty() ? 0 : 1 + e531.Sum(i => i.QuantRegistroUnico);
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        public RegistroE530()
        {
            e531 = new List<RegistroE531>();
        }
    }

    /// <summary>
    /// Leaf under RegistroE530; SUB_005 and NUM_DOC_006 are ints, so leading zeros are not kept.
    /// </summary>
    public class RegistroE531
    {
        public string REG_001 { get { return "E531"; } }

        public string COD_PART_002 { get; set; }

        public string COD_MOD_003 { get; set; }

        public string SER_004 { get; set; }

        public int SUB_005 { get; set; }

        public int NUM_DOC_006 { get; set; }

        public System.DateTime DT_DOC_007 { get; set; }

        public string COD_ITEM_008 { get; set; }

        public decimal VL_AJ_ITEM_009 { get; set; }

        public string CHV_NFE_010 { get; set; }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }
    }

    /// <summary>
    /// QTD_LIN_E_002 is a plain settable value; nothing in this class derives it from the other
    /// records.
    /// </summary>
    public class RegistroE990
    {
        public string REG_001 { get { return "E990"; } }

        public int QTD_LIN_E_002 { get; set; }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }
    }

    /// <summary>
    /// Block container that adds its opening record, its H005 list and its closing record into one
    /// count.
    /// </summary>
    public class BlocoH
    {
        #region [Registros]

        public RegistroH001 H001 { get; set; }
        public List<RegistroH005> H005 { get; set; }
        public RegistroH990 H990 { get; set; }

        #endregion

        /// <summary>
        /// Creates every member so QuantRegistros can read them at once.
        /// </summary>
        public BlocoH()
        {
            H001 = new RegistroH001();
            H005 = new List<RegistroH005>();
            H990 = new RegistroH990();
        }

        public int QuantRegistros
        {
            get
            {
                // No parent gates these terms; each one adds its own count. Example: H001 and H990
                // filled plus one H005 holding two H010, each with one H020 and an empty H030,
                // give 1 + (1 + 2 + 2) + 1 = 7.
                return H001.QuantRegistros + H005.Sum(i => i.QuantRegistros) + H990.QuantRegistros;
            }
        }
    }

    public class RegistroH001
    {
        #region [Campos]

        public string REG_001 { get; set; }

        public int IND_MOV_002 { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class RegistroH005
    {
        #region [Campos]

        public string REG_001 { get; set; }
        
        public System.DateTime DT_INV_002 { get; set; }
        
        public decimal VL_INV_003 { get; set; }
        
        public int MOT_INV_004 { get; set; }

        #endregion

        public List<RegistroH010> H010 { get; set; }

        public RegistroH005()
        {
            H010 = new List<RegistroH010>();
        }

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                // The parentheses close the conditional before the +, so H010 entries are counted
                // even when this record's REG_001 is empty, unlike Registro0110 and Registro0140,
                // where children drop out with the parent.
                return (REG_001.isEmpty() ? 0 : 1) + H010.Sum(i => i.QuantRegistros);
            }
        }

        /// <summary>
        /// Counts this record alone, without its H010 entries.
        /// </summary>
        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion

        #region [Enum]

        /// <summary>
        /// FINAL starts at 1, so the members run 1 to 6 in order; the aliases after them reuse
        /// those values, e.g. PROPRIEDADE and FIMATIVIDADE are both 3, so ToString on 3 may return
        /// any of its three names.
        /// </summary>
        public enum MOTIVO
        {
            /// <summary>
            /// 01- No Final do Período
            /// </summary>
            FINAL = 1,
            /// <summary>
            /// 02- Na Mudança de Forma de Tributação da Mercadoria 
            /// </summary>
            MUDANCA_TRIBUTACAO,
            /// <summary>
            ///  03- Na Solicitação da Baixa Cadastral, Paralisação Temporária e Outras Situações
            /// </summary>
            BAIXA_CADASTRAL,
            /// <summary>
            ///  04- Na Alteração de Regime de Pagamento – Condição do Contribuinte 
            /// </summary>
            ALTERACAO_REGIME,
            /// <summary>
            ///  05- Por Determinação dos Estados 
            /// </summary>
            POR_FISCOS,
            /// <summary>
            /// 06- Por Ocasião do Controle de Substituição Tributária
            /// </summary>
            CONTROLE_SUBSTITUICAO_TRIBUTARIA,
            SAIDA = MUDANCA_TRIBUTACAO,
            PROPRIEDADE = BAIXA_CADASTRAL,
            FIMATIVIDADE = BAIXA_CADASTRAL,
            REGIME = ALTERACAO_REGIME,
            POSSE = POR_FISCOS,
        }

        #endregion
    }

    public class RegistroH010
    {
        #region [Campos]

        public string REG_001 { get; set; }
        
        public string COD_ITEM_002 { get; set; }
        
        public string UNID_003 { get; set; }
        
        public decimal QTD_004 { get; set; }
        
        public decimal VL_UNIT_005 { get; set; }
        
        public decimal VL_ITEM_006 { get; set; }
        
        public string IND_PROP_007 { get; set; }
        
        public string COD_PROP_008 { get; set; }
        
        public string TXT_COMP_009 { get; set; }
        
        public string COD_CTA_010 { get; set; }
        
        public decimal VL_ITEM_IR_011 { get; set; }

        #endregion

        /// <summary>
        /// Members are 0, 1 and 2, while IND_PROP_007 is a string, so this enum is not stored in it
        /// directly.
        /// </summary>
        public enum PROPRIEDADE
        {
            INFORMANTE,
            INFORMANTE_COM_TERCEIRO,
            TERCEIRO_COM_INFORMANTE
        }

        public List<RegistroH020> H020 { get; set; }

        public RegistroH030 H030 { get; set; }

        /// <summary>
        /// Creates H020 and H030 so the count can read them; H030 always exists and adds 1 only
        /// when its REG_001 is filled.
        /// </summary>
        public RegistroH010()
        {
            H020 = new List<RegistroH020>();
            H030 = new RegistroH030();
        }

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                // As in RegistroH005, the parentheses make the H020 and H030 counts add even when
                // this record's REG_001 is empty.
                return (REG_001.isEmpty() ? 0 : 1) + H020.Sum(i => i.QuantRegistros) + H030.QuantRegistros;
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class RegistroH020
    {
        #region [Campos]

        public string REG_001 { get; set; }
        
        public string CST_ICMS_002 { get; set; }
        
        public decimal BC_ICMS_003 { get; set; }
        
        public decimal VL_ICMS_004 { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class RegistroH030
    {
        #region [Campos]

        public string REG_001 { get; set; }

        public decimal VL_ICMS_OP_002 { get; set; }
        
        public decimal VL_BC_ICMS_ST_003 { get; set; }
        
        public decimal VL_ICMS_ST_004 { get; set; }
        
        public decimal VL_FCP_005 { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    /// <summary>
    /// Closing record of BlocoH; QTD_LIN_H_002 is only stored here and is not derived from the
    /// block's count.
    /// </summary>
    public class RegistroH990
    {
        #region [Campos]

        public string REG_001 { get; set; }

        public int QTD_LIN_H_002 { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    /// <summary>
    /// No constructor assigns the blocks, so all ten must be set before QuantRegistros is read;
    /// reading it with any block null throws NullReferenceException.
    /// </summary>
    public class SpedEFD
    {
        public Bloco0 Bloco0 { get; set; }
        public BlocoB BlocoB { get; set; }
        public BlocoC BlocoC { get; set; }
        public BlocoD BlocoD { get; set; }
        public BlocoE BlocoE { get; set; }
        public BlocoG BlocoG { get; set; }
        public BlocoH BlocoH { get; set; }
        public BlocoK BlocoK { get; set; }
        public Bloco1 Bloco1 { get; set; }
        public Bloco9 Bloco9 { get; set; }

        public int QuantRegistros
        {
            get
            {
                // Adds each block's own total, so the result is the sum of every block's subtree
                // counts as each block defines them.
                return Bloco0.QuantRegistros + BlocoB.QuantRegistros + BlocoC.QuantRegistros + BlocoD.QuantRegistros + BlocoE.QuantRegistros + BlocoG.QuantRegistros + BlocoH.QuantRegistros + BlocoK.QuantRegistros + Bloco1.QuantRegistros + Bloco9.QuantRegistros;
            }
        }
    }
}
