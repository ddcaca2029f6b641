/*
 * Links Mercos users to local employees: it fetches users from the Mercos API for the sync start
 * date, drops deleted ones, and stores each user's Mercos id on the employee with the same user
 * name. downUsuarios runs this sync, writes success or error text to the shared MercosBLL log
 * fields, and reports progress and switches back to the local connection whether or not the sync
 * fails.
 */
using ApiMercos.Providers;
using ApiMercos.Responses;
using DAL;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util;

namespace BLL.Mercos
{
    public class UsuarioMercosBLL
    {
        public static void downUsuarios(BackgroundWorker workerMercos)
        {
            try
            {
                getUsuariosMercos();

                // The step counter advances only on success, so an error is logged under the
                // previous step number.
                MercosBLL.step++;
                MercosBLL.logHistory += String.Format("{0}>------ Tabela USUÁRIOS MERCOS sincronizada com sucesso!{1}", MercosBLL.step, Environment.NewLine);
            }
            catch (Exception ex)
            {
                MercosBLL.logHistory += String.Format("{0}>------ Erro: Falha em um usuário - {1} {2}", MercosBLL.step, ex.getExceptionMessage(), Environment.NewLine);
                MercosBLL.errorHistory += "Erro: Falha em um usuário - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                // This runs after both success and error, so progress still reaches 10 and later
                // work uses the local connection.
                MercosBLL.worker.ReportProgress(10);
                Connection.Instance.changeToLocal();
            }
        }

        public static List<Funcionario> listFuncionarios()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            // The IdMercos filter is built with a null value, so it relies on the default
            // parameter below.
            db.where = SqlFilter.equal(() => db.tbl.IdMercos, null, null, false) ?? "";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdMercos),System.Data.SqlDbType.Int, 0),
            }; // IMPORTANTE - Define o valor padrão do parametro, que é necessário para algumas condicoes que não possuem valor
            return db.list();
        }

        public static void getUsuariosMercos()
        {
            UsuarioProvider up = new UsuarioProvider();
            List<Funcionario> lfunc = listFuncionarios() ?? new List<Funcionario>();
            List<UsuarioResponse> luser = up.getUsuario(MercosBLL.DateRangeToSync.StartDate)
                .Where(i => i.excluido == false)
                .ToList();

            foreach (var response in luser)
            {
                // The match is an exact, case-sensitive comparison of UserMercos with the Mercos
                // name, and Find returns the first match.
                Funcionario item = lfunc.Find(i => string.Equals(i.UserMercos, response.nome)) ?? new Funcionario();

                // An unmatched user gets a new Funcionario and is only saved if that object has a
                // non-empty Ide.
                if (item.Ide.isNotEmpty())
                {
                    item.IdMercos = response.id;
                    FuncionarioBLL.save(item);
                }
            }
        }
    }
}
