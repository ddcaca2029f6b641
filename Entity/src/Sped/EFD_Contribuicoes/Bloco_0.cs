/*
 * Models the opening block of the EFD_Contribuicoes layout as a tree of record classes. In each
 * record class, the properties hold one record's fields, and the numeric suffixes number those
 * fields in declaration order. Bloco0 owns the top-level records, either singly or in lists, and
 * Registro0110 and Registro0140 own their own child records. A caller fills this tree and then
 * reads Bloco0.QuantRegistros to get a total. Each record counts itself as zero or one according
 * to what the isEmpty extension reports for its REG_001, and a parent adds its children's counts
 * on top of its own. Constructors create every child object and list, so counting needs no null
 * checks unless a caller later assigns null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Root of the block: records that occur once are held as objects and repeatable records as
    /// lists, which is the split QuantRegistros follows when it adds them up.
    /// </summary>
    public class Bloco0
    {
        #region [Registro]

        public Registro0000 R0000 { get; set; }
        public Registro0001 R0001 { get; set; }

        public List<Registro0035> R0035 { get; set; }
        public List<Registro0100> R0100 { get; set; }
        public Registro0110 R0110 { get; set; }
        public List<Registro0120> R0120 { get; set; }

        public List<Registro0140> R0140 { get; set; }

        public List<Registro0500> R0500 { get; set; }
        public List<Registro0600> R0600 { get; set; }

        public Registro0900 R0900 { get; set; }
        public Registro0990 R0990 { get; set; }

        #endregion

        /// <summary>
        /// Builds every record and list up front so callers can Add entries and QuantRegistros can
        /// read members without null checks; on a fresh instance every list is empty, so each list
        /// term of the total starts at zero.
        /// </summary>
        public Bloco0()
        {
            R0000 = new Registro0000();
            R0001 = new Registro0001();

            R0035 = new List<Registro0035>();
            R0100 = new List<Registro0100>();
            R0110 = new Registro0110();
            R0120 = new List<Registro0120>();

            R0140 = new List<Registro0140>();

            R0500 = new List<Registro0500>();
            R0600 = new List<Registro0600>();

            R0900 = new Registro0900();
            R0990 = new Registro0990();
        }

        public int QuantRegistros
        {
            get
            {
                // Single records are added directly and each list is summed, an empty list adding
                // 0. Example: R0000 and R0001 filled (2), two R0100 entries (2), R0110 with R0111
                // filled (2) and one R0140 with R0145 empty and two R0150 entries (3) give 2 + 2 +
                // 2 + 3 = 9, before R0500, R0600, R0900 and R0990 add their own counts.
                return R0000.QuantRegistros + R0001.QuantRegistros + R0035.Sum(i => i.QuantRegistros) + R0100.Sum(i => i.QuantRegistros) + R0110.QuantRegistros + R0120.Sum(i => i.QuantRegistros) + R0140.Sum(i => i.QuantRegistros) + R0500.Sum(i => i.QuantRegistros) + R0600.Sum(i => i.QuantRegistros) + R0900.QuantRegistros + R0990.QuantRegistros;
            }
        }
    }

    /// <summary>
    /// Value-type fields default to 0 or DateTime.MinValue when never set, so only the string
    /// fields can show that a value was left out.
    /// </summary>
    public class Registro0000
    {
        #region [Campos]

        public string REG_001 { get; set; }
        /// <summary>
        /// Held as a plain int rather than as CODIGO_VERSAO, so moving between this field and the
        /// enum needs a cast.
        /// </summary>
        public int COD_VER_002 { get; set; }
        public int TIPO_ESCRIT_003 { get; set; }
        public int IND_SIT_ESP_004 { get; set; }
        public string NUM_REC_ANTERIOR_005 { get; set; }
        public System.DateTime DT_INI_006 { get; set; }
        public System.DateTime DT_FIN_007 { get; set; }
        public string NOME_008 { get; set; }
        public string CNPJ_009 { get; set; }
        public string UF_010 { get; set; }
        public int COD_MUN_011 { get; set; }
        public string SUFRAMA_012 { get; set; }
        public int IND_NAT_PJ_013 { get; set; }
        public int IND_ATIV_014 { get; set; }

        #endregion

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                // Only REG_001 decides the count; a record with every other field filled but
                // REG_001 empty adds nothing to any total.
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion

        #region [Enum]

        /// <summary>
        /// Each value has several names, so Enum.Parse returns 5 for "VERSAO_5", "_005",
        /// "VERSAO_005" and "VERSAO005" alike, while ToString on a shared value may return any of
        /// its names; compare by value, not by name.
        /// </summary>
        public enum CODIGO_VERSAO
        {
            VERSAO_4 = 4,
            VERSAO_5 = 5,
            VERSAO_6 = 6,
            _004 = VERSAO_4,
            _005 = VERSAO_5,
            VERSAO_005 = VERSAO_5,
            VERSAO005 = VERSAO_5,
            _006 = VERSAO_6,
            CODIGO_006 = VERSAO_6,
            V006 = VERSAO_6,
        }

        /// <summary>
        /// Members take implicit values 0 to 5 in order, so NENHUMA_SITUACAO_ESPECIAL is 5;
        /// inserting a member anywhere above it shifts its number.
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
            ENCERRAMENTO,
            [Description("Nenhuma situação especial")]
            NENHUMA_SITUACAO_ESPECIAL
        }

        /// <summary>
        /// ORIGINAL aliases ESCRITURACAO_ORIGINAL, so both are 0 and ESCRITURACAO_RETIFICADORA is
        /// 1; the alias carries the same Description text.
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
            ESCRITURACAO_RETIFICADORA,
            [Description("Original")]
            ORIGINAL = ESCRITURACAO_ORIGINAL,
        }

        #endregion
    }

    /// <summary>
    /// Holds REG_001 and one int indicator and counts as zero or one like the other leaf records.
    /// </summary>
    public class Registro0001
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

    /// <summary>
    /// Kept in a list on Bloco0, so each entry whose REG_001 is filled adds one to the block total.
    /// </summary>
    public class Registro0035
    {
        #region [Campos]

        public string REG_001 { get; set; }

        public int COD_SCP_002 { get; set; }

        public string DESC_SCP_003 { get; set; }

        public string INF_CONP_004 { get; set; }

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
    /// CEP_006 and COD_MUN_014 are ints, so leading zeros are not kept: a code written 01001000 is
    /// held as 1001000.
    /// </summary>
    public class Registro0100
    {
        #region [Campos]

        public string REG_001 { get; set; }

        public string NOME_002 { get; set; }

        public string CPF_003 { get; set; }

        public string CRC_004 { get; set; }

        public string CNPJ_005 { get; set; }

        public int CEP_006 { get; set; }

        public string END_007 { get; set; }

        public string NUM_008 { get; set; }

        public string COMPL_009 { get; set; }

        public string BAIRRO_010 { get; set; }

        public string FONE_011 { get; set; }

        public string FAX_012 { get; set; }

        public string EMAIL_013 { get; set; }

        public int COD_MUN_014 { get; set; }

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

    public class Registro0110
    {
        #region [Campos]

        public string REG_001 { get; set; }

        public int COD_INC_TRIB_002 { get; set; }

        /// <summary>
        /// Nullable, so an unset value stays distinct from 0; IND_REG_CUM_005 works the same way.
        /// </summary>
        public int? IND_APRO_CRED_003 { get; set; }

        public int COD_TIPO_CONT_004 { get; set; }

        public int? IND_REG_CUM_005 { get; set; }

        public Registro0111 R0111 { get; set; }

        #endregion

        /// <summary>
        /// Creates R0111 so QuantRegistros can read it; while it stays empty it adds nothing.
        /// </summary>
        public Registro0110()
        { 
            R0111 = new Registro0111();
        }

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                // The conditional binds looser than +, so this reads isEmpty ? 0 : (1 +
                // R0111.QuantRegistros) and R0111 counts only when this record is present.
                // Example: both filled gives 2, while an empty REG_001 here gives 0 even if R0111
                // holds data.
                return REG_001.isEmpty() ? 0 : 1 + R0111.QuantRegistros;
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                // Counts this record alone and leaves out R0111; with both filled this gives 1
                // where QuantRegistros gives 2.
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    /// <summary>
    /// Child of Registro0110; its amount fields are ints, so they carry no fractional part.
    /// </summary>
    public class Registro0111
    {
        #region [Campos]

        public string REG_001 { get; set; }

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
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    public class Registro0120
    {
        #region [Campos]
        
        public string REG_001 { get; set; }

        /// <summary>
        /// The reference month is held as free text; nothing in this class checks its format.
        /// </summary>
        public string MES_REFER_002 { get; set; }

        public string INF_COMP_003 { get; set; }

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
    /// Record with six kinds of child records, all created in the constructor and added into its
    /// count.
    /// </summary>
    public class Registro0140
    {
        #region [Campos]

        public string REG_001 { get; set; }

        public int COD_EST_002 { get; set; }

        public string NOME_003 { get; set; }

        public string CNPJ_004 { get; set; }

        public string UF_005 { get; set; }

        public string IE_006 { get; set; }

        public int COD_MUN_007 { get; set; }

        public string IM_008 { get; set; }

        public string SUFRAMA_009 { get; set; }

        #endregion

        public Registro0145 R0145 { get; set; }
        public List<Registro0150> R0150 { get; set; }
        public List<Registro0190> R0190 { get; set; }
        public List<Registro0200> R0200 { get; set; }
        public List<Registro0400> R0400 { get; set; }
        public List<Registro0450> R0450 { get; set; }

        /// <summary>
        /// Creates R0145 and each child list so QuantRegistros can call Sum and read R0145 without
        /// null checks.
        /// </summary>
        public Registro0140()
        {
            R0145 = new Registro0145();
            R0150 = new List<Registro0150>();
            R0190 = new List<Registro0190>();
            R0200 = new List<Registro0200>();
            R0400 = new List<Registro0400>();
            R0450 = new List<Registro0450>();
        }

        #region [Calculados]

        public int QuantRegistros
        {
            get
            {
                // Same precedence as Registro0110: the children only count when this record's
                // REG_001 is filled. Example: this record, a filled R0145, three R0150 and two
                // R0190 give 1 + 1 + 3 + 2 = 7; with REG_001 empty the whole subtree counts 0.
                return REG_001.isEmpty() ? 0 : 1 + R0145.QuantRegistros + R0150.Sum(i => i.QuantRegistros) + R0190.Sum(i => i.QuantRegistros) + R0200.Sum(i => i.QuantRegistros) + R0400.Sum(i => i.QuantRegistros) + R0450.Sum(i => i.QuantRegistros);
            }
        }

        public int QuantRegistroUnico
        {
            get
            {
                // Counts this record without R0145 or any child list entry.
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    /// <summary>
    /// Child of Registro0140 whose amount fields are ints, so they carry no fractional part.
    /// </summary>
    public class Registro0145
    {
        #region [Campos]

        public string REG_001 { get; set; }

        public int COD_INC_TRIB_002 { get; set; }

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
                return REG_001.isEmpty() ? 0 : 1;
            }
        }

        #endregion
    }

    /// <summary>
    /// Leaf record held in Registro0140.R0150; COD_MUN_008 is an int, so leading zeros are not
    /// kept.
    /// </summary>
    public class Registro0150
    {
        #region [Campos]

        public string REG_001 { get; set; }

        public string COD_PART_002 { get; set; }

        public string NOME_003 { get; set; }

        public string COD_PAIS_004 { get; set; }

        public string CNPJ_005 { get; set; }

        public string CPF_006 { get; set; }

        public string IE_007 { get; set; }

        public int COD_MUN_008 { get; set; }

        public string SUFRAMA_009 { get; set; }

        public string END_010 { get; set; }

        public string NUM_011 { get; set; }

        public string COMPL_012 { get; set; }

        public string BAIRRO_013 { get; set; }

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
    /// Leaf record held in Registro0140.R0190; each filled entry adds one to its parent's count.
    /// </summary>
    public class Registro0190
    {
        #region [Campos]

        public string REG_001 { get; set; }

        public string UNID_002 { get; set; }

        public string DESCR_003 { get; set; }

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
}
