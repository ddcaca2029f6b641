/*
 * Builds the mailing-list report of Cli_For records by piling filter text onto a Cli_ForDAL's
 * where and join strings, adding one SqlParameter to its param list in the same branch as each
 * fragment, then running the query and sorting the rows in memory. createBaseListMalaDireta
 * applies the filters that all the report lists share. listMala_Direta adds a birth-month filter
 * on the record itself. listMalaDiretaDependentes instead puts that filter inside an EXISTS
 * subquery on contacts, then attaches the matching contacts. executeListMalaDireta must repeat the
 * movement-date test that made the base query add a movement join.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Util;
using Util.Collections;
using Util.Enumerators;
using Util.Extensions;

namespace BLL.Reports.CrmRelatorioBLL.CadastroClienteRelatorioBLL
{
	public class CadastroClienteRelatorioBLL
	{
		public static List<Cli_For> listMala_Direta(ClienteRelatorioParameter parameter)
		{
			Cli_ForDAL db = createBaseListMalaDireta(parameter);
			if (parameter.DataNascimento.isNotDefaultDate())
			{
				// The year test against 1900 uses a "yearNasc" suffix, so its parameter name
				// differs from the month parameter on the same Nascimento column.
				db.where += " AND (" + SqlFilter.monthEqual(() => db.tbl.Nascimento) + ")";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nascimento), SqlDbType.Int, parameter.DataNascimento.Month));

				db.where += " AND (" + SqlFilter.yearGreater(() => db.tbl.Nascimento, null, "yearNasc") + ")";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nascimento, "yearNasc"), SqlDbType.Int, 1900));
			}

			return executeListMalaDireta(db, parameter);
		}

		private static Cli_ForDAL createBaseListMalaDireta(ClienteRelatorioParameter parameter)
		{
			Cli_ForDAL db = new Cli_ForDAL();
			// The query starts from Status differing from EXCLUIDO, so where is never empty and
			// each later fragment can begin with " AND".
			db.where = SqlFilter.notEqual(() => db.tbl.Status) ?? "";
			db.join = string.Empty;
			db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()) };
			if (parameter.TipoCliente.Equals(Cli_For.TIPO.TODOS))
			{
				db.where += " AND (" + SqlFilter.notEqual(() => db.tbl.Tipo) + ")";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, string.Empty));
			}
			else
			{
				db.where += " AND (" + SqlFilter.equal(() => db.tbl.Tipo) + ")";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, parameter.TipoCliente.toStringDescription()));
			}
			db.where += " AND (" + SqlFilter.equal(() => db.tbl.Nao_Mala_Direta) + ")";
			db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nao_Mala_Direta), SqlDbType.Bit, false));

			if (parameter.DataLembrete.StartDate.isNotDefaultDate())
			{
				// A start date needs DataLembrete to be on or after it and also later than
				// Tool.getDefaultDateTime(). The "year" suffix keeps the second parameter name
				// distinct.
				db.where += " AND ((" + SqlFilter.greaterEqual(() => db.tbl.DataLembrete) + ") AND (" + SqlFilter.greater(() => db.tbl.DataLembrete, null, "year") + "))";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataLembrete), SqlDbType.DateTime, parameter.DataLembrete.StartDate));
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataLembrete, "year"), SqlDbType.DateTime, Tool.getDefaultDateTime()));
			}

			if (parameter.DataLembrete.EndDate.isNotDefaultDate())
			{
				// The end date is checked on its own, so either bound may be set without the
				// other.
				db.where += " AND (" + SqlFilter.lessEqual(() => db.tbl.DataLembrete, null, "FN") + ")";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataLembrete, "FN"), SqlDbType.DateTime, parameter.DataLembrete.EndDate));
			}

			// The test is keyed on Cod_Cidade, but the match is done on the uppercased city name
			// and UF, not on the code.
			if (parameter.Cidade.Cod_Cidade.isNotZero())
			{
				db.where += " AND ((" + SqlFilter.upperEqual((() => db.tbl.Cidade)) + ") AND (" + SqlFilter.upperEqual((() => db.tbl.UF)) + "))";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cidade), SqlDbType.VarChar, parameter.Cidade.Cidade.ToUpper()));
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.UF), SqlDbType.VarChar, parameter.Cidade.UF.ToUpper()));
			}

			if (parameter.Grupo.Codigo.isNotZero())
			{
				// This replaces any join set earlier. Rows without a group link still fail the
				// WHERE, because the group columns must equal the chosen group and have a
				// non-excluded status.
				db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.GruposMalaDiretaDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.GruposMalaDiretaDR.Cli_For__Ide, db.tbl.TABLE_ALIAS) ?? "";
				db.where += " AND ((" + SqlFilter.equal(() => db.tbl.GruposMalaDiretaDR.Grupo_Mala_Direta) + ") AND (" + SqlFilter.notEqual(() => db.tbl.GruposMalaDiretaDR.Status) + "))";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.GruposMalaDiretaDR.Grupo_Mala_Direta), SqlDbType.Int, parameter.Grupo.Codigo));
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.GruposMalaDiretaDR.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()));
			}

			// The null test matters for direct callers. The long overload always sets a
			// Funcionario, so there only the Ide check decides.
			if (parameter.Funcionario != null && parameter.Funcionario.Ide.isNotEmpty())
			{
				db.where += " AND (" + SqlFilter.equal(() => db.tbl.Vendedor_Obrigatorio__Ide) + ")";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor_Obrigatorio__Ide), SqlDbType.UniqueIdentifier, parameter.Funcionario.Ide));
			}

			// A movement range switches the select and group-by, so clients come back grouped
			// despite many movements. If only EndDate is set, StartDate holds the default date, so
			// the query becomes Data >= default AND Data <= EndDate.
			if (parameter.DataMovimentacao.StartDate.isNotDefaultDate() || parameter.DataMovimentacao.EndDate.isNotDefaultDate())
			{
				MovimentoDR movDr = new MovimentoDR();
				db.select = db.tbl.selectForRelatorioCliente() ?? "";
				// The first join passes the table alias. A join appended after the group join
				// passes "" instead.
				if (db.join.isEmpty()) db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, movDr.TABLE_ALIAS, () => db.tbl.Ide, () => movDr.Cli_For__Ide, db.tbl.TABLE_ALIAS) ?? "";
				else db.join += SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, movDr.TABLE_ALIAS, () => db.tbl.Ide, () => movDr.Cli_For__Ide, "");

				db.groupby = db.tbl.groupByForRelatorioCliente() ?? "";

				db.where += " AND (" + SqlFilter.greaterEqual((() => movDr.Data), null, "IN") + ")";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => movDr.Data, "IN"), SqlDbType.DateTime, parameter.DataMovimentacao.StartDate));

				if (parameter.DataMovimentacao.EndDate.isNotDefaultDate())
				{
					db.where += " AND (" + SqlFilter.lessEqual((() => movDr.Data), null, "FN") + ")";
					db.param.Add(SqlDbParameter.create(SqlFilter.get(() => movDr.Data, "FN"), SqlDbType.DateTime, parameter.DataMovimentacao.EndDate));
				}
			}

			if (parameter.ShowOnlyAtivos)
			{
				db.where += " AND (" + SqlFilter.equal(() => db.tbl.Inativo) + ")";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, false));
			}

			return db;
		}

		public static List<Cli_For> listMalaDiretaDependentes(ClienteRelatorioParameter parameter)
		{
			Cli_ForDAL db = createBaseListMalaDireta(parameter);

			// This condition ties each contact row to the outer client by Ide. It becomes the
			// subquery's WHERE below.
			string join = SqlField.tableAndField(() => db.tbl.ContatosDR.Cli_For__Ide) + " = " + SqlField.tableAndField(() => db.tbl.Ide);
			if (parameter.DataNascimento.isNotDefaultDate())
			{
				join += " AND (" + SqlFilter.monthEqual(() => db.tbl.ContatosDR.NascimentoDependente) + ")";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContatosDR.NascimentoDependente), SqlDbType.Int, parameter.DataNascimento.Month));

				join += " AND (" + SqlFilter.yearGreater(() => db.tbl.ContatosDR.NascimentoDependente, null, "yearNasc") + ")";
				db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContatosDR.NascimentoDependente, "yearNasc"), SqlDbType.Int, 1900));
			}

			// Birth filters for dependents live inside the subquery, yet their parameters still go
			// in db.param, because the subquery text is part of where.
			db.where += " AND EXISTS (SELECT TOP(1) * FROM " + db.tbl.ContatosDR.TABLE_ALIAS + " WHERE " + join + ") ";
			List<Cli_For> listCliFor = executeListMalaDireta(db, parameter);
			// The second query runs only when clients were found. Each client gets the loaded
			// contacts whose Cli_For__Ide matches, or an empty list.
			if (listCliFor.Any())
			{
				List<Cli_For_Contato> listContato = Cli_For_ContatoBLL.listByCliForAndNascimento(listCliFor.Select(i => i.Ide).ToList(), parameter.DataNascimento);
				foreach (Cli_For cliFor in listCliFor)
				{
					cliFor.Contatos = listContato.Where(i => i.Cli_For__Ide.Equals(cliFor.Ide)).ToList();
				}
			}

			return listCliFor;
		}

		private static List<Cli_For> executeListMalaDireta(Cli_ForDAL db, ClienteRelatorioParameter parameter)
		{
			List<Cli_For> listCliFor;
			// This condition must match the one in createBaseListMalaDireta. Otherwise the grouped
			// select and movement join would be run by the wrong list method.
			if (parameter.DataMovimentacao.StartDate.isNotDefaultDate() || parameter.DataMovimentacao.EndDate.isNotDefaultDate()) listCliFor = db.listForRelatorioCliente();
			else if (db.join.isNotEmpty()) listCliFor = db.listWithJoin();
			else listCliFor = db.list();

			// LINQ OrderBy is stable, so for DIA the second sort by day keeps name order within
			// each day: Ana(5), Bia(3), Caio(5) becomes Bia, Ana, Caio. CIDADE_BAIRRO puts the
			// largest Bairro groups first. Any other order keeps the rows as the DAL returned
			// them.
			if (parameter.Ordem.Equals(ClienteRelatorioParameter.ORDEM.CODIGO)) listCliFor = listCliFor.OrderBy(i => i.Codigo).ToList();
			else if (parameter.Ordem.Equals(ClienteRelatorioParameter.ORDEM.NOME)) listCliFor = listCliFor.OrderBy(i => i.Nome).ToList();
			else if (parameter.Ordem.Equals(ClienteRelatorioParameter.ORDEM.DIA)) listCliFor = listCliFor.OrderBy(i => i.Nome).OrderBy(i => i.Nascimento.Day).ToList();
			else if (parameter.Ordem.Equals(ClienteRelatorioParameter.ORDEM.BAIRRO)) listCliFor = listCliFor.OrderBy(i => i.Bairro).ToList();
			else if (parameter.Ordem.Equals(ClienteRelatorioParameter.ORDEM.CIDADE_BAIRRO)) listCliFor = listCliFor.GroupBy(i => i.Bairro).OrderByDescending(g => g.Count()).SelectMany(g => g).ToList();
			else if (parameter.Ordem.Equals(ClienteRelatorioParameter.ORDEM.LEMBRETE_DATA)) listCliFor = listCliFor.OrderBy(i => i.DataLembrete).ToList();

			return listCliFor;
		}

		public static List<Cli_For> listMala_Direta(Cli_For.TIPO tipo, DateTime data, Grupo_Mala_Direta grupo, Cidades cidade, ClienteRelatorioParameter.ORDEM ordem, DateTime dataLembreteIni, DateTime dataLembreteFim, Funcionario funcionario = null, DateTime? dataMovimentacaoIni = null, DateTime? dataMovimentacaoFim = null, bool showOnlyAtivos = false)
		{
			// The arguments are wrapped in a parameter object. A null funcionario becomes an empty
			// Funcionario, which the Ide check then skips.
			CadastroClienteDependenteRelatorioParameter parameter = new CadastroClienteDependenteRelatorioParameter(tipo, ordem)
			{
				DataNascimento = data,
				Grupo = grupo,
				Cidade = cidade,
				DataLembrete = new DateRange(dataLembreteIni, dataLembreteFim),
				Funcionario = funcionario ?? new Funcionario()
			};
			// Missing movement dates become the default date, so both isNotDefaultDate checks fail
			// and no movement join or grouping is added.
			parameter.DataMovimentacao = new DateRange(dataMovimentacaoIni ?? Tool.getDefaultDateTime(), dataMovimentacaoFim ?? Tool.getDefaultDateTime());
			parameter.ShowOnlyAtivos = showOnlyAtivos;

			return listMala_Direta(parameter);
		}
	}
}
