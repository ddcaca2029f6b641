/*
 * Records audit log entries and reads them back. Each save overload builds a Log from a type, a
 * description, the screen name cut to 200 characters and an optional employee and identifier, then
 * validates it. Entries are written either at once through LogDAL.insert or added through
 * LogRepository to a caller's UnitOfWork context. Employee references in logs can be rewritten in
 * bulk. Logs can be listed by date range with optional filters.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util;
using Entity;
using DAL;
using DAL.Repositorys;

namespace BLL {

    public class LogBLL {

        /// <summary>
        /// Throws ExceptionFP at the first missing field, in the order Ide, Filial, employee, Data,
        /// Hora. None of the overloads below assign Filial, Funcionario__Ide, Data or Hora
        /// themselves, so those must already hold values by the time this runs.
        /// </summary>
        public static void isValid(Log o) {
            if (o.Ide.isEmpty()) throw new Util.Exceptions.ExceptionFP("Ide é obrigatório.");
            if (o.Filial.isZero()) throw new Util.Exceptions.ExceptionFP("Filial é obrigatório.");
            if (o.Funcionario__Ide.isEmpty()) throw new Util.Exceptions.ExceptionFP("Usuário inválido");
            if (o.Data.isDefaultDate()) throw new Util.Exceptions.ExceptionFP("Data inválida.");
            if (o.Hora.isEmpty()) throw new Util.Exceptions.ExceptionFP("Hora inválida.");
        }

        public static void save(Log obj) {
            // This must run before isValid, which rejects an empty Ide.
            obj.Ide = GuidExtension.genGuidIfEmpty(obj.Ide);
            // During a sync-bridge login the incoming DataAlteracao is kept. Otherwise it is
            // stamped with the local time.
            if(!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            var db = new LogDAL();
            db.insert(obj);
        }

        /// <summary>
        /// Leaves Identificador as Guid.Empty, meaning the entry is not tied to a specific record.
        /// </summary>
        public static void save(Tipo tipo, String descricao, Tela tela) {
            Log o = new Log
            {
                Tipo = tipo.ToString(),
                Descricao = descricao,
                Tela = tela.Nome.formatMaxLenght(200),
                Identificador = Guid.Empty
            };

            save(o);
        }

        public static void save(Tipo tipo, String descricao, Tela tela, Funcionario func) {
            Log o = new Log {
                Tipo = tipo.ToString(),
                Descricao = descricao,
                Tela = tela.Nome.formatMaxLenght(200),
                FuncionarioObj = func,
                Identificador = Guid.Empty
            };

            save(o);
        }

        public static void save(Tipo tipo, string descricao, Tela tela, Funcionario func, Guid identificador) {
            Log o = new Log {
                Tipo = tipo.ToString(),
                Descricao = descricao,
                Tela = tela.Nome.formatMaxLenght(200),
                FuncionarioObj = func,
                Identificador = identificador
            };
            save(o);
        }

        public static void save(Tipo tipo, String descricao, Tela tela, Guid ide) {
            Log o = new Log
            {
                Tipo = tipo.ToString(),
                Descricao = descricao,
                Tela = tela.Nome.formatMaxLenght(200),
                Identificador = ide
            };

            save(o);
        }

        /// <summary>
        /// Unlike save(Log), this always assigns a new Guid and stamps DataAlteracao, even during a
        /// sync-bridge login. Nothing is inserted here; the entry is only added to the unit of
        /// work's context.
        /// </summary>
        public static void saveUnitOfWork(Tipo tipo, String descricao, Tela tela, UnitOfWork unitOfWork) {
            LogRepository db = new LogRepository();

            Log o = new Log {
                Ide = Guid.NewGuid(),
                DataAlteracao = DateTime.Now,
                Tipo = tipo.ToString(),
                Descricao = descricao,
                Tela = tela.Nome.formatMaxLenght(200),
                Identificador = Guid.Empty
            };
            isValid(o);

            db.Add(o, unitOfWork.Context);
        }

        /// <summary>
        /// Does the same as the overload without the unit of work, except that the entry joins the
        /// caller's context instead of being inserted on its own.
        /// </summary>
        public static void save(Tipo tipo, string descricao, Tela tela, Funcionario func, Guid identificador, UnitOfWork unitOfWork) {
            LogRepository db = new LogRepository();

            Log o = new Log
            {
                Ide = Guid.NewGuid(),
                DataAlteracao = DateTime.Now,
                Tipo = tipo.ToString(),
                Descricao = descricao,
                Tela = tela.Nome.formatMaxLenght(200),
                FuncionarioObj = func,
                Identificador = identificador
            };
            isValid(o);

            db.Add(o, unitOfWork.Context);
        }

        public static void save(Tipo tipo, String descricao, Tela tela, Guid identificador, UnitOfWork unitOfWork) {
            LogRepository db = new LogRepository();

            Log o = new Log {
                Ide = Guid.NewGuid(),
                DataAlteracao = DateTime.Now,
                Tipo = tipo.ToString(),
                Descricao = descricao,
                Tela = tela.Nome.formatMaxLenght(200),
                Identificador = identificador
            };
            isValid(o);

            db.Add(o, unitOfWork.Context);
        }

        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo) {
            updateFuncionario__Ide(ideAntigo, ideNovo);
        }

        /// <summary>
        /// Re-points every log row whose Funcionario__Ide equals ideAntigo to ideNovo.
        /// </summary>
        public static void updateFuncionario__Ide(Guid ideAntigo, Guid ideNovo) {
            var db = new LogDAL();
            // The SET clause and the WHERE clause name the same column. The "old" suffix gives the
            // WHERE side a separate parameter name, so the two values don't collide.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Funcionario__Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Funcionario__Ide, "old") + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };

            db.updateField();
        }

        /// <summary>
        /// Only the date range is mandatory. Each other filter adds an AND clause and its parameter
        /// only when it carries a value.
        /// </summary>
        public static List<Log> listByData(DateTime datain, DateTime datafn, int filial, Guid funcionario, string tipo, string tela, string descricao) {
            var db = new LogDAL();
            // The IN and FN suffixes create two parameters on the same Data column, one for each
            // end of the BETWEEN.
            db.where = "(" + SqlFilter.between(() => db.tbl.Data, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, datain),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, datafn)
            };

            // A filial of 0 or less means any branch.
            if (filial > 0) {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Filial) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), System.Data.SqlDbType.Int, filial));

            }

            if (!funcionario.Equals(Guid.Empty)) {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Funcionario__Ide) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide), System.Data.SqlDbType.UniqueIdentifier, funcionario));
            }

            if(tipo != "Todos" && !String.IsNullOrEmpty(tipo)) {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Tipo) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, tipo));
            }

            if (tela != "Todas" && !String.IsNullOrEmpty(tela)) {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Tela) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tela), System.Data.SqlDbType.VarChar, tela));
            }

            if(!String.IsNullOrEmpty(descricao)) {
                db.where += " AND (" + SqlFilter.like(() => db.tbl.Descricao, null, "") + ")";
                // The text is wrapped for a substring match. For example, "venda" becomes
                // "%venda%" and matches any description that contains it.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Descricao), System.Data.SqlDbType.VarChar, "%" + descricao + "%"));
            }

            // Results come back ordered by Data.
            db.orderby = SqlField.tableAndField(() => db.tbl.Data);
            return db.listOrderBy();
        }
    }
}
