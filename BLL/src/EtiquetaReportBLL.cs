/*
 * Reads and writes label report records through EtiquetaReportDAL. Each query is built by setting
 * where text, adding a matching named parameter for every filter field, then calling exists, get,
 * list or delete. save is the single write path: it stamps the id and change time, validates, then
 * inserts or updates depending on whether the id is already stored. The Transaction variants first
 * check permission, then wrap the work and a log entry in a DbHelper transaction, rolling back and
 * rethrowing on any exception. Reads skip records whose Status is EXCLUIDO, and delete behaviour
 * switches on Login.get.BridgeOn.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DevExpress.XtraReports.UI;
using Entity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Util.Exceptions;
using Util.Extensions;
using static Entity.EtiquetaReport;
using static Util.Enumerators.Registro;

namespace BLL {

	public class EtiquetaReportBLL {

		/// <summary>
		/// Rules run in order and the first failure throws ExceptionFP, so the name-duplicate query
		/// only runs once the name is non-empty.
		/// </summary>
		static void isValid(Entity.EtiquetaReport o) {

			if (o.Nome.isEmpty())
				throw new ExceptionFP("O nome da etiqueta é obrigatório");

			if (verificaNomeExistente(o))
				throw new ExceptionFP("Já existe outra etiqueta com este nome");

			if (o.Report == null || o.Report.Length.isZero())
				throw new ExceptionFP("Selecione um report para a etiqueta");

			// A Tipo equal to PADRAO counts as no type chosen.
			if (o.Tipo.Equals(Entity.EtiquetaReport.TIPO.PADRAO.toInt()))
				throw new ExceptionFP("Tipo de etiqueta é obrigatório");

		}

		/**
		 * val se nao existe
		 */
		public static Boolean valNotExists(Entity.EtiquetaReport obj) {
			DAL.EtiquetaReportDAL db = new DAL.EtiquetaReportDAL();
			// Matches on Ide alone, whatever the Status, so a soft-deleted row still counts as
			// existing.
			db.where = @"(" + SqlFilter.equal(() => db.tbl.Ide) + @")";
			db.param.Add(obj.Ide.@sql(db.p(f => f.Ide)));
			return db.notExists();
		}

		static Boolean verificaNomeExistente(Entity.EtiquetaReport o) {
			DAL.EtiquetaReportDAL db = new DAL.EtiquetaReportDAL();
			// True only when a different, non-deleted record has the same Nome, so re-saving a
			// record under its own name passes.
			db.where = @"(" + SqlFilter.notEqual(() => db.tbl.Ide) + @" AND " + SqlFilter.notEqual(() => db.tbl.Status) + @" AND " + SqlFilter.equal(() => db.tbl.Nome) + @")";
			db.param.Add(o.Ide.sql(db.p(f => f.Ide)));
			db.param.Add(Status.EXCLUIDO.toInt().sql(db.p(f => f.Status)));
			db.param.Add(o.Nome.sql(db.p(f => f.Nome)));
			return db.exists();
		}

		/** 
		 * qualquer método de gravação tem que passar aqui
		 */
		public static void save(Entity.EtiquetaReport obj) {
			if (!Login.get.BridgeOn && obj.Status == Status.EXCLUIDO.toInt())
				del(obj.Ide);

			// A new record gets its Guid before validation and before the insert-or-update check.
			obj.Ide = obj.Ide.genGuidIfEmpty();
			// During a bridge sync the incoming DataAlteracao is kept as received.
			if (!Login.get.IsSyncBridge)
				obj.DataAlteracao = DateTime.Now;

			isValid(obj);
			DAL.EtiquetaReportDAL db = new DAL.EtiquetaReportDAL();
			// A soft-deleted row with this Ide is updated rather than inserted again.
			if (valNotExists(obj))
				db.insert(obj);
			else
				db.update(obj);
		}

		/** 
		 * usado para gravar transaction
		 */
		public static void saveTransaction(Entity.EtiquetaReport o) {
			try {
				CommonBLL.valPermissao(Entity.Tela.Etiqueta_Report, Tipo.Gravar);
				DbHelper.get.BeginTransaction();
				save(o);
				// The log entry is written inside the same transaction, so it rolls back together
				// with the save.
				LogBLL.save(Tipo.Acessar, Entity.Tela.Etiqueta_Report.logAcessou(), Entity.Tela.Etiqueta_Report, o.Ide);
				DbHelper.get.Commit();
			} catch (Exception) {
				DbHelper.get.Rollback();
				throw;
			}
		}

		/**
		 * carrega um objeto
		 */
		public static Entity.EtiquetaReport get(Guid ide) {
			DAL.EtiquetaReportDAL db = new DAL.EtiquetaReportDAL();
			db.where = SqlFilter.equal(() => db.tbl.Ide) + @"
                      AND " + SqlFilter.notEqual(() => db.tbl.Status);
			db.param.Add(ide.sql(db.p(f => f.Ide)));
			db.param.Add(Status.EXCLUIDO.toInt().sql(db.p(f => f.Status)));
			return db.get();
		}

		public static async Task<List<Entity.EtiquetaReport>> list(string criteria, Entity.EtiquetaReport.TIPO tipo, string orderby, int skip, int take) {
			DAL.EtiquetaReportDAL db = new DAL.EtiquetaReportDAL();
			db.where = SqlFilter.notEqual(() => db.tbl.Status) + @" 
                      AND " + SqlFilter.equal(() => db.tbl.Tipo);
			db.param.Add(Status.EXCLUIDO.toInt().sql(db.p(f => f.Status)));
			db.param.Add(tipo.toInt().sql(db.p(f => f.Tipo)));
			if (criteria.isNotEmpty()) {
				// A leading star switches to multi-term matching, for example "*abc*def" becomes
				// ["ABC", "DEF"] for likeAll; otherwise "abc" becomes the prefix pattern "abc%".
				if (criteria.StartsWith("*")) {
					var filtros = criteria.ToUpper().Substring(1).Split('*').ToList();
					db.where += " AND (" + SqlFilter.likeAll(() => db.tbl.Nome, filtros) + ")";
				} else {
					db.where += " AND (" + SqlFilter.like(() => db.tbl.Nome) + ")";
					db.param.Add((criteria + "%").sql(db.p(f => f.Nome)));
				}
			}
			// An empty orderby falls back to ascending Nome, which keeps skip and take paging
			// stable.
			db.orderby = orderby.isEmpty() ? SqlOrderBy.ascending(() => db.tbl.Nome) : orderby;
			db.skip = skip;
			db.take = take;
			return db.listOrderByPagination();
		}

		public static List<Entity.EtiquetaReport> listByTipo(Entity.EtiquetaReport.TIPO tipo) {
			DAL.EtiquetaReportDAL db = new DAL.EtiquetaReportDAL();
			db.where = SqlFilter.notEqual(() => db.tbl.Status) + @" 
                      AND " + SqlFilter.equal(() => db.tbl.Tipo);
			db.param.Add(Status.EXCLUIDO.toInt().sql(db.p(f => f.Status)));
			db.param.Add(tipo.toInt().sql(db.p(f => f.Tipo)));
			db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome);
			return db.listOrderBy();
		}

		/**
		 * deleta
		 */
		public static void del(Guid ide) {  // apaga no banco o registro
			if (!Login.get.BridgeOn) {
				DAL.EtiquetaReportDAL db = new DAL.EtiquetaReportDAL();
				// With the bridge off, the row is physically removed.
				db.where = @"(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + @")";
				db.param.Add(ide.sql(db.p(f => f.Ide)));
				db.del();
			} else {
				// With the bridge on, the record is soft-deleted by saving it with Status
				// EXCLUIDO, so it also gets a new DataAlteracao.
				Entity.EtiquetaReport obj = get(ide);
				if (obj.Ide.isNotEmpty()) {
					obj.Status = Status.EXCLUIDO.toInt();
					save(obj);
				}
			}
		}

		public static void delAll() {
			DAL.EtiquetaReportDAL db = new DAL.EtiquetaReportDAL();
			db.delAll();
		}

		public static void delTransaction(Guid ide) {
			try {
				CommonBLL.valPermissao(Entity.Tela.Etiqueta_Report, Tipo.Apagar);
				// Dependency checks run before the transaction opens, and a related operation or
				// configuration blocks the delete.
				if (OperacaoBLL.valLayoutCarneRelacionado(ide))
					throw new ExceptionFP("Não é possível apagar o Layout, pois existe uma operação relacionada.");
				if (ConfiguracaoBLL.valExistsByValor(ide.ToString()))
					throw new ExceptionFP("Não é possível apagar o Layout, pois existe uma configuração de carnê relacionada.");

				DbHelper.get.BeginTransaction();
				del(ide);
				LogBLL.save(Tipo.Apagar, Entity.Tela.Etiqueta_Report.logApagou(ide.ToString()), Entity.Tela.Etiqueta_Report, ide);
				DbHelper.get.Commit();
			} catch (Exception) {
				DbHelper.get.Rollback();
				throw;
			}
		}


		/**
		 * etiqueta default
		 */
		public static XtraReport callDefaultReport() {
			var builder = new Entity.CustomLabelReportBuilder();
			// The pitches equal the label height and width and all margins are zero, so labels sit
			// edge to edge on the page.
			var parameters = new Entity.CustomLabelReportModel() {
				LabelHeight = 300,
				LabelWidth = 1050,
				TopMargin = 0,
				BottomMargin = 0,
				LeftMargin = 0,
				RightMargin = 0,
				VerticalPitch = 300,
				HorizontalPitch = 1050,
				MeasurementUnit = GraphicsUnit.Millimeter,
				PaperHeight = 3000,
				PaperWidth = 2100
			};

			return builder.GenerateLabelReport(parameters);
		}

	}

}
