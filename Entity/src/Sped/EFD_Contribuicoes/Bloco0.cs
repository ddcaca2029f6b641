/*
 * Holds one line each of several fixed-layout records as plain property bags, and lets each record
 * report how many lines it adds to a block. A record counts only when its REG_001 text is not
 * empty according to the isEmpty extension. Registro0200 is the only record with nested children:
 * its count also adds its 0205 list and its 0206 and 0208 records. A caller can total a block by
 * summing QuantRegistros over its records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using DevExpress.Mvvm;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Item record that owns its child records. The constructor creates all three child slots, so
    /// none of them is null after construction, and callers fill them in place or replace them.
    /// </summary>
    public class Registro0200
    {
        public string REG_001 { get; set; }
        public string COD_ITEM_002 { get; set; }
        public string DESCR_ITEM_003 { get; set; }
        public string COD_BARRA_004 { get; set; }
        public string COD_ANT_ITEM_005 { get; set; }
        public string UNID_INV_006 { get; set; }
        /// <summary>
        /// Stored as an int rather than as TIPO_ITEM, so enum values must be cast when they are
        /// assigned or compared. For example, (int)TIPO_ITEM.OUTRAS gives 99.
        /// </summary>
        public int TIPO_ITEM_007 { get; set; }
        public string COD_NCM_008 { get; set; }
        public string EX_IPI_009 { get; set; }
        public string COD_GEN_010 { get; set; }
        public string COD_LST_011 { get; set; }
        public decimal ALIQ_ICMS_012 { get; set; }

        public List<Registro0205> R0205 { get; set; }
        public Registro0206 R0206 { get; set; }
        public Registro0208 R0208 { get; set; }

        /// <summary>
        /// Values run from 0 to 10 and then jump to 99. _00 is a second name for 0, so
        /// Enum.ToString on the value 0 may return either name.
        /// </summary>
        public enum TIPO_ITEM : int
        {
            MERCADORIA_PARA_REVENDA = 0,
            MATERIA_PRIMA = 1,
            EMBALAGEM = 2,
            PRODUTO_EM_PROCESSO = 3,
            PRODUTO_ACABADO = 4,
            SUBPRODUTO = 5,
            PRODUTO_INTERMEDIARIO = 6,
            MATERIAL_DE_USO_E_CONSUMO = 7,
            ATIVO_IMOBILIZADO = 8,
            SERVIÇOS = 9,
            OUTROS_INSUMOS = 10,
            OUTRAS = 99,
            _00 = MERCADORIA_PARA_REVENDA,
        }

        /// <summary>
        /// Creating the children here lets QuantRegistros call into them without null checks. A
        /// child that is never filled still reports 0 because its own REG_001 stays unset.
        /// </summary>
        public Registro0200()
        {
            R0205 = new List<Registro0205>();
            R0206 = new Registro0206();
            R0208 = new Registro0208();
        }

        /// <summary>
        /// The conditional operator binds loosest, so the whole sum is the non-empty branch, and an
        /// empty REG_001 yields 0 even when children are filled. Example: REG_001 set, two filled
        /// 0205 entries, and 0206 and 0208 left empty gives 1 + 2 + 0 + 0 = 3.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 :
            1 + R0205.Sum(i => i.QuantRegistros) + R0206.QuantRegistros + R0208.QuantRegistros;
        /// <summary>
        /// Counts only this line itself, 1 or 0, and ignores every child, unlike QuantRegistros,
        /// which adds the whole subtree.
        /// </summary>
        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }


    public class Registro0205
    {
        public string REG_001 { get; set; }
        public string DESCR_ANT_ITEM_002 { get; set; }
        public string DT_INI_003 { get; set; }
        public string DT_FIM_004 { get; set; }
        public string COD_ANT_ITEM_005 { get; set; }

        /// <summary>
        /// Leaf record that adds exactly one line when REG_001 is set. A parent's Sum over a list
        /// therefore counts only the filled entries.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro0206
    {
        public string REG_001 { get; set; }
        public string COD_COMB_002 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro0208
    {
        public string REG_001 { get; set; }
        public string COD_TAB_002 { get; set; }
        public string COD_GRU_003 { get; set; }
        public string MARCA_COM_004 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro0400
    {
        public string REG_001 { get; set; }
        public string COD_NAT_002 { get; set; }
        public string DESCR_NAT_003 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro0450
    {
        public string REG_001 { get; set; }
        public int COD_INF_002 { get; set; }
        public string TXT_003 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro0500
    {
        public string REG_001 { get; set; }
        /// <summary>
        /// DateTime is not nullable, so a value that is never assigned stays at DateTime.MinValue
        /// rather than being absent.
        /// </summary>
        public DateTime DT_ALT_002 { get; set; }
        public string COD_NAT_CC_003 { get; set; }
        public string IND_CTA_004 { get; set; }
        public int NIVEL_005 { get; set; }
        public string COD_CTA_006 { get; set; }
        public string NOME_CTA_007 { get; set; }
        public string COD_CTA_REF_008 { get; set; }
        public string CNPJ_EST_009 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro0600
    {
        public string REG_001 { get; set; }
        public DateTime DT_ALT_002 { get; set; }
        public string COD_CCUS_003 { get; set; }
        public string CCUS_004 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro0900
    {
        public string REG_001 { get; set; }
        public decimal REC_TOTAL_BLOCO_A_002 { get; set; }
        public decimal REC_NRB_BLOCO_A_003 { get; set; }
        public decimal REC_TOTAL_BLOCO_C_004 { get; set; }
        public decimal REC_NRB_BLOCO_C_005 { get; set; }
        public decimal REC_TOTAL_BLOCO_D_006 { get; set; }
        public decimal REC_NRB_BLOCO_D_007 { get; set; }
        public decimal REC_TOTAL_BLOCO_F_008 { get; set; }
        public decimal REC_NRB_BLOCO_F_009 { get; set; }
        public decimal REC_TOTAL_BLOCO_I_010 { get; set; }
        public decimal REC_NRB_BLOCO_I_011 { get; set; }
        public decimal REC_TOTAL_BLOCO_1_012 { get; set; }
        public decimal REC_NRB_BLOCO_1_013 { get; set; }
        public decimal REC_TOTAL_PERIODO_014 { get; set; }
        public decimal REC_TOTAL_NRB_PERIODO_015 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro0990
    {
        public string REG_001 { get; set; }
        /// <summary>
        /// Only stored here. Nothing in this class derives the line total; it holds whatever the
        /// caller assigns.
        /// </summary>
        public int QTD_LIN_0_002 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }
}
