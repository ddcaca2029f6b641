/*
 * Validates, saves, deletes, searches and clones Caixa records through CaixaDAL, building each
 * query from a where string, an orderby string and a matching SqlParameter list. Each query method
 * sets up a fresh CaixaDAL, so calls share no query state. The save and delete paths that touch
 * several tables run inside the shared DbHelper transaction, checking the permission and writing
 * the log before changing data. Any exception triggers a rollback and is then rethrown. save
 * itself chooses between insert and update by whether the code already exists.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.Exceptions;
using Util.Extensions;
using Entity;
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using ConstantManager;

namespace BLL
{
	public class CaixaBLL
	{
		/// <summary>
		/// Checks run in order, so a negative code reports the range message before the zero check.
		/// </summary>
		public static void isValid(Caixa o)
		{
			if (o.Codigo.isLessThanZero())
				throw new ExceptionFP("Código deve ser entre 1 e 9999.");

			if (o.Codigo.isZero())
				throw new ExceptionFP("Código é obrigatório.");

			if (o.Nome.isEmpty())
				throw new ExceptionFP("Nome é obrigatório");

			// Looks up the destination box and rejects a two-box loop, where the destination
			// already points back to this code.
			if (o.Caixa_Destino.isNotZero())
				if (get(o.Caixa_Destino).Caixa_Destino.Equals(o.Codigo))
					throw new ExceptionFP("Caixa destino não pode ter como destino esse mesmo caixa");

			if (o.Caixa_Destino.Equals(o.Codigo))
				throw new ExceptionFP("Caixa destino não pode ser o mesmo caixa");
		}

		public static void isValidDelete(int codigo)
		{
			// Refuses deletion while cash movements, accounts or other boxes that use this one as
			// destination still refer to it.
			if (Financeiro_CaixaBLL.verifAnyByCaixa(codigo))
				throw new ExceptionFP("Não é possível apagar o Caixa, pois existe movimentação de caixa registrada");

			if (Financeiro_ContaBLL.verifAnyByCaixa(codigo))
				throw new ExceptionFP("Não é possível apagar o Caixa, pois existe conta relacionada a ele");

			List<Caixa> caixas = listByCaixaDestino(codigo);
			if(caixas.Count > 0 )
				throw new Exception("Este caixa não pode ser excluído pois está configurado como caixa destino do caixa: " + caixas.First().Nome);
		}

		public static void isValidClone(int codigo)
		{
			if (valExists(codigo))
				throw new ExceptionFP("Código duplicado.");
		}

		public static bool valNotExists(Caixa obj)
		{
			var db = new CaixaDAL();
			db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
			db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, obj.Codigo) };
			return db.notExists();
		}

		public static bool valExists(int codigo)
		{
			var db = new CaixaDAL();
			db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
			db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo) };
			return db.exists();
		}

		/// <summary>
		/// An existing Codigo means update and a new one means insert. Validation runs first, so an
		/// invalid object is never written.
		/// </summary>
		public static void save(Caixa obj)
		{
			isValid(obj);
			// When the sync bridge is running, Data_Alteracao is left as the object already
			// carries it.
			if (!Login.get.IsSyncBridge)
				obj.Data_Alteracao = DateTime.Now;

			var db = new CaixaDAL();
			if (valNotExists(obj))
				db.insert(obj);
			else
				db.update(obj);
		}

		public static void saveTransaction(Caixa obj)
		{
			try
			{
				// The permission check and log write sit inside the transaction, so a later
				// failure also rolls back the log entry.
				DbHelper.get.BeginTransaction();
				CommonBLL.valPermissao(Tela.Caixa, Tipo.Gravar);
				LogBLL.save(Tipo.Gravar, Tela.Caixa.logGravou(obj.Codigo.ToString()), Tela.Caixa);

				save(obj);

				DbHelper.get.Commit();
			}
			catch
			{
				DbHelper.get.Rollback();
				throw;
			}
		}

		public static void del(int pk)
		{
			try
			{
				// Validation runs before the transaction is opened.
				isValidDelete(pk);
				DbHelper.get.BeginTransaction();

				CommonBLL.valPermissao(Tela.Caixa, Tipo.Apagar);
				LogBLL.save(Tipo.Apagar, Tela.Caixa.logApagou(pk.ToString()), Tela.Caixa);

				var db = new CaixaDAL();
				db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
				db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, pk) };
				db.del();

				DbHelper.get.Commit();
			}
			catch
			{
				DbHelper.get.Rollback();
				throw;
			}
		}

		public static void dellAll()
			=> new CaixaDAL().delAll();

		/// <summary>
		/// Reads the value db.getLast returns among codes below 9999 and adds one: if that value is
		/// 42, the result is 43. With no rows it returns 1.
		/// </summary>
		public static int nextCodigo()
		{
			var db = new CaixaDAL();
			db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
			db.where = "(" + SqlFilter.less(() => db.tbl.Codigo)+ ")";
			db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, 9999) };

			int? last = db.getLast();
			if (last == null) return 1;else return last.Value + 1;
		}

		public static Caixa get(int codigo)
		{
			var db = new CaixaDAL();
			db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
			db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo) };
			return db.get();
		}

		public static List<Caixa> listByCaixaDestino(int cxDest)
		{
			var db = new CaixaDAL();
			db.where = "(" + SqlFilter.equal(() => db.tbl.Caixa_Destino) + ")";
			db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa_Destino), System.Data.SqlDbType.Int, cxDest) };
			return db.list();
		}

		public static List<Caixa> list(string search_criteria, string order_by, int skip, int take)
		{
			var db = new CaixaDAL();
			// The "notZero" suffix gives the parameter its own name. This filter drops code 0,
			// which list never returns.
			db.where = "(" + SqlFilter.notEqual(() => db.tbl.Codigo, "notZero") + ")";
			db.orderby = (order_by != null && order_by != "" ? order_by : SqlOrderBy.ascending(() => db.tbl.Nome)) ?? "";
			db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo, "notZero"), System.Data.SqlDbType.Int, 0) };
			if (!string.IsNullOrEmpty(search_criteria))
			{
				// With a leading asterisk, "*abc*def" becomes the words ABC and DEF. Nome matches
				// if any word matches, and Codigo only if all of them do.
				if (search_criteria.Substring(0, 1).Equals("*"))
				{
					List<string> words = search_criteria.ToUpper().Substring(1).Split('*').ToList();
					db.where += @" AND ((" + SqlFilter.likeAll(() => db.tbl.Nome, words, useOrCondition: true, trimWords: true) + @")
                                OR (" + SqlFilter.likeAll(() => db.tbl.Codigo, words, useOrCondition: false, trimWords: true) + @"))";
				}
				else
				{
					db.where += @" AND ((" + SqlFilter.like(() => db.tbl.Nome) + @")
                                OR (" + SqlFilter.like(() => db.tbl.Codigo) + @"))";
					// Otherwise the text is a prefix match: "12" becomes "12%" against both Nome
					// and Codigo.
					db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, search_criteria + "%"));
					db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, search_criteria + "%"));
				}
			}

			db.skip = skip;
			db.take = take;

			return db.listPagination();
		}

		public static List<Caixa> listAllBridge()
		{
            var db = new CaixaDAL();
            // The "IN" and "FN" suffixes keep the two Data_Alteracao parameters apart. Only boxes
            // changed within BridgeBLL.DateRangeToSync are returned.
            db.where = "(" + SqlFilter.between(() => db.tbl.Data_Alteracao, "IN", "FN") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

		public static List<Caixa> listAll()
			=> new CaixaDAL().listAll();

		public static void isvalidFecharCaixa(Caixa obj)
		{
			// Each lock flag is checked only when it is set on this box, and the first open item
			// found stops the close.
			if (obj.BloquearFechamentoMesaAberto)
				if(MesaBLL.verifyMesaAberta())
					throw new ExceptionFP("Não é possível fechar o caixa. Existem mesas/comandas em aberto.");

            if (obj.BloquearFechamentoDeliveryAberto)
                if (MesaBLL.verifyDeliveryAberto())
                    throw new ExceptionFP("Não é possível fechar o caixa. Existe delivery em aberto.");

            if (obj.BloquearFechamentoPedidoAberto)
                if (MesaBLL.verifyPedidoAberto())
                    throw new ExceptionFP("Não é possível fechar o caixa. Existem pedidos em aberto.");
        }

		/// <summary>
		/// Reuses the loaded original with Codigo replaced and a fresh timestamp. save inserts it
		/// when novoCodigo is free and otherwise updates that existing box. isValidClone rejects an
		/// existing code.
		/// </summary>
		public static Caixa cloneCaixa(int codigoCaixaOriginal, int novoCodigo)
		{
			Caixa cxOriginal = CaixaBLL.get(codigoCaixaOriginal);
			cxOriginal.Codigo = novoCodigo;
			cxOriginal.Data_Alteracao = DateTime.Now;
			CaixaBLL.save(cxOriginal);

			return cxOriginal;
		}
    }
}
