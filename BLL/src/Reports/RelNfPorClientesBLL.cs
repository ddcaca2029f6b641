/*
 * Builds and runs a report query that lists outgoing fiscal documents per customer for one branch
 * and date range, then sorts the rows in memory. The public list method first calls isValidRel,
 * which throws before any SQL is built. It then sets select, join, group-by and where text on a
 * RelNfPorClientesDAL and adds SQL parameters to the same object. Optional filters append to both
 * db.where and db.param, so each fragment gets a parameter named from the same field expression.
 * Finally it calls listJoinGroupBy and applies the ordering the caller asked for.
 */
using DAL;
using Entity;
using System;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Collections.Generic;
using Entity.Reports;
using Entity.Parameters.Reports.Comercial;
using Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators;
using System.Data.SqlClient;
using Util.Enumerators;
using System.Linq;
using UserLogin = Entity.Login;
namespace BLL.Reports
{
    public class RelNfPorClientesBLL
    {
        /// <summary>
        /// Checks run in order and stop at the first failure with an Exception whose message is in
        /// Portuguese: a branch code of zero, a default start date, a default end date. Only after
        /// those checks does it pass the branch to the logged-in user's checkFilial with
        /// FILIAL_REL.
        /// </summary>
        private static void isValidRel(RelClientesPorNFParameter parameter)
        {
            if (parameter.ReportBase.Filial.Codigo.isZero())
                throw new Exception("Filial é obrigatório.");
  
            if (parameter.ReportBase.DateRange.StartDate.isDefaultDate())
                throw new Exception("Data inicial é obrigatória.");
                
            if (parameter.ReportBase.DateRange.EndDate.isDefaultDate())
                throw new Exception("Data final é obrigatória.");
            
            UserLogin.get.User.checkFilial(PermissaoAcessoFilial.FILIAL_REL, parameter.ReportBase.Filial);
        }
        
