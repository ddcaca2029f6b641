/*
 * Builds and runs a grouped SQL query that totals product movement values per CFOP and per fiscal
 * document for one branch, movement type and document model, then returns the rows sorted by date.
 * The method fills the select, join, where, param and groupby members of a MovimentoDAL in that
 * order before calling its report listing. The where text and the parameter list grow together, so
 * every placeholder a filter adds needs a parameter with the matching name. TipoData chooses the
 * date filter and Status chooses the status filter.
 */
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Exceptions;
using DAL.DataRecords;
using DAL;
using Util.Extensions;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using DevExpress.XtraReports.UI;
using DALCore.Databases;
using System.Security.Cryptography;
using ApiStock;
using ApiStock.Models;
using Entity.Parameters.Reports;
using ApiCcmPedido;
using ApiMercos;
using Newtonsoft.Json;
using ApiIfood;
using System.Windows.Forms;

namespace BLL
{
	public partial class MovimentoBLL
	{
		/// <summary>
		/// Throws ExceptionFP before any query runs when ModeloDfe is not NFe, NFCe, CFe or NFSe.
		/// The caller's parameter object is changed: its end date is rewritten in place.
		/// </summary>
		public static List<Rel_Vendas_PorCFOP> listVendasByCfop(RelNfePorCfopParameter parameter)
		{
			var db = new MovimentoDAL();
			// The product data record must be assigned before the SqlField lambdas below read its
			// columns.
			db.tbl.Movimento_ProdutoDR = new Movimento_ProdutoDR();


			// Passes the end date through endOfDay and stores it back on the caller's parameter,
			// so every BETWEEN filter below uses that value.
			parameter.ReportBase.DateRange.EndDate = parameter.ReportBase.DateRange.EndDate.endOfDay();
			// Status values for which the authorization-date filter also accepts notes found
			// through their emission date.
			List<int> ListStatus = new List<int>() { 0, 2, 4, 5 };

			// Every column except the summed Valor_Final is a grouping key. The result therefore
			// has one row per combination of CFOP, movement, note fields and tax regime. The
			// group-by list set at the end must cover these same columns.
			db.select =
				$"{SqlField.get<int>(() => db.tbl.Movimento_ProdutoDR.CFOP)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.Movimento_ProdutoDR.Movimento__Ide)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.Movimento_ProdutoDR.Tipo)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.Data)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.NFeDR.Data_Emissao)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.NFeDR.Data_Autorizacao)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.Sequencia)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.NFeDR.Chave_Acesso)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.NFeDR.Numero_Nota)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.NFeDR.Protocolo_Autorizacao)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.Filial__Codigo)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.NFeDR.Modelo)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.NFeDR.Cancelado)}," + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.NFeDR.Inutilizada)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.NFeDR.Codigo_Status)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.NFeDR.Tipo_Emissao)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.Movimento_ProdutoDR.ICMS_CST)}, " + Environment.NewLine +
				$"{SqlField.get<int>(() => db.tbl.Movimento_ProdutoDR.CSOSN)}," + Environment.NewLine +
                $"{SqlField.get<int>(() => db.tbl.FilialDR.RegimeTributario)}," + Environment.NewLine +
				$"SUM({SqlField.tableAndField<int>(() => db.tbl.Movimento_ProdutoDR.Valor_Final)}) AS {SqlField.asTableAndField<int>(() => db.tbl.Movimento_ProdutoDR.Valor_Final)}";

			// The model decides which identifier column on the movement links to the note table,
			// so only notes of that model are joined.
			if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.NFe))
				db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.NFe_Identificador, () => db.tbl.NFeDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
			else if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.NFCe))
				db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.NFCe_Identificador, () => db.tbl.NFeDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
			else if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.CFe))
				db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.CFeIdentificador, () => db.tbl.NFeDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
			else if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.NFSe))
				db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.NFSeIdentificador, () => db.tbl.NFeDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
			else
				throw new ExceptionFP("Não foi possível definir o modelo da nota");

			// Appended after the model join. The branch join supplies RegimeTributario for the
			// select.
			db.join +=
				SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, "") + Environment.NewLine +
				SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.FilialDR.TABLE_ALIAS, () => db.tbl.Filial__Codigo, () => db.tbl.FilialDR.Codigo, "");

			// Base filter on branch, product movement type and note model. Its three placeholders
			// are bound by the list created next.
			db.where = $"({SqlFilter.equal<int>(() => db.tbl.Filial__Codigo)}" + Environment.NewLine +
					   $"           AND {SqlFilter.equal<int>(() => db.tbl.Movimento_ProdutoDR.Tipo)} " + Environment.NewLine +
					   $"           AND {SqlFilter.equal<int>(() => db.tbl.NFeDR.Modelo)}) ";
			// The movement type is bound as its description text in a VarChar, and the model as
			// its integer value.
			db.param = new List<SqlParameter>()
			{
				SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
				SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Movimento_ProdutoDR.Tipo), System.Data.SqlDbType.VarChar, parameter.TipoMovimento.toStringDescription()),
				SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Modelo), System.Data.SqlDbType.Int, parameter.ModeloDfe.toInt())
			};
			// A TipoData value outside these three cases adds no date filter, so the date range is
			// then ignored.
			switch (parameter.TipoData)
			{
				case Movimento_NFe.TIPO_DATA_RELATORIO.DATA_EMISSAO_NF:
					db.where += $" AND ({SqlFilter.between<int>(() => db.tbl.Data)})";
					db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "IN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
					db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "FN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));

					break;
				case Movimento_NFe.TIPO_DATA_RELATORIO.DATA_AUTORIZACAO:
					// For statuses 0, 2, 4 and 5, a note is kept if its authorization date is in
					// range. It is also kept if its emission date is in range and its
					// authorization date equals Util.Tool.getDefaultDateTime(). For example, with
					// Status 4, a note emitted inside the range whose Data_Autorizacao holds that
					// default value is included.
					if (ListStatus.Contains(parameter.Status))
					{
						db.where += $" AND ({SqlFilter.between<int>(() => db.tbl.NFeDR.Data_Autorizacao)} " + Environment.NewLine +
							$"                OR ({SqlFilter.between<int>(() => db.tbl.NFeDR.Data_Emissao)} AND {SqlFilter.equal<int>(() => db.tbl.NFeDR.Data_Autorizacao)}))";

						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Data_Autorizacao, "IN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Data_Autorizacao, "FN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));

						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Data_Emissao, "IN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Data_Emissao, "FN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));

						// This unsuffixed parameter binds the equality test on Data_Autorizacao in
						// the OR branch above.
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Data_Autorizacao, null, null), System.Data.SqlDbType.DateTime, Util.Tool.getDefaultDateTime()));
					}
					else
					{
						// Statuses 1 and 3, and any other value outside the list, require the
						// authorization date itself to fall in the range.
						db.where += $" AND ({SqlFilter.between<int>(() => db.tbl.NFeDR.Data_Autorizacao)})";
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Data_Autorizacao, "IN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Data_Autorizacao, "FN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
					}
					break;
				case Movimento_NFe.TIPO_DATA_RELATORIO.DATA_EMISSAO:
					db.where += $" AND ({SqlFilter.between<int>(() => db.tbl.NFeDR.Data_Emissao)})";
					db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Data_Emissao, "IN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
					db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Data_Emissao, "FN", null), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));

					break;

			}
			// Status 0 adds no status filter. Values above 5 pass this test but match no case, so
			// they add nothing either.
			if (parameter.Status > 0)
			{
				// One code list serves two cases: Denegado requires the status code to be in it
				// and Offline requires it not to be.
				var Denegada = new List<int>() { 110, 301, 302, 303 };

				switch (parameter.Status)
				{
					case 1: //Cancelado
						db.where += $" AND ({SqlFilter.equal<int>(() => db.tbl.NFeDR.Cancelado)})";
						// Bit parameters here are given as strings, such as "True" or the text of
						// false.
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Cancelado), System.Data.SqlDbType.Bit, "True"));

						break;
					case 2: //Inutilizado
						db.where += $" AND ({SqlFilter.equal<int>(() => db.tbl.NFeDR.Inutilizada)})";
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Inutilizada), System.Data.SqlDbType.Bit, "True"));

						break;
					case 3: //Denegado
						// inForInt writes the code list into the SQL text, so only the Cancelado
						// placeholder needs a parameter.
						db.where += $" AND (({SqlFilter.inForInt<int>(() => db.tbl.NFeDR.Codigo_Status, Denegada)}) " + Environment.NewLine +
							$"                        AND {SqlFilter.equal<int>(() => db.tbl.NFeDR.Cancelado)})";
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Cancelado), System.Data.SqlDbType.Bit, false.ToString()));

						break;
					case 4: //Offline
						// Keeps offline-contingency notes that are neither in the code list nor
						// marked Inutilizada.
						db.where += $" AND ({SqlFilter.equal<int>(() => db.tbl.NFeDR.Tipo_Emissao)} " + Environment.NewLine +
							$"                        AND {SqlFilter.notInForInt<int>(() => db.tbl.NFeDR.Codigo_Status, Denegada)} " + Environment.NewLine +
							$"                        AND {SqlFilter.equal<int>(() => db.tbl.NFeDR.Inutilizada)})";
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Tipo_Emissao), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.ContingenciaOffLine.toInt()));
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Inutilizada), System.Data.SqlDbType.Bit, false.ToString()));

						break;
					case 5: //Pendente
						// Keeps notes with status code 0, a number above 0, an emission type other
						// than offline contingency, and not marked Inutilizada. This reuses the
						// Tipo_Emissao and Inutilizada parameter names from case 4, which does not
						// clash because only one case runs.
						db.where += $" AND ({SqlFilter.equal<int>(() => db.tbl.NFeDR.Codigo_Status)} " + Environment.NewLine +
							$"                        AND {SqlFilter.greater<int>(() => db.tbl.NFeDR.Numero_Nota)} " + Environment.NewLine +
							$"                        AND {SqlFilter.notEqual<int>(() => db.tbl.NFeDR.Tipo_Emissao)} " + Environment.NewLine +
							$"                        AND {SqlFilter.equal<int>(() => db.tbl.NFeDR.Inutilizada)})";
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Codigo_Status), System.Data.SqlDbType.Int, 0));
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Numero_Nota), System.Data.SqlDbType.Int, 0));
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Tipo_Emissao), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.ContingenciaOffLine.toInt()));
						db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFeDR.Inutilizada), System.Data.SqlDbType.Bit, false.ToString()));

						break;
				}
			}

			// The grouping columns come from a DAL helper and must match the non-aggregated select
			// list above. If the helper returns null, an empty string is used instead.
			db.groupby = db.tbl.allFieldsTableAndFieldRelVendasPorCfop() ?? "";
			// Sorting by Data happens in memory after the rows are read, not in the SQL.
			return db.listRelVendasPorCfop().OrderBy(i => i.Data).ToList();

		}


	}

}
