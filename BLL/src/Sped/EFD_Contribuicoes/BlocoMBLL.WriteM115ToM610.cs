/*
 * Serializes SPED EFD-Contribuições block M records, from M115 through M610, into a StreamWriter,
 * one text line per record. Each writer builds a line in a new StringBuilder by appending fields
 * in ascending field-number order through the writeSPEDField extension, then writes it with
 * WriteLine. A record is written only when its REG_001 passes isNotEmpty. Parent writers (M200,
 * M210, old M210 version 4, M220, M400, M500, M510, M600, M610) write their own line before
 * calling the writers for their child records, so children land directly after their parent in the
 * file. Every writer catches exceptions and hands them to SpedBLL.customException, together with
 * the list or record it was given.
 */
using System;
using System.Collections.Generic;
using Entity.Sped.EFD_Contribuicoes;
using System.IO;
using System.Text;
using Entity;
using Util.Extensions;
namespace BLL.Sped.EFD_Contribuicoes
{
	public partial class BlocoMBLL
	{
		#region menu52
		/// <summary>
		/// Writes each M115 item on its own line and has no child writers. Items whose REG_001
		/// fails isNotEmpty are skipped, so an empty or all-blank list writes nothing. A null list
		/// makes the foreach throw, and the catch below passes that exception to customException.
		/// </summary>
		public static void writeRegistroM115(StreamWriter file, List<RegistroM115> lr)
		{
			try
			{
				foreach (RegistroM115 reg in lr)
				{
					// REG_001 is both the skip test and field 001 of the line, so a blank code
					// means the item produces no line at all.
					if (reg.REG_001.isNotEmpty())
					{
						// A new builder for each item keeps exactly one record per output line;
						// sharing one across items would run records together.
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						// Fields 002 to 009 pass false as a second argument to writeSPEDField,
						// unlike field 001. What that option changes is defined by the extension,
						// so copy each field's argument exactly when adding or moving fields.
						lineSped.writeSPEDField(reg.DET_VALOR_AJ_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.CST_PIS_003, false);//003 - NUM
						lineSped.writeSPEDField(reg.DET_BC_CRED_004, false);//004 - NUM
						lineSped.writeSPEDField(reg.DET_ALIQ_005, false);//005 - NUM
						lineSped.writeSPEDField(reg.DT_OPER_AJ_006, false);//006 - DATE
						lineSped.writeSPEDField(reg.DESC_AJ_007, false);//007 - TEXT
						lineSped.writeSPEDField(reg.COD_CTA_008, false);//008 - TEXT
						lineSped.writeSPEDField(reg.INFO_COMPL_009, false);//009 - TEXT

						// WriteLine runs only after every field has been appended. If formatting
						// any field throws, no partial line reaches the file for this item.
						file.WriteLine(lineSped.ToString());
					}
				}
			}
			catch (Exception e)
			{
				// Reaching the catch ends the loop, so items after the failing one in this list
				// are not written by this call.
				SpedBLL.customException(lr, e);
			}
		}//M115
		/// <summary>
		/// Writes the single M200 record, then its child lists in a fixed order: M205, M210 and the
		/// version-4 M210 list. It takes one record rather than a list, so a null reg throws on
		/// REG_001 and goes to the catch.
		/// </summary>
		public static void writeRegistroM200(StreamWriter file, RegistroM200 reg)
		{
			try
			{
				// The child calls sit inside this branch, so a blank REG_001 suppresses this line
				// and all of its children.
				if (reg.REG_001.isNotEmpty())
				{
					var lineSped = new StringBuilder();

					lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
					// The numeric fields here use the one-argument form of writeSPEDField, unlike
					// the false-option calls in M115.
					lineSped.writeSPEDField(reg.VL_TOT_CONT_NC_PER_002);//002 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CRED_DESC_003);//003 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CRED_DESC_ANT_004);//004 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CONT_NC_DEV_005);//005 - NUM
					lineSped.writeSPEDField(reg.VL_RET_NC_006);//006 - NUM
					lineSped.writeSPEDField(reg.VL_OUT_DED_NC_007);//007 - NUM
					lineSped.writeSPEDField(reg.VL_CONT_NC_REC_008);//008 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CONT_CUM_PER_009);//009 - NUM
					lineSped.writeSPEDField(reg.VL_RET_CUM_010);//010 - NUM
					lineSped.writeSPEDField(reg.VL_OUT_DED_CUM_011);//011 - NUM
					lineSped.writeSPEDField(reg.VL_CONT_CUM_REC_012);//012 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CONT_REC_013);//013 - NUM

					// The parent line has to be written before the child calls so the children
					// follow it in the file.
					file.WriteLine(lineSped.ToString());

					// Each child writer has its own try/catch, so a failure inside one is caught
					// by that writer's handler first.
					writeRegistroM205(file, reg.M205);
					writeRegistroM210(file, reg.M210);
					// Both the current M210 list and the version-4 list are written. Either may be
					// empty; if both hold items, both sets appear, current list first.
					writeOldRegistroM210Ver4(file, reg.OldM210Ver4);
				}
			}
			catch (Exception e)
			{
				// This method passes the single record to customException, where the list writers
				// pass their whole list.
				SpedBLL.customException(reg, e);
			}
		}//M200
		#region M205|M210
		/// <summary>
		/// Writes M205 items with four fields and no children. Only field 003 takes the false
		/// option; fields 002 and 004 use the one-argument form.
		/// </summary>
		public static void writeRegistroM205(StreamWriter file, List<RegistroM205> lr)
		{
			try
			{
				foreach (RegistroM205 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.NUM_CAMPO_002);//002 - NUM
						lineSped.writeSPEDField(reg.COD_REC_003, false);//003 - NUM
						lineSped.writeSPEDField(reg.VL_DEBITO_004);//004 - NUM

						file.WriteLine(lineSped.ToString());
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M205
		/// <summary>
		/// Writes each M210 item followed immediately by its M211, M215, M220 and M230 children.
		/// Each item's children therefore appear between it and the next M210 line.
		/// </summary>
		public static void writeRegistroM210(StreamWriter file, List<RegistroM210> lr)
		{
			try
			{
				foreach (RegistroM210 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();
						
						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.COD_CONT_002);//002 - NUM
						lineSped.writeSPEDField(reg.VL_REC_BRT_003);//003 - NUM
						lineSped.writeSPEDField(reg.VL_BC_CONT_004);//004 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_ACRESC_BC_PIS_005);//005 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_REDUC_BC_PIS_006);//006 - NUM
						lineSped.writeSPEDField(reg.VL_BC_CONT_AJUS_007);//007 - NUM
						lineSped.writeSPEDField(reg.ALIQ_PIS_008);//008 - NUM
						lineSped.writeSPEDField(reg.QUANT_BC_PIS_009);//009 - NUM
						lineSped.writeSPEDField(reg.ALIQ_PIS_QUANT_010);//010 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_APUR_011);//011 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_ACRES_012);//012 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_REDUC_013);//013 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_DIFER_014);//014 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_DIFER_ANT_015);//015 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_PER_016);//016 - NUM

						file.WriteLine(lineSped.ToString());

						// M211 is passed as one record, not a list, and writeRegistroM211 skips it
						// when its REG_001 is blank.
						writeRegistroM211(file, reg.M211);
						writeRegistroM215(file, reg.M215);
						writeRegistroM220(file, reg.M220);
						// The calls run in this order for every written item, so the order of
						// these lines fixes the child order in the file.
						writeRegistroM230(file, reg.M230);
					}
				}
			}
			catch (Exception e)
			{
				// An exception in one item stops the remaining M210 items and their children from
				// being written here.
				SpedBLL.customException(lr, e);
			}
		}//M210
		/// <summary>
		/// Follows the same flow as writeRegistroM210 for the version-4 layout. That layout has 13
		/// fields instead of 16 and writes no M215 children.
		/// </summary>
		public static void writeOldRegistroM210Ver4(StreamWriter file, List<OldRegistroM210Ver4> lr)
		{
			try
			{
				foreach (OldRegistroM210Ver4 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();
						
						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						// Field 002 passes 0 instead of nothing or false. The int argument selects
						// a different writeSPEDField overload than the one used for field 002 of
						// the current M210.
						lineSped.writeSPEDField(reg.COD_CONT_002, 0);//002 - NUM
						lineSped.writeSPEDField(reg.VL_REC_BRT_003);//003 - NUM
						lineSped.writeSPEDField(reg.VL_BC_CONT_004);//004 - NUM
						lineSped.writeSPEDField(reg.ALIQ_PIS_005);//005 - NUM
						lineSped.writeSPEDField(reg.QUANT_BC_PIS_006);//006 - NUM
						lineSped.writeSPEDField(reg.ALIQ_PIS_QUANT_007);//007 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_APUR_008);//008 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_ACRES_009);//009 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_REDUC_010);//010 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_DIFER_011);//011 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_DIFER_ANT_012);//012 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_PER_013);//013 - NUM

						file.WriteLine(lineSped.ToString());

						// Child order here is M211, M220, M230, the same as writeRegistroM210
						// without the M215 step.
						writeRegistroM211(file, reg.M211);
						writeRegistroM220(file, reg.M220);
						writeRegistroM230(file, reg.M230);
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M210 versão 4
		#endregion M205|M210
		#region M211
		/// <summary>
		/// Writes a single M211 record rather than a list, and has no children. All five value
		/// fields take the false option.
		/// </summary>
		public static void writeRegistroM211(StreamWriter file, RegistroM211 reg)
		{
			try
			{
				// A blank REG_001 writes nothing; a null reg throws here and goes to the catch.
				if (reg.REG_001.isNotEmpty())
				{
					var lineSped = new StringBuilder();

					lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
					lineSped.writeSPEDField(reg.IND_TIP_COOP_002 , false);//002 - NUM
					lineSped.writeSPEDField(reg.VL_BC_CONT_ANT_EXC_COOP_003, false);//003 - NUM
					lineSped.writeSPEDField(reg.VL_EXC_COOP_GER_004, false);//004 - NUM
					lineSped.writeSPEDField(reg.VL_EXC_ESP_COOP_005, false);//005 - NUM
					lineSped.writeSPEDField(reg.VL_BC_CONT_006, false);//006 - NUM

					file.WriteLine(lineSped.ToString());
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(reg, e);
			}
		}//M211
		#endregion M211
		#region M215
		/// <summary>
		/// Writes M215 items with no children. Every field after 001 takes the false option.
		/// </summary>
		public static void writeRegistroM215(StreamWriter file, List<RegistroM215> lr)
		{
			try
			{
				foreach (RegistroM215 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.IND_AJ_BC_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.VL_AJ_BC_003, false);//003 - NUM
						lineSped.writeSPEDField(reg.COD_AJ_BC_004, false);//004 - NUM
						lineSped.writeSPEDField(reg.NUM_DOC_005, false);//005 - NUM
						lineSped.writeSPEDField(reg.DESCR_AJ_BC_006, false);//006 - NUM
						lineSped.writeSPEDField(reg.DT_REF_007, false);//007 - NUM
						lineSped.writeSPEDField(reg.COD_CTA_008, false);//008 - NUM
						lineSped.writeSPEDField(reg.CNPJ_009, false);//009 - NUM
						lineSped.writeSPEDField(reg.INFO_COMPL_010, false);//010 - NUM

						file.WriteLine(lineSped.ToString());
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M215
		#endregion M215
		#region M220
		/// <summary>
		/// Writes each M220 item and then its M225 list, so M225 lines sit directly under the M220
		/// that owns them.
		/// </summary>
		public static void writeRegistroM220(StreamWriter file, List<RegistroM220> lr)
		{
			try
			{
				foreach (RegistroM220 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.IND_AJ_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.VL_AJ_003, false);//003 - NUM
						lineSped.writeSPEDField(reg.COD_AJ_004, false);//004 - NUM
						lineSped.writeSPEDField(reg.NUM_DOC_005, false);//005 - NUM
						lineSped.writeSPEDField(reg.DESCR_AJ_006, false);//006 - NUM
						lineSped.writeSPEDField(reg.DT_REF_007, false);//007 - NUM

						file.WriteLine(lineSped.ToString());

						// This call is made for each item inside the REG_001 check, so a skipped
						// M220 also drops its M225 children.
						writeRegistroM225(file, reg.M225);
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M220
		#region M225
		/// <summary>
		/// Writes M225 items, the leaves of the M220 branch. The field set matches
		/// writeRegistroM115 field for field, including the false option on every field after 001.
		/// </summary>
		public static void writeRegistroM225(StreamWriter file, List<RegistroM225> lr)
		{
			try
			{
				foreach (RegistroM225 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.DET_VALOR_AJ_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.CST_PIS_003, false);//003 - NUM
						lineSped.writeSPEDField(reg.DET_BC_CRED_004, false);//004 - NUM
						lineSped.writeSPEDField(reg.DET_ALIQ_005, false);//005 - NUM
						lineSped.writeSPEDField(reg.DT_OPER_AJ_006, false);//006 - NUM
						lineSped.writeSPEDField(reg.DESC_AJ_007, false);//007 - NUM
						lineSped.writeSPEDField(reg.COD_CTA_008, false);//008 - NUM
						lineSped.writeSPEDField(reg.INFO_COMPL_009, false);//009 - NUM

						file.WriteLine(lineSped.ToString());
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M225
		#endregion M225
		#endregion M220
		#region M230
		/// <summary>
		/// Writes M230 items with seven fields and no children. Fields 002 to 007 take the false
		/// option.
		/// </summary>
		public static void writeRegistroM230(StreamWriter file, List<RegistroM230> lr)
		{
			try
			{
				foreach (RegistroM230 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.CNPJ_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.VL_VEND_003, false);//003 - NUM
						lineSped.writeSPEDField(reg.VL_NAO_RECEB_004, false);//004 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_DIF_005, false);//005 - NUM
						lineSped.writeSPEDField(reg.VL_CRED_DIF_006, false);//006 - NUM
						lineSped.writeSPEDField(reg.COD_CRED_007, false);//007 - NUM
						
						file.WriteLine(lineSped.ToString());
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M230
		#endregion M230
		#region M300
		/// <summary>
		/// Writes M300 items as a flat list with no child writers. Fields 002 to 008 take the false
		/// option.
		/// </summary>
		public static void writeRegistroM300(StreamWriter file, List<RegistroM300> lr)
		{
			try
			{
				foreach (RegistroM300 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.COD_CONT_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_APUR_DIFER_003, false);//003 - NUM
						lineSped.writeSPEDField(reg.NAT_CRED_DESC_004, false);//004 - NUM
						lineSped.writeSPEDField(reg.VL_CRED_DESC_DIFER_005, false);//005 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_DIFER_ANT_006, false);//006 - NUM
						lineSped.writeSPEDField(reg.PER_APUR_007, false);//007 - NUM
						lineSped.writeSPEDField(reg.DT_RECEB_008, false);//008 - NUM
						
						file.WriteLine(lineSped.ToString());
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M300
		#endregion M300
		#region M350
		/// <summary>
		/// Writes the single M350 record. Like writeRegistroM200 it takes one record, but it has no
		/// children.
		/// </summary>
		public static void writeRegistroM350(StreamWriter file, RegistroM350 reg)
		{
			try
			{
				if (reg.REG_001.isNotEmpty())
				{
					var lineSped = new StringBuilder();

					lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
					lineSped.writeSPEDField(reg.VL_TOT_FOL_002, false);//002 - NUM
					lineSped.writeSPEDField(reg.VL_EXC_BC_003, false);//003 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_BC_004, false);//004 - NUM
					lineSped.writeSPEDField(reg.ALIQ_PIS_FOL_005, false);//005 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CONT_FOL_006, false);//006 - NUM
					
					file.WriteLine(lineSped.ToString());
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(reg, e);
			}
		}//M350
		#endregion M350
		#region M400|M410
		/// <summary>
		/// Writes each M400 item followed by its M410 list. Field 003 uses the one-argument form,
		/// while the other fields after 001 take false.
		/// </summary>
		public static void writeRegistroM400(StreamWriter file, List<RegistroM400> lr)
		{
			try
			{
				foreach (RegistroM400 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.CST_PIS_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.VL_TOT_REC_003);//003 - NUM
						lineSped.writeSPEDField(reg.COD_CTA_004, false);//004 - NUM
						lineSped.writeSPEDField(reg.DESC_COMPL_005, false);//005 - NUM
										
						file.WriteLine(lineSped.ToString());

						// A skipped M400 item also drops its M410 children, because this call is
						// inside the REG_001 check.
						writeRegistroM410(file, reg.M410);
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M400
		/// <summary>
		/// Writes M410 items, the leaves under M400. It uses the same argument pattern as M400: the
		/// value at field 003 has no option, and the other fields take false.
		/// </summary>
		public static void writeRegistroM410(StreamWriter file, List<RegistroM410> lr)
		{
			try
			{
				foreach (RegistroM410 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.NAT_REC_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.VL_REC_003);//003 - NUM
						lineSped.writeSPEDField(reg.COD_CTA_004, false);//004 - NUM
						lineSped.writeSPEDField(reg.DESC_COMPL_005, false);//005 - NUM
										
						file.WriteLine(lineSped.ToString());
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M410
		#endregion M400|M410
		#region M500|M510
		/// <summary>
		/// Writes each M500 item, then its M505 and M510 lists in that order. Fields 003 and 013
		/// pass 0, which selects the int overload also used by field 002 of the version-4 M210.
		/// Field 002 takes false, and the remaining values use the one-argument form.
		/// </summary>
		public static void writeRegistroM500(StreamWriter file, List<RegistroM500> lr)
		{
			try
			{
				foreach (RegistroM500 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.COD_CRED_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.IND_CRED_ORI_003, 0);//003 - NUM
						lineSped.writeSPEDField(reg.VL_BC_COFINS_004);//004 - NUM
						lineSped.writeSPEDField(reg.ALIQ_COFINS_005);//005 - NUM
						lineSped.writeSPEDField(reg.QUANT_BC_COFINS_006);//006 - NUM
						lineSped.writeSPEDField(reg.ALIQ_COFINS_QUANT_007);//007 - NUM
						lineSped.writeSPEDField(reg.VL_CRED_008);//008 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_ACRES_009);//009 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_REDUC_010);//010 - NUM
						lineSped.writeSPEDField(reg.VL_CRED_DIFER_011);//011 - NUM
						lineSped.writeSPEDField(reg.VL_CRED_DISP_012);//012 - NUM
						lineSped.writeSPEDField(reg.IND_DESC_CRED_013, 0);//013 - NUM
						lineSped.writeSPEDField(reg.VL_CRED_DESC_014);//014 - NUM
						lineSped.writeSPEDField(reg.SLD_CRED_015);//015 - NUM
										
						file.WriteLine(lineSped.ToString());

						// For each M500 item, all of its M505 lines come before its M510 lines.
						writeRegistroM505(file, reg.M505);
						writeRegistroM510(file, reg.M510);
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M500
		#region M505
		/// <summary>
		/// Writes M505 items, a leaf list under M500. The base and quantity values use the
		/// one-argument form; fields 002, 003 and 010 take false.
		/// </summary>
		public static void writeRegistroM505(StreamWriter file, List<RegistroM505> lr)
		{
			try
			{
				foreach (RegistroM505 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.NAT_BC_CRED_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.CST_COFINS_003, false);//003 - NUM
						lineSped.writeSPEDField(reg.VL_BC_COFINS_TOT_004);//004 - NUM
						lineSped.writeSPEDField(reg.VL_BC_COFINS_CUM_005);//005 - NUM
						lineSped.writeSPEDField(reg.VL_BC_COFINS_NC_006);//006 - NUM
						lineSped.writeSPEDField(reg.VL_BC_COFINS_007);//007 - NUM
						lineSped.writeSPEDField(reg.QUANT_BC_COFINS_TOT_008);//008 - NUM
						lineSped.writeSPEDField(reg.QUANT_BC_COFINS_009);//009 - NUM
						lineSped.writeSPEDField(reg.DESC_CRED_010, false);//010 - NUM
										
						file.WriteLine(lineSped.ToString());
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M505
		#endregion M505
		#region M510
		/// <summary>
		/// Writes each M510 item followed by its M515 list, with the same layout and nesting as the
		/// M220 and M225 pair.
		/// </summary>
		public static void writeRegistroM510(StreamWriter file, List<RegistroM510> lr)
		{
			try
			{
				foreach (RegistroM510 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

                        lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
                        lineSped.writeSPEDField(reg.IND_AJ_002, false);//002 - NUM
                        lineSped.writeSPEDField(reg.VL_AJ_003, false);//003 - NUM
                        lineSped.writeSPEDField(reg.COD_AJ_004, false);//004 - NUM
                        lineSped.writeSPEDField(reg.NUM_DOC_005, false);//005 - NUM
                        lineSped.writeSPEDField(reg.DESCR_AJ_006, false);//006 - NUM
                        lineSped.writeSPEDField(reg.DT_REF_007, false);//007 - NUM
                        
						file.WriteLine(lineSped.ToString());

						// A skipped M510 item also drops its M515 children, because this call is
						// inside the REG_001 check.
						writeRegistroM515(file, reg.M515);
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M510
		#region M515
		/// <summary>
		/// Writes M515 items. The field set matches writeRegistroM225 except that field 003 holds
		/// CST_COFINS.
		/// </summary>
		public static void writeRegistroM515(StreamWriter file, List<RegistroM515> lr)
		{
			try
			{
				foreach (RegistroM515 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.DET_VALOR_AJ_002, false);//002 - NUM
						lineSped.writeSPEDField(reg.CST_COFINS_003, false);//003 - NUM
						lineSped.writeSPEDField(reg.DET_BC_CRED_004, false);//004 - NUM
						lineSped.writeSPEDField(reg.DET_ALIQ_005, false);//005 - NUM
						lineSped.writeSPEDField(reg.DT_OPER_AJ_006, false);//006 - NUM
						lineSped.writeSPEDField(reg.DESC_AJ_007, false);//007 - NUM
						lineSped.writeSPEDField(reg.COD_CTA_008, false);//008 - NUM
						lineSped.writeSPEDField(reg.INFO_COMPL_009, false);//009 - NUM

						file.WriteLine(lineSped.ToString());
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M515
		#endregion M515
		#endregion M510
		#endregion M500|M510
		#region M600|M610
		/// <summary>
		/// Writes the single M600 record, then M605, M610 and the version-4 M610 list. It uses the
		/// same 13-field layout and child order as writeRegistroM200.
		/// </summary>
		public static void writeRegistroM600(StreamWriter file, RegistroM600 reg)
		{
			try
			{
				// As in M200, a blank REG_001 here suppresses the M600 line and every child list.
				if (reg.REG_001.isNotEmpty())
				{
					var lineSped = new StringBuilder();

					lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
					lineSped.writeSPEDField(reg.VL_TOT_CONT_NC_PER_002);//002 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CRED_DESC_003);//003 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CRED_DESC_ANT_004);//004 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CONT_NC_DEV_005);//005 - NUM
					lineSped.writeSPEDField(reg.VL_RET_NC_006);//006 - NUM
					lineSped.writeSPEDField(reg.VL_OUT_DED_NC_007);//007 - NUM
					lineSped.writeSPEDField(reg.VL_CONT_NC_REC_008);//008 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CONT_CUM_PER_009);//009 - NUM
					lineSped.writeSPEDField(reg.VL_RET_CUM_010);//010 - NUM
					lineSped.writeSPEDField(reg.VL_OUT_DED_CUM_011);//011 - NUM
					lineSped.writeSPEDField(reg.VL_CONT_CUM_REC_012);//012 - NUM
					lineSped.writeSPEDField(reg.VL_TOT_CONT_REC_013);//013 - NUM

					file.WriteLine(lineSped.ToString());

					writeRegistroM605(file, reg.M605);
					writeRegistroM610(file, reg.M610);
					// Both M610 lists are written, current list first; either may be empty.
					writeOldRegistroM610Ver4(file, reg.OldM610Ver4);
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(reg, e);
			}
		}//M600
		#region M605
		/// <summary>
		/// Writes M605 items with the same fields and argument pattern as writeRegistroM205.
		/// </summary>
		public static void writeRegistroM605(StreamWriter file, List<RegistroM605> lr)
		{
			try
			{
				foreach (RegistroM605 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();
						
						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.NUM_CAMPO_002);//002 - NUM
						lineSped.writeSPEDField(reg.COD_REC_003, false);//003 - NUM
						lineSped.writeSPEDField(reg.VL_DEBITO_004);//004 - NUM
										
						file.WriteLine(lineSped.ToString());
					}
				}
			}
			catch (Exception e)
			{
				SpedBLL.customException(lr, e);
			}
		}//M605
		#endregion M605
		#region M610|M611|M615|M620|M630
		/// <summary>
		/// Writes each M610 item, then its M611, M615, M620 and M630 children, in the same order
		/// writeRegistroM210 uses. The 16 fields follow the M210 layout with COFINS values in place
		/// of PIS.
		/// </summary>
		public static void writeRegistroM610(StreamWriter file, List<RegistroM610> lr)
		{
			try
			{
				foreach (RegistroM610 reg in lr)
				{
					if (reg.REG_001.isNotEmpty())
					{
						var lineSped = new StringBuilder();

						lineSped.writeSPEDField(reg.REG_001);//001 - TEXTO FIXO
						lineSped.writeSPEDField(reg.COD_CONT_002);//002 - NUM
						lineSped.writeSPEDField(reg.VL_REC_BRT_003);//003 - NUM
						lineSped.writeSPEDField(reg.VL_BC_CONT_004);//004 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_ACRES_BC_COFINS_005);//005 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_ACRES_BC_COFINS_006);//006 - NUM
						lineSped.writeSPEDField(reg.VL_BC_CONT_AJUS_007);//007 - NUM
						lineSped.writeSPEDField(reg.ALIQ_COFINS_008);//008 - NUM
						lineSped.writeSPEDField(reg.QUANT_BC_COFINS_009);//009 - NUM
						lineSped.writeSPEDField(reg.ALIQ_COFINS_QUANT_010);//010 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_APUR_011);//011 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_ACRES_012);//012 - NUM
						lineSped.writeSPEDField(reg.VL_AJUS_REDUC_013);//013 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_DIFER_014);//014 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_DIFER_ANT_015);//015 - NUM
						lineSped.writeSPEDField(reg.VL_CONT_PER_016);//016 - NUM

						file.WriteLine(lineSped.ToString());
																
						// The child writers run only for items that passed the REG_001 check, one
						// after another in this order.
						writeRegistroM611(file, reg.M611);
						writeRegistroM615(file, reg.M615);
						writeRegistroM620(file, reg.M620);
						writeRegistroM630(file, reg.M630);
					}
				}
			}
			catch (Exception e)
			{
				// An exception in one M610 item stops the remaining items and their children from
				// being written by this call.
				SpedBLL.customException(lr, e);
			}
		}//M610
		#endregion M610|M611|M615|M620|M630
		#endregion M600|M610
	}
}
#endregion