        public static List<RelNfPorClientes> list(RelClientesPorNFParameter parameter)
        {
            isValidRel(parameter);

            RelNfPorClientesDAL db = new RelNfPorClientesDAL();
            // The group-by below repeats every selected column. This collapses the duplicate rows
            // that the product joins create, so a movement with three products still yields one
            // row per fiscal document. A column added here must also be added to db.groupby.
            db.select = $@"{SqlField.get(() => db.tbl.Cli_ForDR.Codigo)}, {SqlField.get(() => db.tbl.Cli_ForDR.Nome)}, 
                           {SqlField.get(() => db.tbl.MovimentoDR.Data)}, {SqlField.get(() => db.tbl.MovimentoDR.Total_Final)}, {SqlField.get(() => db.tbl.MovimentoDR.Sequencia)},
                           {SqlField.get(() => db.tbl.Movimento_NFeDR.Ide)}, {SqlField.get(() => db.tbl.Movimento_NFeDR.Tipo_Documento)}, {SqlField.get(() => db.tbl.Movimento_NFeDR.Serie)},  {SqlField.get(() => db.tbl.Movimento_NFeDR.Modelo)}, 
                           {SqlField.get(() => db.tbl.Movimento_NFeDR.Numero_Nota)}, {SqlField.get(() => db.tbl.Movimento_NFeDR.Codigo_Status)}, {SqlField.get(() => db.tbl.Movimento_NFeDR.Cancelado)} ";
            // The customer and product joins are LEFT, so a movement lacking them still appears.
            // The fiscal-document join is INNER, so movements with no Movimento_NFe row are
            // dropped. The product joins are needed for the classification and brand filters
            // further down.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_NFeDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento_NFeDR.Movimento__Ide)} ";
            db.groupby = $@"{SqlField.tableAndField(() => db.tbl.Cli_ForDR.Codigo)}, {SqlField.tableAndField(() => db.tbl.Cli_ForDR.Nome)},  
                            {SqlField.tableAndField(() => db.tbl.MovimentoDR.Data)}, {SqlField.tableAndField(() => db.tbl.MovimentoDR.Total_Final)}, {SqlField.tableAndField(() => db.tbl.MovimentoDR.Sequencia)}, 
                            {SqlField.tableAndField(() => db.tbl.Movimento_NFeDR.Ide)}, {SqlField.tableAndField(() => db.tbl.Movimento_NFeDR.Tipo_Documento)}, {SqlField.tableAndField(() => db.tbl.Movimento_NFeDR.Serie)}, {SqlField.tableAndField(() => db.tbl.Movimento_NFeDR.Modelo)}, 
                            {SqlField.tableAndField(() => db.tbl.Movimento_NFeDR.Numero_Nota)}, {SqlField.tableAndField(() => db.tbl.Movimento_NFeDR.Codigo_Status)}, {SqlField.tableAndField(() => db.tbl.Movimento_NFeDR.Cancelado)} ";
            // Fixed conditions: the branch matches, the status is not the deleted value, and the
            // operation type is output. The note number must differ from the Numero_Nota of a
            // freshly constructed Movimento_NFe. Tipo must be in a list holding only the
            // MANUAL_FISCAL description.
            db.where = $@" {SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)} 
                           AND ({SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)})
                           AND ({SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao)})        
                           AND ({SqlFilter.notEqual(() => (db.tbl.Movimento_NFeDR.Numero_Nota))})
                           AND ({SqlFilter.inForString(() => (db.tbl.MovimentoDR.Tipo), new List<string>() { Movimento_Produto.TIPO.MANUAL_FISCAL.toStringDescription() })})";
            // Each parameter name comes from SqlFilter.get on the same expression used in the
            // where fragment above, which is how fragment and value are matched.
            db.param.AddRange(new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo_Operacao), System.Data.SqlDbType.VarChar, Operacao.TIPO.SAIDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_NFeDR.Numero_Nota), System.Data.SqlDbType.Int, new Movimento_NFe().Numero_Nota),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
            });

            //PERIODO
            if (!parameter.ReportBase.DateRange.StartDate.isDefaultDate())
            {
                // isValidRel already rejects a default start date, so this block runs on every
                // call that gets this far.
                db.where += $" AND ({SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data)})";
                // Both bounds use the same field and are told apart by the IN and FN suffixes
                // passed to SqlFilter.get.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }

            //CLASSE
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                // For this and the following classification filters, a code of zero means no
                // filter. Classe is converted with ToString for its VarChar parameter, while the
                // other codes are passed as they are.
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Classe)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Classe), System.Data.SqlDbType.VarChar, parameter.Classificacao.Classe.Codigo.ToString()));
            }

            //SUBCLASSE
            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Subclasse)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Subclasse), System.Data.SqlDbType.VarChar, parameter.Classificacao.Subclasse.Codigo));
            }

            //GRUPO
            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Grupo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Grupo), System.Data.SqlDbType.VarChar, parameter.Classificacao.Grupo.Codigo));
            }

            //FAMILIA
            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Familia)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Familia), System.Data.SqlDbType.VarChar, parameter.Classificacao.Familia.Codigo));
            }

            //MARCA
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                // Brand is matched by its Ide as a UniqueIdentifier, and the filter is skipped
                // when the Ide is empty.
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Marca)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Marca), System.Data.SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            //OPERACAO
            if (parameter.Operacao.Codigo.isNotZero())
            {
                // Restricts the result to one operation code when one is given.
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), System.Data.SqlDbType.VarChar, parameter.Operacao.Codigo));
            }

            //CLIENTE
            if (parameter.Cliente.Ide.isNotEmpty())
            {
                // Unlike the other appended filters, this fragment is not wrapped in parentheses.
                // It is joined with AND, so it still narrows the result to one customer.
                db.where += $" AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Cli_For__Ide)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Cli_For__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }

            // Runs the assembled query. From here on, sorting happens in memory, not in SQL.
            List<RelNfPorClientes> listNfse = db.listJoinGroupBy();

            // NUMERICA sorts by customer code, then total. ALFABETICA sorts by customer name, then
            // code, then total. Any other value returns the rows in the order the query produced.
            // For example, with ALFABETICA, rows (B, 1, 50), (A, 2, 90) and (A, 2, 10) come back
            // as (A, 2, 10), (A, 2, 90), (B, 1, 50).
            switch (parameter.Ordem)
            {
                case RelClientesPorNFParameter.ORDEM.NUMERICA:
                    return listNfse.OrderBy(i => i.Cliente__Codigo).ThenBy(i => i.Movimento__Total).ToList();
                case RelClientesPorNFParameter.ORDEM.ALFABETICA:
                    return listNfse.OrderBy(i => i.Cliente__Nome).ThenBy(i => i.Cliente__Codigo).ThenBy(i => i.Movimento__Total).ToList();
                default:
                    return listNfse;
            }

        }
    }
}
