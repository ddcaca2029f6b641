/*
 * Models the records of the D and E blocks of an EFD ICMS/IPI fiscal file as a tree of objects.
 * Each record holds its field values, and most records also expose a count of itself plus the
 * records nested under it. A parent gets its count by summing its children's counts, so reading
 * BlocoE.QuantRegistros walks the whole E subtree. The D records count themselves only when their
 * settable REG_001 code is filled in, while the E records return a fixed code from a getter.
 * Constructors create empty child lists, so a freshly built parent can be counted before anything
 * is added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI {
	#region Bloco D
	/// <summary>
	/// Top record of a D500 group; its three child lists hold the records that sit below it in the
	/// file, and QuantRegistros counts the whole group.
	/// </summary>
	public class RegistroD500 {
		#region Atributes
		/// <summary>
		/// Record code; QuantRegistros counts this record only when isEmpty does not report it
		/// empty, so leaving it unset hides the record from the totals.
		/// </summary>
		public string REG_001 { get; set; } 
		public string IND_OPER_002 { get; set; } 
		public string IND_EMIT_003 { get; set; } 
		public string COD_PART_004 { get; set; } 
		public string COD_MOD_005 { get; set; } 
		public string DocumentSituation { get; set; } 
		public string Series { get; set; } 
		public string SubSeries { get; set; } 
		public string NUM_DOC_009 { get; set; } 
		public string DT_DOC_010 { get; set; } 
		public string EntryExitDate { get; set; } 
		public string VL_DOC_012 { get; set; } 
		public string VL_DESC_013 { get; set; } 
		public string VL_SERV_014 { get; set; } 
		public string VL_SERV_NT_015 { get; set; } 
		public string VL_TERC_016 { get; set; } 
		public string OtherExpensesAmount { get; set; } 
		public string VL_BC_ICMS_018 { get; set; } 
		public string VL_ICMS_019 { get; set; } 
		public string InformationCode { get; set; } 
		public string PisAmount { get; set; } 
		public string VL_COFINS_022 { get; set; } 
		public string AccountCode { get; set; } 
		public string TP_ASSINANTE_024 { get; set; } 
		#endregion

		#region List
		/// <summary>
		/// Child records; the constructor creates these lists, and assigning null to any of them
		/// later makes the Sum calls in QuantRegistros throw.
		/// </summary>
		public List<RegistroD510> d510 { get; set; }
		public List<RegistroD530> d530 { get; set; }
		public List<RegistroD590> d590 { get; set; }
		#endregion

		#region Construtor
		/// <summary>
		/// Creating the three lists up front means QuantRegistros can sum over them at once; an
		/// empty list adds 0.
		/// </summary>
		public RegistroD500() {
			d510 = new List<RegistroD510>();
			d530 = new List<RegistroD530>();
			d590 = new List<RegistroD590>();
		}
		#endregion

		#region QuantRegistros
		/// <summary>
		/// Computed on every read, so it reflects the lists as they are at that moment. Example:
		/// REG_001 set, two D510 children with codes set and one D590 child with an empty code
		/// gives 1 + 2 + 0 = 3.
		/// </summary>
		public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				// Each child reports 0 or 1, so this adds the number of D510 children whose code
				// is set, not the list length.
				i += d510.Sum(x => x.QuantRegistros);
				i += d530.Sum(x => x.QuantRegistros);
				i += d590.Sum(x => x.QuantRegistros);

				return i;
			}
		}
		#endregion

	}

	/// <summary>
	/// Item-level child of RegistroD500; it has no children, so its count is 0 or 1.
	/// </summary>
	public class RegistroD510 {
		#region Atributes
		public string REG_001 { get; set; } 
		public string NUM_ITEM_002 { get; set; } 
		public string COD_ITEM_003 { get; set; } 
		public string COD_CLASS_004 { get; set; } 
		public string QTD_005 { get; set; } 
		public string UNID_006 { get; set; } 
		public string VL_ITEM_007 { get; set; } 
		public string VL_DESC_008 { get; set; } 
		public string CST_ICMS_009 { get; set; } 
		public string CFOP_010 { get; set; } 
		public string VL_BC_ICMS_011 { get; set; } 
		public string ALIQ_ICMS_012 { get; set; } 
		public string VL_ICMS_013 { get; set; } 
		public string VL_BC_ICMS_UF_014 { get; set; } 
		public string VL_ICMS_UF_015 { get; set; } 
		public string IND_REC_016 { get; set; } 
		public string COD_PART_017 { get; set; } 
		public string COD_PART_018 { get; set; } 
		public string VL_COFINS_019 { get; set; }
		public string COD_CTA_020 { get; set; } 
		#endregion

		#region QuantRegistros
		 /// <summary>
		 /// Returns 1 when REG_001 is filled in and 0 otherwise; RegistroD500 sums these values.
		 /// </summary>
		 public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				return i;
			}
		}
		#endregion

	}

	/// <summary>
	/// Leaf child of RegistroD500, counted like RegistroD510 by whether REG_001 is set.
	/// </summary>
	public class RegistroD530 {
		#region Atributes
		public string REG_001 { get; set; } 
		public string IND_SERV_002 { get; set; } 
		public string DT_INI_SERV_003 { get; set; } 
		public string DT_FIN_SERV_004 { get; set; } 
		public string PER_FISCAL_005 { get; set; } 
		public string COD_AREA_006 { get; set; } 
		public string TERMINAL_007 { get; set; } 
		#endregion

		#region QuantRegistros
		 public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				return i;
			}
		}
		#endregion

	}

	/// <summary>
	/// Leaf child of RegistroD500, counted 0 or 1 by its REG_001 code.
	/// </summary>
	public class RegistroD590 {
		#region Atributes
		public string REG_001 { get; set; } 
		public string CST_ICMS_002 { get; set; } 
		public string CFOP_003 { get; set; } 
		public string ALIQ_ICMS_004 { get; set; } 
		public string VL_OPR_005 { get; set; } 
		public string VL_BC_ICMS_006 { get; set; } 
		public string VL_ICMS_007 { get; set; } 
		public string VL_BC_ICMS_UF_008 { get; set; } 
		public string VL_ICMS_UF_009 { get; set; } 
		public string VL_RED_BC_010 { get; set; } 
		public string COD_OBS_011 { get; set; } 
		#endregion

		#region QuantRegistros
		 public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				return i;
			}
		}
		#endregion

	}

	/// <summary>
	/// Parent record of a D600 group with two child lists; it counts the same way RegistroD500
	/// does, but with two lists instead of three.
	/// </summary>
	public class RegistroD600 {
		#region Atributes
		public string REG_001 { get; set; } 
		public string COD_MOD_002 { get; set; } 
		public string COD_MUN_003 { get; set; } 
		public string SER_004 { get; set; } 
		public string SUB_006 { get; set; } 
		public string COD_CONS_007 { get; set; } 
		public string COD_CONS_008 { get; set; } 
		public string DT_DOC_009 { get; set; } 
		public string VL_DOC_010 { get; set; } 
		public string VL_DESC_011 { get; set; } 
		public string VL_SERV_012 { get; set; } 
		public string VL_SERV_NT_013 { get; set; } 
		public string VL_TERC_014 { get; set; } 
		public string VL_DA_015 { get; set; } 
		public string VL_BC_ICMS_016 { get; set; } 
		public string VL_ICMS_017 { get; set; } 
		public string VL_PIS_018 { get; set; } 
		public string VL_COFINS_019 { get; set; } 
		#endregion

		#region List
		public List<RegistroD610> d610 { get; set; }
		public List<RegistroD690> d690 { get; set; }
		#endregion

		#region Construtor
		/// <summary>
		/// Creates both lists so the Sum calls in QuantRegistros have something to iterate before
		/// any child is added.
		/// </summary>
		public RegistroD600() {
			d610 = new List<RegistroD610>();
			d690 = new List<RegistroD690>();
		}
		#endregion

		#region QuantRegistros
		/// <summary>
		/// Self (0 or 1) plus the set-code children of both lists; for example, a set code with
		/// three D610 and one D690, all coded, gives 1 + 3 + 1 = 5.
		/// </summary>
		public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				i += d610.Sum(x => x.QuantRegistros);
				i += d690.Sum(x => x.QuantRegistros);

				return i;
			}
		}
		#endregion

	}

	/// <summary>
	/// Leaf child of RegistroD600, counted 0 or 1.
	/// </summary>
	public class RegistroD610 {
		#region Atributes
		public string REG_001 { get; set; } 
		public string COD_CLASS_002 { get; set; } 
		public string COD_ITEM_003 { get; set; } 
		public string QTD_004 { get; set; } 
		public string UNID_005 { get; set; } 
		public string VL_ITEM_006 { get; set; } 
		public string VL_DESC_007 { get; set; } 
		public string CST_ICMS_008 { get; set; } 
		public string CST_ICMS_009 { get; set; } 
		public string ALIQ_ICMS_010 { get; set; } 
		public string VL_BC_ICMS_011 { get; set; } 
		public string VL_ICMS_012 { get; set; } 
		public string VL_BC_ICMS_UF_013 { get; set; } 
		public string VL_ICMS_UF_014 { get; set; } 
		public string VL_RED_BC_015 { get; set; } 
		public string VL_PIS_016 { get; set; } 
		public string VL_COFINS_017 { get; set; } 
		public string COD_CTA_018 { get; set; } 
		#endregion

		#region QuantRegistros
		 public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				return i;
			}
		}
		#endregion

	}

	/// <summary>
	/// Leaf child of RegistroD600, counted 0 or 1.
	/// </summary>
	public class RegistroD690 {
		#region Atributes
		public string REG_001 { get; set; } 
		public string CST_ICMS_002 { get; set; } 
		public string CFOP_003 { get; set; } 
		public string ALIQ_ICMS_004 { get; set; } 
		public string VL_OPR_005 { get; set; } 
		public string VL_BC_ICMS_006 { get; set; } 
		public string VL_ICMS_007 { get; set; } 
		public string VL_BC_ICMS_UF_008 { get; set; } 
		public string VL_ICMS_UF_009 { get; set; } 
		public string VL_RED_BC_010 { get; set; } 
		public string COD_OBS_011 { get; set; } 
		#endregion

		#region QuantRegistros
		 public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				return i;
			}
		}
		#endregion

	}

	/// <summary>
	/// Top of a three-level group: RegistroD695 holds RegistroD696 records, which in turn hold
	/// RegistroD697 records.
	/// </summary>
	public class RegistroD695 {
		#region Atributes
		public string REG_001 { get; set; } 
		public string COD_MOD_002 { get; set; } 
		public string SER_003 { get; set; } 
		public string NRO_ORD_INI_004 { get; set; } 
		public string NRO_ORD_FIN_005 { get; set; } 
		public string DT_DOC_INI_006 { get; set; } 
		public string DT_DOC_FIN_007 { get; set; } 
		public string NOM_MEST_008 { get; set; } 
		public string CHV_COD_DIG_009 { get; set; } 
		#endregion

		#region List
		public List<RegistroD696> d696 { get; set; }
		#endregion

		#region Construtor
		public RegistroD695() {
			d696 = new List<RegistroD696>();
		}
		#endregion

		#region QuantRegistros
		/// <summary>
		/// Recurses one level through d696, whose own count already includes its d697 children.
		/// Example: one D696 with two D697, all coded, gives 1 + (1 + 2) = 4.
		/// </summary>
		public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				i += d696.Sum(x => x.QuantRegistros);

				return i;
			}
		}
		#endregion

	}

	/// <summary>
	/// Middle level of the D695 group; it is counted by its parent and also counts its own
	/// children.
	/// </summary>
	public class RegistroD696 {
		#region Atributes
		public string REG_001 { get; set; } 
		public string CST_ICMS_002 { get; set; } 
		public string CFOP_003 { get; set; } 
		public string ALIQ_ICMS_004 { get; set; } 
		public string VL_OPR_005 { get; set; } 
		public string VL_BC_ICMS_006 { get; set; } 
		public string VL_ICMS_007 { get; set; } 
		public string VL_BC_ICMS_UF_008 { get; set; } 
		public string VL_ICMS_UF_009 { get; set; } 
		public string VL_RED_BC_010 { get; set; } 
		public string COD_OBS_011 { get; set; } 
		#endregion

		#region List
		public List<RegistroD697> d697 { get; set; }
		#endregion

		#region Construtor
		public RegistroD696() {
			d697 = new List<RegistroD697>();
		}
		#endregion

		#region QuantRegistros
		/// <summary>
		/// Self plus each set-code RegistroD697 below it; RegistroD695 adds this value into its own
		/// total.
		/// </summary>
		public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				i += d697.Sum(x => x.QuantRegistros);

				return i;
			}
		}
		#endregion

	}

	/// <summary>
	/// Deepest level of the D695 group; it has no children and counts 0 or 1.
	/// </summary>
	public class RegistroD697 {
		#region Atributes
		public string REG_001 { get; set; } 
		public string UF_002 { get; set; } 
		public string VL_BC_ICMS_003 { get; set; } 
		public string VL_ICMS_004 { get; set; } 
		#endregion

		#region QuantRegistros
		 public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				return i;
			}
		}
		#endregion

	}

	/// <summary>
	/// Its count covers only itself. LineCount is a plain settable number, so whatever fills the
	/// record must set it.
	/// </summary>
	public class RegistroD990 {
		#region Atributes
		public string REG_001 { get; set; } 
		public int LineCount { get; set; } 
		#endregion

		#region QuantRegistros
		 public int QuantRegistros {
			get {
				int i = 0;
				if (!REG_001.isEmpty())
					i++;
				return i;
			}
		}
		#endregion

	}
	#endregion

	#region Bloco E
	/// <summary>
	/// Root of the E block; its single records and lists are all created by the constructor, so
	/// QuantRegistros can be read on an empty block.
	/// </summary>
	public class BlocoE {
		#region List
		public RegistroE001 e001 { get; set; }
		public List<RegistroE100> e100 { get; set; }
		public List<RegistroE200> e200 { get; set; }
		public List<RegistroE300> e300 { get; set; }
		public List<RegistroE500> e500 { get; set; }
		public RegistroE990 e990 { get; set; }
		#endregion

		#region Construtor
		public BlocoE() {
			e001 = new RegistroE001();
			e100 = new List<RegistroE100>();
			e200 = new List<RegistroE200>();
			e300 = new List<RegistroE300>();
			e500 = new List<RegistroE500>();
			e990 = new RegistroE990();
		}
		#endregion

		#region QuantRegistros
		/// <summary>
		/// Adds the two single records through QuantRegistroUnico and each list through
		/// QuantRegistros, so each list entry contributes itself plus its subtree.
		/// </summary>
		public int QuantRegistros {
			get {
				return 
				e001.QuantRegistroUnico +
				e100.Sum(i => i.QuantRegistros) +
				e200.Sum(i => i.QuantRegistros) +
				e300.Sum(i => i.QuantRegistros) +
				e500.Sum(i => i.QuantRegistros) +
				e990.QuantRegistroUnico;
			}
		}
		#endregion
	}

	/// <summary>
	/// Single record of the E block; its code is a fixed getter, so QuantRegistroUnico only depends
	/// on how isEmpty treats that literal.
	/// </summary>
	public class RegistroE001 {
		#region Atributtes

		public string REG_001 { get { return "E001"; } }
		public int IND_MOV_002 { get; set; }

		#endregion

		#region QuantRegistroUnico
		public int QuantRegistroUnico { get { return REG_001.isEmpty() ? 0 : 1; } }
		#endregion
	}

	/// <summary>
	/// Period record that owns exactly one RegistroE110; that child is created in the constructor,
	/// not kept in a list.
	/// </summary>
	public class RegistroE100 {
		#region Atributes
		public string REG_001 {get { return "E100"; }}
		public DateTime DT_INI_002{get;set;}
		public DateTime DT_FIN_003{get;set;}
		#endregion

		#region List
		public RegistroE110 e110{get;set;}
		#endregion
		
		#region Construtor
		public RegistroE100(){
        	e110 = new RegistroE110();
		}
		#endregion

		#region QuantRegistros
		 /// <summary>
		 /// The conditional operator binds more loosely than +, so this reads as: 0 if the code is
		 /// empty, otherwise 1 + e110.QuantRegistros. With E110 counting 6 (see below), this record
		 /// reports 7.
		 /// </summary>
		 public int QuantRegistros { get { return REG_001.isEmpty()?0:1 + e110.QuantRegistros; } }
		#endregion

		#region QuantRegistroUnico
		 /// <summary>
		 /// Counts only this record, leaving out e110; BlocoE does not use this property for e100.
		 /// </summary>
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	/// <summary>
	/// Holds decimal totals for its period; the three lists carry the adjustment and obligation
	/// records counted under it.
	/// </summary>
	public class RegistroE110 {
		#region Atributes
		public string REG_001 {get { return "E110"; }}
		public decimal VL_TOT_DEBITOS_002{get;set;}
		public decimal VL_AJ_DEBITOS_003{get;set;}
		public decimal VL_TOT_AJ_DEBITOS_004{get;set;}
		public decimal VL_ESTORNOS_CRED_005{get;set;}
		public decimal VL_TOT_CREDITOS_006{get;set;}
		public decimal VL_AJ_CREDITOS_007{get;set;}
		public decimal VL_TOT_AJ_CREDITOS_008{get;set;}
		public decimal VL_ESTORNOS_DEB_009{get;set;}
		public decimal VL_SLD_CREDOR_ANT_010{get;set;}
		public decimal VL_SLD_APURADO_011{get;set;}
		public decimal VL_TOT_DED_012{get;set;}
		public decimal VL_ICMS_RECOLHER_013{get;set;}
		public decimal VL_SLD_CREDOR_TRANSPORTAR_014{get;set;}
		public decimal DEB_ESP_015{get;set;}
		#endregion

		#region List
		public List<RegistroE111> e111{get;set;}
		public List<RegistroE115> e115{get;set;}
		public List<RegistroE116> e116{get;set;}
		#endregion

		#region Construtor
		/// <summary>
		/// Empty lists let the Sum calls run before any adjustment or obligation is added.
		/// </summary>
		public RegistroE110(){
        	e111 = new List<RegistroE111>();
        	e115 = new List<RegistroE115>();
        	e116 = new List<RegistroE116>();
		}
		#endregion

		#region QuantRegistros
		 /// <summary>
		 /// Parsed as 0 or (1 + sums). E111 entries add their own subtrees, while E115 and E116 add
		 /// 0 or 1 each because they have no children. Example: two E111 each with one E112, plus
		 /// one E116, gives 1 + 2 × 2 + 1 = 6.
		 /// </summary>
		 public int QuantRegistros { get { return REG_001.isEmpty()?0:1 + e111.Sum(i => i.QuantRegistros) + e115.Sum(i => i.QuantRegistroUnico) + e116.Sum(i => i.QuantRegistroUnico); } }
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	/// <summary>
	/// Adjustment record with two lists of detail records; its count is added into RegistroE110.
	/// </summary>
	public class RegistroE111 {
		#region Atributes
		public string REG_001 {get { return "E111"; }}
		public string COD_AJ_APUR_002{get;set;}
		public string DESCR_COMPL_AJ_003{get;set;}
		public decimal VL_AJ_APUR_004{get;set;}
		#endregion

		#region List
		public List<RegistroE112> e112{get;set;}
		public List<RegistroE113> e113{get;set;}
		#endregion

		#region Construtor
		public RegistroE111(){
        	e112 = new List<RegistroE112>();
        	e113 = new List<RegistroE113>();
		}
		#endregion

		#region QuantRegistros
		 /// <summary>
		 /// Evaluates to 0 if the code is empty, otherwise 1 plus one for each E112 and E113 entry;
		 /// an E111 with one E112 and two E113 reports 4.
		 /// </summary>
		 public int QuantRegistros { get { return REG_001.isEmpty()?0:1 + e112.Sum(i => i.QuantRegistroUnico) + e113.Sum(i => i.QuantRegistroUnico); } }
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	/// <summary>
	/// Leaf detail of RegistroE111, counted only through QuantRegistroUnico.
	/// </summary>
	public class RegistroE112 {
		#region Atributes
		public string REG_001 {get { return "E112"; }}
		public string NUM_DA_002{get;set;}
		public string NUM_PROC_003{get;set;}
		public string IND_PROC_004{get;set;}
		public string PROC_005{get;set;}
		public string TXT_COMPL_006{get;set;}
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	/// <summary>
	/// Leaf detail of RegistroE111 with typed fields such as the int SUB_005 and NUM_DOC_006 and
	/// the DateTime DT_DOC_007; counted as 0 or 1.
	/// </summary>
	public class RegistroE113 {
		#region Atributes
		public string REG_001 {get { return "E113"; }}
		public string COD_PART_002{get;set;}
		public string COD_MOD_003{get;set;}
		public string SER_004{get;set;}
		public int SUB_005{get;set;}
		public int NUM_DOC_006{get;set;}
		public DateTime DT_DOC_007{get;set;}
		public string COD_ITEM_008{get;set;}
		public decimal VL_AJ_ITEM_009{get;set;}
		public string CHV_DOCe_010{get;set;}
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	/// <summary>
	/// Leaf under RegistroE110, counted through QuantRegistroUnico.
	/// </summary>
	public class RegistroE115 {
		#region Atributes
		public string REG_001 {get { return "E115"; }}
		public string COD_INF_ADIC_002{get;set;}
		public decimal VL_INF_ADIC_003{get;set;}
		public string DESCR_COMPL_AJ_004{get;set;}
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	public class RegistroE116 {
		#region CODIGO_OBRIGACAO_ICMS
			/// <summary>
			/// The numeric values (0 to 8) do not match the three-digit Description strings; for
			/// example, OUTRAS_OBRIGACIOES is 7 but carries "090". Code that writes the field must
			/// use the Description text, not the number.
			/// </summary>
			public enum CODIGO_OBRIGACAO_ICMS {
	   			[Description("000")]	RECOLHER = 0,
	   			[Description("001")]	ST_ENTRADAS = 1,
	   			[Description("002")]	ST_SAIDAS_NO_ESTADO = 2,
	   			[Description("003")]	ANTECIPACAO_DIF_ICMS = 3,
	   			[Description("004")]	ANTECIPACAO_IMPORTACAO = 4,
	   			[Description("005")]	ANTECIPACAO_TRIBUTARIA = 5,
	   			[Description("006")]	FcpContribution = 6,
	   			[Description("090")]	OUTRAS_OBRIGACIOES = 7,
	   			[Description("999")]	ST_SAIDAS_OUTRO_ESTADO = 8,
	   			/// <summary>
	   			/// The next three names are aliases that share the value and Description of an
	   			/// earlier member. Because the values are equal, Enum.ToString on such a value may
	   			/// return either name, so compare by value, not by name.
	   			/// </summary>
	   			[Description("000")]
	   			ICMS_OPERACOES_PROPRIOS = RECOLHER,
	   			[Description("002")]
	   			ICMS_ST_SAIDA_UF_ORIGEM_DESTINO = ST_SAIDAS_NO_ESTADO,
	   			[Description("999")]
	   			ICMS_ST_SAIDA_OUTRA_UF = ST_SAIDAS_OUTRO_ESTADO,
	   		}
	   #endregion

		#region Atributes
		public string REG_001 {get { return "E116"; }}
		/// <summary>
		/// Stored as a string rather than as the enum above, so the caller picks the text to put
		/// here.
		/// </summary>
		public string COD_OR_002{get;set;}
		public decimal VL_OR_003{get;set;}
		public DateTime DT_VCTO_004{get;set;}
		public string COD_REC_005{get;set;}
		public string NUM_PROC_006{get;set;}
		public string IND_PROC_007{get;set;}
		public string PROC_008{get;set;}
		public string TXT_COMPL_009{get;set;}
		public string MES_REF_010 { get; set; }
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		 #endregion
	}

	/// <summary>
	/// Per-UF period record that owns one RegistroE210 created in the constructor; it mirrors the
	/// shape of RegistroE100.
	/// </summary>
	public class RegistroE200 {
		#region Atributes
		public string REG_001 {get { return "E200"; }}
		public string UF_002{get;set;}
		public DateTime DT_INI_003{get;set;}
		public DateTime DT_FIN_004{get;set;}
		#endregion

		#region List
		public RegistroE210 e210{get;set;}
		#endregion
		
		#region Construtor
		public RegistroE200(){
        	e210 = new RegistroE210();
		}
		#endregion

		#region QuantRegistros
		 /// <summary>
		 /// Parsed as 0 or (1 + e210.QuantRegistros), with the same precedence as in RegistroE100.
		 /// </summary>
		 public int QuantRegistros { get { return REG_001.isEmpty()?0:1 + e210.QuantRegistros; } }
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	/// <summary>
	/// Holds the decimal totals for the UF period; E220 adjustments carry subtrees, and E250
	/// obligations are leaves.
	/// </summary>
	public class RegistroE210 {
		#region Atributes
		public string REG_001 {get { return "E210"; }}
		public int IND_MOV_ST_002{get;set;}
		public decimal VL_SLD_CRED_ANT_ST_003{get;set;}
		public decimal VL_DEVOL_ST_004{get;set;}
		public decimal VL_RESSARC_ST_005{get;set;}
		public decimal VL_OUT_CRED_ST_006{get;set;}
		public decimal VL_AJ_CREDITOS_ST_007{get;set;}
		public decimal VL_RETENCAO_ST_008{get;set;}
		public decimal VL_OUT_DEB_ST_009{get;set;}
		public decimal VL_AJ_DEBITOS_ST_010{get;set;}
		public decimal VL_SLD_DEV_ANT_ST_011{get;set;}
		public decimal VL_DEDUÇÕES_ST_012{get;set;}
		public decimal VL_ICMS_RECOL_ST_013{get;set;}
		public decimal VL_SLD_CRED_ST_TRANSPORTAR_014{get;set;}
		public decimal DEB_ESP_ST_015{get;set;}
		#endregion

		#region List
		public List<RegistroE220> e220{get;set;}
		public List<RegistroE250> e250{get;set;}
		#endregion

		#region Construtor
		public RegistroE210(){
        	e220 = new List<RegistroE220>();
        	e250 = new List<RegistroE250>();
		}
		#endregion

		#region QuantRegistros
		 /// <summary>
		 /// 0 if the code is empty, otherwise 1 + the E220 subtrees + one per E250; for example,
		 /// one E220 with two E230 plus one E250 gives 1 + 3 + 1 = 5.
		 /// </summary>
		 public int QuantRegistros { get { return REG_001.isEmpty()?0:1 + e220.Sum(i => i.QuantRegistros) + e250.Sum(i => i.QuantRegistroUnico); } }
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	/// <summary>
	/// Adjustment under RegistroE210; it counts its E230 and E240 children into its own total.
	/// </summary>
	public class RegistroE220 {
		#region Atributes
		public string REG_001 {get { return "E220"; }}
		public string COD_AJ_APUR_002{get;set;}
		public string DESCR_COMPL_AJ_003{get;set;}
		public decimal VL_AJ_APUR_004{get;set;}
		#endregion

		#region List
		public List<RegistroE230> e230{get;set;}
		public List<RegistroE240> e240{get;set;}
		#endregion

		#region Construtor
		public RegistroE220(){
        	e230 = new List<RegistroE230>();
        	e240 = new List<RegistroE240>();
		}
		#endregion

		#region QuantRegistros
		 /// <summary>
		 /// E230 entries are summed through QuantRegistros and E240 entries through
		 /// QuantRegistroUnico; both give 0 or 1 per entry, so the result is 1 + number of children
		 /// when the code is set.
		 /// </summary>
		 public int QuantRegistros { get { return REG_001.isEmpty()?0:1 + e230.Sum(i => i.QuantRegistros) + e240.Sum(i => i.QuantRegistroUnico); } }
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	/// <summary>
	/// Leaf detail of RegistroE220; unlike RegistroE112, IND_PROC_004 is an int.
	/// </summary>
	public class RegistroE230 {
		#region Atributes
		public string REG_001 {get { return "E230"; }}
		public string NUM_DA_002{get;set;}
		public string NUM_PROC_003{get;set;}
		public int IND_PROC_004{get;set;}
		public string PROC_005{get;set;}
		public string TXT_COMPL_006{get;set;}
		#endregion

		#region QuantRegistros
		 /// <summary>
		 /// The two checks both test the same fixed code, so the result is the same 0 or 1 that
		 /// QuantRegistroUnico returns.
		 /// </summary>
		 public int QuantRegistros { get { return REG_001.isEmpty()?0: string.IsNullOrEmpty(REG_001)?0:1; } }
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	/// <summary>
	/// Leaf detail of RegistroE220, counted 0 or 1.
	/// </summary>
	public class RegistroE240 {
		#region Atributes
		public string REG_001 {get { return "E240"; }}
		public string COD_PART_002{get;set;}
		public string COD_MOD_003{get;set;}
		public string SER_004{get;set;}
		public int SUB_005{get;set;}
		public int NUM_DOC_006{get;set;}
		public DateTime DT_DOC_007{get;set;}
		public string COD_ITEM_008{get;set;}
		public decimal VL_AJ_ITEM_009{get;set;}
		public string CHV_DOCe_010 { get; set; }
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}

	/// <summary>
	/// Obligation leaf under RegistroE210, counted only through QuantRegistroUnico.
	/// </summary>
	public class RegistroE250 {
		#region Atributes
		public string REG_001 {get { return "E250"; }}
		public string COD_OR_002{get;set;}
		public decimal VL_OR_003{get;set;}
		public DateTime DT_VCTO_004{get;set;}
		public string COD_REC_005{get;set;}
		public string NUM_PROC_006{get;set;}
		public string IND_PROC_007{get;set;}
		public string PROC_008{get;set;}
		public string TXT_COMPL_009{get;set;}
		public string MES_REF_010 { get; set; }
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		 #endregion
	}

	/// <summary>
	/// Per-UF period record holding one RegistroE310, built in the constructor so e310 is never
	/// null on a new instance.
	/// </summary>
	public class RegistroE300 {
		#region Atributes
		public string REG_001 {get { return "E300"; }}
		public string UF_002{get;set;}
		public DateTime DT_INI_003{get;set;}
		public DateTime DT_FIN_004{get;set;}
		#endregion

		#region List
		public RegistroE310 e310{get;set;}
		#endregion
		
		#region Construtor
		public RegistroE300(){
        	e310 = new RegistroE310();
		}
		#endregion

		#region QuantRegistros
		 /// <summary>
		 /// 0 if the code is empty, otherwise 1 + e310.QuantRegistros; BlocoE sums this value for
		 /// each entry in e300.
		 /// </summary>
		 public int QuantRegistros { get { return REG_001.isEmpty()?0:1 + e310.QuantRegistros; } }
		#endregion

		#region QuantRegistroUnico
		 public int QuantRegistroUnico { get {return REG_001.isEmpty()?0:1;} }
		#endregion
	}
	#endregion
}
