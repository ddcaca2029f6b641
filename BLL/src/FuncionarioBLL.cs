/*
 * Handles the business rules for employee (Funcionario) records: validation, persistence, lookups,
 * login and password recovery, all built as parameterized queries on FuncionarioDAL. Every query
 * sets db.where and db.param together. The status parameter is named once and reused, so almost
 * every read filters out rows whose Status equals Registro.Status.Excluido. Saving runs
 * isValidSaveForm, then fills Ide, Data_Alteracao and Codigo, then isValid, then
 * saveWithoutValidate. Much of the behaviour depends on the shared Login.get singleton
 * (ModoBridge, IsSyncBridge, BridgeOn, User, Filial, PDV), and startLogin is what fills that
 * singleton for the rest of the session.
 */
using Entity;
using Entity.Configs;
using Entity.Enumerators;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Exceptions;
using System.Data.SqlClient;
using Util.Extensions;
using Util.Enumerators;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;

namespace BLL
{
    /// <summary>
    /// Holds only static members. Methods that open a transaction (saveTransaction, del) use the
    /// shared DbHelper.get, so the helpers they call run inside that same transaction.
    /// </summary>
    public class FuncionarioBLL
    {
        /// <summary>
        /// Runs after save has filled Ide and, under sync, Codigo. Checks run in order and the
        /// first failure throws, so only one message reaches the user at a time.
        /// </summary>
        public static void isValid(Funcionario obj)
        {
            // In bridge mode a zero Codigo passes here and in the range check below, so only the
            // upper bound of 9999 applies. For example, Codigo 0 with ModoBridge on is accepted,
            // and Codigo 10000 is always rejected.
            if (obj.Codigo.Equals(0) & !Login.get.ModoBridge) throw new Exception("Código é obrigatório");
            if ((!Login.get.ModoBridge && obj.Codigo < 1) || obj.Codigo > 9999) throw new Exception("Código deve ser entre 1 e 9999");
            if (string.IsNullOrEmpty(obj.Nome)) throw new Exception("Nome é obrigatório");
            if (string.IsNullOrEmpty(obj.Apelido)) throw new Exception("Apelido é obrigatório");
            if (string.IsNullOrEmpty(obj.Senha)) throw new Exception("Senha é obrigatório");
            if (obj.DescontoMaximo < 0) throw new Exception("Desconto máximo não pode ser negativo");
            if (obj.ComissaoVenda < 0) throw new Exception("Comissão de venda não pode ser negativo");
            if (obj.ComissaoServico < 0) throw new Exception("Comissão de serviço não pode ser negativo");
            // An empty CPF is allowed. Only a filled CPF must satisfy the entity's isValidCPF
            // rule.
            if (!string.IsNullOrEmpty(obj.CPF) && !obj.isValidCPF) throw new ExceptionFP("CPF incorreto");
            // valCodigo excludes this record's own Ide, so re-saving an existing employee with its
            // unchanged Codigo does not count as a duplicate. The uniqueness check is skipped in
            // bridge mode.
            if (!Login.get.ModoBridge && valCodigo(obj)) throw new ExceptionFP("Já existe um funcionário com este código");
            // Only exactly zero is rejected here, even though the message speaks of values below
            // 1.
            if (obj.Linhas.Equals(0)) throw new ExceptionFP("Linha não pode ser menor que 1.");
            // A CryptoSenha equal to the single character "?" is refused outright.
            if (obj.CryptoSenha.Equals("?")) throw new ExceptionFP("Não é permitido utilizar essa senha. Escolha outra!");
        }
        /// <summary>
        /// Called by del only when not running under IsSyncBridge. It blocks deleting the logged-in
        /// user, employee 1, and any employee still referenced by movements, active sessions,
        /// deliveries, cash movements or delivery-type tables.
        /// </summary>
        public static void isValidDelete(Funcionario func)
        {
            if (func.Ide == Login.get.User.Ide) throw new ExceptionFP("Não é possível excluir seu próprio usuário!");
            // Employee code 1 can only be removed through sync-bridge processing.
            if (func.Codigo == 1 && !Login.get.IsSyncBridge) throw new Exception("O funcionário 1 não pode ser apagado");
            if (MovimentoBLL.valExisteMovByFuncionario(func)) throw new ExceptionFP("Existem movimentos relacionados ao funcionário");
            if (Usuarios_AtivosBLL.valExisteByFuncionario(func.Ide)) throw new ExceptionFP("Não é possível excluir funcionário com login ativo no sistema");
            if (DeliveryBLL.existeEntregaParaOFuncionario(func.Ide)) throw new ExceptionFP("Existem entregas relacionadas ao funcionário");
            if (Financeiro_Caixa_MovBLL.valExisteByFuncionario(func.Ide)) throw new ExceptionFP("Existem Movimentações de Caixa relacionadas ao funcionário");
            if (MesaBLL.valExistsEntregadorCadastrado(func.Ide)) throw new ExceptionFP("Existem mesas do tipo Entregador relacionadas ao funcionário.");
        }
        /// <summary>
        /// Returns true when some other non-deleted employee, one with a different Ide, already
        /// holds the same UserMercos value. isValidSaveForm uses it to reject duplicates.
        /// </summary>
        public static bool verifyUserMercos(Funcionario obj)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            // The three conditions match the three parameters below by name: UserMercos equal, Ide
            // different, Status not Excluido.
            db.where = SqlFilter.equal(() => db.tbl.UserMercos) + " AND " +
                       SqlFilter.notEqual(() => db.tbl.Ide) + " AND " +
                       SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.UserMercos), System.Data.SqlDbType.VarChar, obj.UserMercos),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.exists();
        }
        /// <summary>
        /// Only enforced when a PDV config has been loaded into Login.get.PDV (startLoginByPdv does
        /// this) and that config has FiltrarVendedoresDaFilial set.
        /// </summary>
        public static void isValidAccessFilial(Funcionario func)
        {
            // The seller passes if the group has Acessa_Todas_Filiais, or if it has a filial entry
            // for the current Login.get.Filial code that is not Apenas_Relatorio. A report-only
            // entry for the current filial is therefore not enough.
            if (Login.get.PDV != null && Login.get.PDV.FiltrarVendedoresDaFilial && !func.Permissao_Grupo.Acessa_Todas_Filiais && !func.Permissao_Grupo.Filiais.Any(i => i.Filial__Codigo.Equals(Login.get.Filial.Codigo) && !i.Apenas_Relatorio))
                throw new ExceptionFP("Vendedor informado não tem permissão para acessar a filial");
        }
        /// <summary>
        /// Requires the employee to be Liberado and to hold Acessar permission on
        /// Tela.Modulo_Gourmet, checked through CommonBLL.valPermissao.
        /// </summary>
        public static void validLoginGourmet(Funcionario f)
        {
            if (!f.Liberado) throw new ExceptionFP("Funcionário não liberado para uso do sistema");
            if (!CommonBLL.valPermissao(Tela.Modulo_Gourmet, Tipo.Acessar, f)) throw new ExceptionFP("Este usuário não possui acesso ao módulo Gourmet");
        }
        /// <summary>
        /// Runs first in save, before Ide is generated. verifyUserMercos therefore compares against
        /// whatever Ide the object carries at that moment.
        /// </summary>
        private static void isValidSaveForm(Funcionario obj)
        {
            // Each percentage must stay below 100. Negative values are rejected later, in isValid.
            if (obj.ComissaoVenda >= 100) throw new Util.Exceptions.ExceptionFP("Comissão de venda incorreto");
            if (obj.ComissaoServico >= 100) throw new Util.Exceptions.ExceptionFP("Comissão de serviço incorreto");
            if (obj.DescontoMaximo >= 100) throw new Util.Exceptions.ExceptionFP("Desconto máximo incorreto");
            // Only runs the database lookup when UserMercos is filled in.
            if (obj.UserMercos.isNotEmpty() && verifyUserMercos(obj)) throw new ExceptionFP("Já existe um funcionário com esse user no Mercos");
        }
        /// <summary>
        /// Writes the record with no validation at all. It chooses insert or update by whether the
        /// Ide already exists in the table.
        /// </summary>
        public static void saveWithoutValidate(Funcionario obj)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            // valNotExists ignores Status, so a soft-deleted row with the same Ide is updated in
            // place rather than inserted a second time.
            if (valNotExists(obj))
            {
                // When bridge mode is on but this is not the sync process, a new record is always
                // inserted with Codigo 0, whatever code the caller supplied.
                if (Login.get.ModoBridge && !Login.get.IsSyncBridge && obj.Codigo != 0) obj.Codigo = 0;
                db.insert(obj);
            }
            else
                db.update(obj);
        }
        /// <summary>
        /// The order is fixed. Form checks run first, then Ide, Data_Alteracao and Codigo are
        /// filled so that isValid and valCodigo see final values, and then the record is written.
        /// </summary>
        public static void save(Funcionario obj)
        {
            isValidSaveForm(obj);

            // A new employee gets its Guid here, before isValid runs. valCodigo can then exclude
            // the record's own Ide.
            if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();
            // During sync, Data_Alteracao is left unchanged, so a received row keeps the timestamp
            // it arrived with. listAllBridge selects rows by that column.
            if (!Login.get.IsSyncBridge) obj.Data_Alteracao = DateTime.Now;
            // Only the sync process generates a code here. genCodigo either reuses the code
            // already stored for this Ide or takes nextCodigo.
            if (obj.Codigo.Equals(0) && Login.get.IsSyncBridge) obj.Codigo = genCodigo(obj);

            // Runs after the Codigo assignment. In sync mode the zero-code checks therefore see
            // the generated value.
            isValid(obj);
            saveWithoutValidate(obj);
        }
        /// <summary>
        /// Saves inside one transaction and, under sync, resolves code collisions across both
        /// databases. The apagadoFuncionario parameter is not read anywhere in the method.
        /// </summary>
        public static void saveTransaction(Funcionario obj, bool apagadoFuncionario = false, bool isBridgeUpload = false)
        {
            try
            {
                Funcionario f = new Funcionario();

                // Opens the transaction shared by delByBridge, updateRelacionadosIde and save. A
                // failure anywhere before Commit leads to the Rollback in the catch block.
                DbHelper.get.BeginTransaction();

                // Under sync, the employee that already holds the incoming Codigo is looked up. If
                // it is a different Ide, that row is deleted and all references to it are moved to
                // the incoming Ide before the save.
                if (Login.get.IsSyncBridge)
                {
                    f = get(obj.Codigo);
                    // Example: the local code 12 belongs to Ide A and the incoming record has code
                    // 12 with Ide B. A is hard-deleted, every foreign key that pointed to A is
                    // changed to point to B, and B is then saved.
                    if (!f.Ide.Equals(Guid.Empty) && !f.Ide.Equals(obj.Ide))
                    {
                        delByBridge(f);
                        updateRelacionadosIde(f.Ide, obj.Ide);
                    }
                }

                // save runs the full validation inside the transaction. A thrown validation error
                // therefore rolls back the delete and the key updates above.
                save(obj);

                DbHelper.get.Commit();

                // The same condition as before the save. The foreign keys are moved a second time
                // on the other connection so that both databases point to the new Ide.
                if (Login.get.IsSyncBridge && !f.Ide.Equals(Guid.Empty) && !f.Ide.Equals(obj.Ide))
                {
                    // isBridgeUpload selects which side is "the other one": local for an upload
                    // and bridge otherwise. The switch is undone right after the second commit.
                    if (isBridgeUpload) Entity.Connection.Instance.changeToLocal();
                    else Entity.Connection.Instance.changeToBridge();

                    // This runs as a separate transaction on the switched connection. The first
                    // commit has already happened, so that first save stays in place even if this
                    // step fails.
                    DbHelper.get.BeginTransaction();
                    updateRelacionadosIde(f.Ide, obj.Ide);
                    DbHelper.get.Commit();

                    if (isBridgeUpload) Entity.Connection.Instance.changeToBridge();
                    else Entity.Connection.Instance.changeToLocal();
                }
            }
            catch
            {
                // Rethrows after rolling back, so callers still receive the original exception.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Updates only the ExibirAgendaInicial column, and only for the row of the currently
        /// logged-in user (Login.get.User.Ide).
        /// </summary>
        public static void updateExibirAgendaInicial(bool exibeAgendaInicial)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.ExibirAgendaInicial) ?? "";
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Ide) ?? "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ExibirAgendaInicial), System.Data.SqlDbType.Bit, exibeAgendaInicial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, Login.get.User.Ide)
            };
            db.updateField();
        }
        /// <summary>
        /// Moves every reference from ideAntigo to ideNovo in each listed table, by calling each
        /// module's updateForeignKeysFuncionario in turn. It opens no transaction itself. Inside
        /// saveTransaction it runs within that method's transaction.
        /// </summary>
        private static void updateRelacionadosIde(Guid ideAntigo, Guid ideNovo)
        {
            Cli_ForBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            DeliveryBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            Email_LogBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            EtiquetaBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            ProducaoBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            Financeiro_CaixaBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            Financeiro_Caixa_MovBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            Financeiro_ContaBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            LogBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            MovimentoBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            Movimento_MesaBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            Movimento_ProdutoBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            PDVBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            ProdutoGradeBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
            Usuarios_AtivosBLL.updateForeignKeysFuncionario(ideAntigo, ideNovo);
        }
        /// <summary>
        /// Never returns false: the result is either true or an exception. Access is granted under
        /// sync, for a null employee or empty Ide, for a superuser group, or when the group has no
        /// active operations at all.
        /// </summary>
        public static bool validOperacao(Funcionario funcionario, int codOperacao)
        {
            // Example: a group whose active operations are {3, 5} gets true for codOperacao 5 and
            // an exception for 7. A group with no active operations gets true for any code.
            if (Login.get.IsSyncBridge || funcionario == null || funcionario.Ide.isEmpty() || funcionario.Permissao_Grupo.Superusuario || funcionario.Permissao_Grupo.OperacaoOnlyAtivo().Count.isZero())
                return true;
            else if (funcionario.Permissao_Grupo.OperacaoOnlyAtivo().Any(i => i.Operacao__Codigo.Equals(codOperacao)))
                return true;
            else throw new Util.Exceptions.ExceptionFP("O usuário logado não possui acesso à operação selecionada");
        }
        /// <summary>
        /// Used for the first setup. It fills Ide and Data_Alteracao the same way save does, but
        /// skips both validation passes and the Codigo generation.
        /// </summary>
        public static void saveConfiguracaoInicial(Funcionario funcionario)
        {
            funcionario.Ide = funcionario.Ide.genGuidIfEmpty();
            if (!Login.get.IsSyncBridge) funcionario.Data_Alteracao = DateTime.Now;
            saveWithoutValidate(funcionario);
        }
        /// <summary>
        /// Deletes with a rule per mode. Outside sync the delete is first validated. With BridgeOn
        /// the row is only marked Excluido so that the change can be synced. Otherwise it is
        /// removed physically.
        /// </summary>
        public static void del(Funcionario obj)
        {
            try
            {
                // Validation happens before the transaction opens. A rejected delete therefore
                // throws into the catch block, which still calls Rollback.
                if(!Login.get.IsSyncBridge) isValidDelete(obj);

                DbHelper.get.BeginTransaction();

                // The soft delete goes through save, so the whole save validation also runs and
                // Data_Alteracao is refreshed. Data_Alteracao is what listAllBridge uses to pick
                // rows for sync.
                if (!Login.get.IsSyncBridge && Login.get.BridgeOn)
                {
                    obj.Status = Registro.Status.Excluido.toInt();
                    save(obj);
                }
                else
                {
                    // A physical delete by Ide only. Status is not checked, so an already
                    // soft-deleted row is removed too.
                    FuncionarioDAL db = new FuncionarioDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                    };
                    db.del();
                }

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        public static void delAll() =>
            new FuncionarioDAL().delAll();
        /// <summary>
        /// Hard-deletes by Ide with no validation and no transaction of its own. saveTransaction
        /// calls it inside its transaction to clear a row whose code collides with an incoming one.
        /// </summary>
        public static void delByBridge(Funcionario obj)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            };
            db.del();
        }
        public static void updateForeignKeyPermissao_Grupo(Guid ideAntigo, Guid ideNovo)
        {
            updatePermissao_Grupo__Ide(ideAntigo, ideNovo);
        }
        /// <summary>
        /// Moves every employee, deleted ones included, from one permission group Ide to another in
        /// a single column update.
        /// </summary>
        public static void updatePermissao_Grupo__Ide(Guid ideAntigo, Guid ideNovo)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Permissao_Grupo__Ide) ?? "";
            // The "old" suffix gives the filter parameter a name distinct from the SET parameter
            // on the same column, so each value can be bound separately.
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Permissao_Grupo__Ide, "old") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Permissao_Grupo__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Permissao_Grupo__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }
        /// <summary>
        /// Returns the value db.getLast yields for Codigo among non-deleted rows, plus one. It
        /// returns 1 when getLast yields null.
        /// </summary>
        public static int nextCodigo()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            
            int? codigo = db.getLast();

            // Example: if getLast returns 41 the result is 42; on an empty table the result is 1.
            return codigo == null ? 1 : ((int)codigo) + 1;
        }
        /// <summary>
        /// Returns 0 when not under sync and the object already carries a nonzero code. Under sync
        /// a code already stored for this Ide is kept, so re-syncing a record never renumbers it.
        /// </summary>
        public static int genCodigo(Funcionario o)
        {
            int retorno = 0;

            // Non-short-circuit "|" means both sides are evaluated. The left side queries the
            // database only when IsSyncBridge is true, because "&&" short-circuits inside it.
            if ((Login.get.IsSyncBridge && getOnlyFuncionario(o.Ide).Codigo == 0) | (!Login.get.IsSyncBridge && o.Codigo == 0))
                retorno = nextCodigo();
            else if (Login.get.IsSyncBridge)
                retorno = getOnlyFuncionario(o.Ide).Codigo;

            return retorno;
        }
        /// <summary>
        /// Reads only the plain employee row with no joins. genCodigo uses it only for the stored
        /// Codigo.
        /// </summary>
        private static Funcionario getOnlyFuncionario(Guid pk)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.get();
        }
        /// <summary>
        /// Looks up one employee with the full set of joins, combining createFullFuncionario's
        /// status filter with an equality on Ide. The int overload below does the same with Codigo.
        /// </summary>
        public static Funcionario getFullFuncionario(Guid ideFuncionario)
        {
            FuncionarioDAL db = createFullFuncionario();
            db.where += " AND (" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideFuncionario));
            return db.getFullJoin();
        }
        public static Funcionario getFullFuncionario(int codigo)
        {
            FuncionarioDAL db = createFullFuncionario();
            db.where += " AND (" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo));
            return db.getFullJoin();
        }
        /// <summary>
        /// Extends createJoinDAL with the funcao, setor and jornada-de-trabalho tables. It resets
        /// where and param to the status filter, so callers append their filter with " AND " and
        /// param.Add.
        /// </summary>
        private static FuncionarioDAL createFullFuncionario()
        {
            FuncionarioDAL db = createJoinDAL();

            // The explicit line breaks only lay out the generated SQL. The selected columns must
            // stay aligned with what getFullJoin maps.
            db.select += ", " + db.tbl.FuncionarioFuncaoDR.allFields() + ", \r\n                              " +
                                db.tbl.FuncionarioSetorDR.allFields() + ",\r\n                              " +
                                db.tbl.JornadaTrabalhoCoreDR.allFields();
            db.join += DALCore.Databases.SqlRecords.SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.FuncionarioFuncaoDR.TABLE_ALIAS, () => db.tbl.FuncionarioFuncao__Ide, () => db.tbl.FuncionarioFuncaoDR.Ide) + "\r\n                          " +
                                DALCore.Databases.SqlRecords.SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.FuncionarioSetorDR.TABLE_ALIAS, () => db.tbl.FuncionarioSetor__Ide, () => db.tbl.FuncionarioSetorDR.Ide) + "\r\n                          " +
                                DALCore.Databases.SqlRecords.SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.JornadaTrabalhoCoreDR.TABLE_ALIAS, () => db.tbl.JornadaTrabalho__Ide, () => db.tbl.JornadaTrabalhoCoreDR.Ide);
            // Overwrites any where from createJoinDAL. That is harmless, because createJoinDAL
            // sets none.
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };

            return db;
        }
        /// <summary>
        /// Builds the base join shared by get, getComPermissao and createFullFuncionario. It sets
        /// select and join but no where, so every caller must set db.where and db.param.
        /// </summary>
        private static FuncionarioDAL createJoinDAL()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.CaixaPadraoDR.allFields() + ", " + db.tbl.VeiculoDR.allFields() + ", " + db.tbl.Permissao_GrupoDR.allFields();
            // The default cash register is matched by CaixaPadraoDR.Codigo, not by an Ide. Each
            // join is requested as INNER_JOIN, so an employee lacking a match in any of the three
            // tables is left out of the result.
            db.join = DALCore.Databases.SqlRecords.SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.CaixaPadraoDR.TABLE_ALIAS, () => db.tbl.Caixa_Padrao, () => db.tbl.CaixaPadraoDR.Codigo, db.tbl.TABLE_ALIAS) + " \r\n                    " +
                           DALCore.Databases.SqlRecords.SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.VeiculoDR.TABLE_ALIAS, () => db.tbl.Veiculo__Ide, () => db.tbl.VeiculoDR.Ide) + " \r\n                    " +
                           DALCore.Databases.SqlRecords.SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Permissao_GrupoDR.TABLE_ALIAS, () => db.tbl.Permissao_Grupo__Ide, () => db.tbl.Permissao_GrupoDR.Ide);
            return db;
        }
        public static Funcionario get(Guid ideFuncionario)
        {
            FuncionarioDAL db = createJoinDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideFuncionario),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.getJoin();
        }
        public static Funcionario get(int codigo)
        {
            FuncionarioDAL db = createJoinDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.getJoin();
        }
        /// <summary>
        /// Prepares the base join with the status filter already in where and param. The two
        /// getComPermissao overloads then append their key filter with " AND ".
        /// </summary>
        private static FuncionarioDAL createJoinForPermissao()
        {
            FuncionarioDAL db = createJoinDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db;
        }
        /// <summary>
        /// Replaces the group loaded by the join with the one from Permissao_GrupoBLL.getJoin. That
        /// is only done when an employee was found, so an empty result is returned unchanged.
        /// </summary>
        private static Funcionario fillPermissao(Funcionario funcionario)
        {
            if (funcionario.Ide.isNotEmpty())
                funcionario.Permissao_Grupo = Permissao_GrupoBLL.getJoin(funcionario.Permissao_Grupo.Ide);

            return funcionario;
        }
        /// <summary>
        /// Returns the employee with a fully loaded permission group. validOperacao and
        /// isValidAccessFilial read the operations and filiais of that group.
        /// </summary>
        public static Funcionario getComPermissao(Guid ideFuncionario)
        {
            FuncionarioDAL db = createJoinForPermissao();
            db.where += " AND " + SqlFilter.equal(() => db.tbl.Ide);
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideFuncionario));
            return fillPermissao(db.getJoin());
        }
        public static Funcionario getComPermissao(int codigo)
        {
            FuncionarioDAL db = createJoinForPermissao();
            db.where += " AND " + SqlFilter.equal(() => db.tbl.Codigo);
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo));
            return fillPermissao(db.getJoin());
        }
        /// <summary>
        /// Turns a missing employee into a user-facing error instead of returning an object with an
        /// empty Ide.
        /// </summary>
        public static Funcionario getAndValidFuncionario(Guid ide)
        {
            Funcionario f = BLL.FuncionarioBLL.getComPermissao(ide);
            if (f.Ide.isEmpty()) throw new Util.Exceptions.ExceptionFP("Não foi possível identificar o vendedor selecionado.");
            return f;
        }
        /// <summary>
        /// Searches with paging for the search screens. The boolean flags each add one more " AND "
        /// filter, and every parameter joins the list that starts with Status.
        /// </summary>
        public static List<Funcionario> list(string criterio, string orderby, int skip, int take, bool onlyAtivos = false, bool onlyVendedores = false, bool onlyFilialAtual = false, bool onlyEntragadores = false)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            // DISTINCT keeps one row per employee when the optional filial join below matches
            // several group-filial rows.
            db.select = "DISTINCT " + db.tbl.allFields() + ", " + db.tbl.Permissao_GrupoDR.allFields();
            db.join = " " + DALCore.Databases.SqlRecords.SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Permissao_GrupoDR.TABLE_ALIAS, () => db.tbl.Permissao_Grupo__Ide, () => db.tbl.Permissao_GrupoDR.Ide, db.tbl.TABLE_ALIAS) + " ";
            db.where = " " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };

            // A criterion made only of digits matches either the exact Codigo or an exact Nome.
            // Anything else is matched against Nome with LIKE.
            if (criterio.isNotEmpty())
            {
                int cod = 0;
                // Example: "25" finds the employee with code 25 or any employee whose name is
                // exactly "25".
                if (int.TryParse(criterio, out cod))
                {
                    db.where += " AND ( " + SqlFilter.equal(() => db.tbl.Codigo) + " OR " + SqlFilter.equal(() => db.tbl.Nome) + " )";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, cod));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, criterio));
                }
                else
                {
                    // When the criterion starts with "*", the uppercased rest is split on "*". For
                    // example, "*joao*silva" gives ["JOAO", "SILVA"], and likeAll receives those
                    // pieces.
                    List<string> val = criterio.ToUpper().Substring(1).Split('*').ToList();
                    // Without a leading "*", the like filter uses the Nome parameter below,
                    // wrapped as "%criterio%". For example, "ana" matches any name containing ana.
                    db.where += (criterio.Substring(0, 1).Equals("*") ? " AND " + SqlFilter.likeAll(() => db.tbl.Nome, val, true, null, "", null, true) + " " : " AND " + SqlFilter.like(() => db.tbl.Nome) + " ");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, "%" + criterio + "%"));
                }
            }

            // Inativo <> true, since the bound value is onlyAtivos, which is true inside this
            // branch.
            if (onlyAtivos)
            {
                db.where += " AND " + SqlFilter.notEqual(() => db.tbl.Inativo) + " ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, onlyAtivos));
            }

            if (onlyVendedores)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Vendedor) + " ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor), System.Data.SqlDbType.Bit, true));
            }

            if (onlyEntragadores)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Entregador) + " ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Entregador), System.Data.SqlDbType.Bit, true));
            }

            // Restricts the list to employees whose group may use the current Login.get.Filial,
            // either through an entry for that filial or through Acessa_Todas_Filiais.
            if (onlyFilialAtual)
            {
                // The join condition also requires Apenas_Relatorio = false and a non-deleted link
                // row. Groups that only have report access to the filial therefore contribute no
                // link rows.
                db.join += " " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Permissao_GrupoDR.PermissaoGrupoFilialDR.TABLE_ALIAS, () => db.tbl.Permissao_GrupoDR.Ide, () => db.tbl.Permissao_GrupoDR.PermissaoGrupoFilialDR.Grupo__Ide) + " AND " +
                                        SqlFilter.equal(() => db.tbl.Permissao_GrupoDR.PermissaoGrupoFilialDR.Apenas_Relatorio) + " AND " +
                                        SqlFilter.notEqual(() => db.tbl.Permissao_GrupoDR.PermissaoGrupoFilialDR.Status) + " ";
                // The OR lets a group with Acessa_Todas_Filiais through even though its joined
                // filial row belongs to a different filial.
                db.where += " AND ((" + SqlFilter.equal(() => db.tbl.Permissao_GrupoDR.PermissaoGrupoFilialDR.Filial__Codigo) + " AND " +
                                        SqlFilter.notEqual(() => db.tbl.Permissao_GrupoDR.PermissaoGrupoFilialDR.Status) + @") 
                                OR " + SqlFilter.equal(() => db.tbl.Permissao_GrupoDR.Acessa_Todas_Filiais) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Permissao_GrupoDR.Acessa_Todas_Filiais), System.Data.SqlDbType.Bit, true));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Permissao_GrupoDR.PermissaoGrupoFilialDR.Filial__Codigo), System.Data.SqlDbType.Int, Login.get.Filial.Codigo));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Permissao_GrupoDR.PermissaoGrupoFilialDR.Apenas_Relatorio), System.Data.SqlDbType.Bit, false));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Permissao_GrupoDR.PermissaoGrupoFilialDR.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido));
            }

            // Sorts by Nome ascending unless the caller passes its own order-by text, which is
            // used as given.
            db.orderby = orderby.isEmpty() ? " " + SqlOrderBy.ascending(() => db.tbl.Nome) + " " : orderby;
            db.skip = skip;
            db.take = take;

            return db.listForSearch();
        }
        public static string getOnlyTableAlias() => SqlField.onlyTableAlias(() => new FuncionarioDR().Ide);
        /// <summary>
        /// Active, non-deleted employees marked as Garcom or Caixa, ordered by Codigo.
        /// </summary>
        public static List<Funcionario> listFuncsGourmet()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "((" + SqlFilter.equal(() => db.tbl.Garcom) + ") OR (" + SqlFilter.equal(() => db.tbl.Caixa) + @")) AND 
                          (" + SqlFilter.equal(() => db.tbl.Inativo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Garcom), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = SqlField.tableAndField(() => db.tbl.Codigo);
            return db.listOrderBy();
        }
        /// <summary>
        /// Active, non-deleted employees marked as Garcom, ordered by Codigo.
        /// </summary>
        public static List<Funcionario> listGarcons()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Garcom) + @") AND 
                          (" + SqlFilter.equal(() => db.tbl.Inativo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Garcom), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = SqlField.tableAndField(() => db.tbl.Codigo);
            return db.listOrderBy();
        }
        /// <summary>
        /// Active, non-deleted employees marked as Entregador, ordered by Codigo.
        /// </summary>
        public static List<Funcionario> listCondutores()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Entregador) + @") AND 
                          (" + SqlFilter.equal(() => db.tbl.Inativo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Entregador), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = SqlField.tableAndField(() => db.tbl.Codigo);
            return db.listOrderBy();
        }
        /// <summary>
        /// Every non-deleted employee, active or inactive, ordered by Codigo.
        /// </summary>
        public static List<Funcionario> listAll()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = SqlField.tableAndField(() => db.tbl.Codigo);
            return db.listOrderBy();
        }
        /// <summary>
        /// Selects by Data_Alteracao inside BridgeBLL.DateRangeToSync and with no Status filter, so
        /// soft-deleted rows in that window are returned too.
        /// </summary>
        public static List<Funcionario> listAllBridge()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            // The "IN" and "FN" suffixes name the start and end parameters of the between filter,
            // matching the two parameters created below.
            db.where = "(" + SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }
        /// <summary>
        /// Non-deleted employees with Inativo false, ordered by Codigo.
        /// </summary>
        public static List<Funcionario> listAtivos()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Inativo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = SqlField.tableAndField(() => db.tbl.Codigo);
            return db.listOrderBy();
        }
        /// <summary>
        /// Active, non-deleted sellers, ordered by Nome instead of Codigo.
        /// </summary>
        public static List<Funcionario> listVendedoresAtivos()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = SqlFilter.equal(() => db.tbl.Inativo) + " AND " + SqlFilter.equal(() => db.tbl.Vendedor) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome) ?? "";
            return db.listOrderBy();
        }
        /// <summary>
        /// Active, non-deleted employees that have a stored TemplateDigital that is neither null
        /// nor an empty string.
        /// </summary>
        public static List<Funcionario> listDigitais()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            // Both the null test and the inequality against string.Empty are needed. In SQL an
            // inequality against a NULL value is not true, and a stored empty string is not null.
            db.where = @" " + SqlFilter.isNotNull(() => db.tbl.TemplateDigital) + @" 
                           AND " + SqlFilter.notEqual(() => db.tbl.TemplateDigital) + @" 
                           AND " + SqlFilter.equal(() => db.tbl.Inativo) + @" 
                           AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TemplateDigital), System.Data.SqlDbType.VarChar, string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = SqlField.tableAndField(() => db.tbl.Codigo);
            return db.listOrderBy();
        }
        /// <summary>
        /// True when any non-deleted employee references the given vehicle. hasAnyFuncao,
        /// hasAnySetor and hasAnyByPermissaoGrupo apply the same pattern to their own foreign key.
        /// </summary>
        public static bool hasAnyByVeiculo(Guid veiculoIde)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Veiculo__Ide) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Veiculo__Ide), System.Data.SqlDbType.UniqueIdentifier, veiculoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.exists();
        }
        public static bool hasAnyFuncao(Guid funcaoIde)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.FuncionarioFuncao__Ide) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FuncionarioFuncao__Ide), System.Data.SqlDbType.UniqueIdentifier, funcaoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.exists();
        }
        public static bool hasAnySetor(Guid setorIde)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.FuncionarioSetor__Ide) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.FuncionarioSetor__Ide), System.Data.SqlDbType.UniqueIdentifier, setorIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.exists();
        }
        public static bool hasAnyByPermissaoGrupo(Guid grupoIde)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Permissao_Grupo__Ide) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Permissao_Grupo__Ide), System.Data.SqlDbType.UniqueIdentifier, grupoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.exists();
        }
        /// <summary>
        /// Authenticates the employee for a filial and then fills the Login singleton. Every later
        /// Login.get reading in this class depends on this having run. Only the exceptionPassword
        /// flag skips the password comparison.
        /// </summary>
        public static void startLogin(Filial filial, Funcionario funcionario, string versaoApp, string senha = null, bool exceptionPassword = false, bool isSyncBridge = false, int syncServerBridge = 0, bool mibevio = false, bool server = false)
        {
            PDV pdv = new PDV();
            Guid funcionarioBloqueado = Guid.Empty;
            bool temPermissao = false;
            bool bloqueiaMesmoFuncionario = false;
            // Fetched before any other check, so the lookup runs even when the login is then
            // rejected.
            Permissao permissaoForaHorario = PermissaoBLL.getByFuncionario(funcionario, Tela.Acessar_Caixa_Bloqueado.Codigo);

            // Runs before the other checks. A filial without a Serie_PDV_INI key therefore fails
            // here, with the wording that checkSerial chooses.
            checkSerial(filial.Codigo);

            // A null password becomes empty, which means the comparison below does not fail on
            // null.
            senha = senha == null ? string.Empty : senha;
            if (filial.Codigo == 0) throw new Util.Exceptions.ExceptionFP("Filial inválida, verifique se o código está correto");

            // The comparison ignores case. A Codigo of 0 or less is always rejected with the
            // generic user-or-password message, even when exceptionPassword is true.
            if (funcionario.Codigo > 0 && (exceptionPassword || funcionario.CryptoSenha.Equals(senha.ToUpper(), StringComparison.CurrentCultureIgnoreCase)))
            {
                validStartLogin(funcionario);

                // A sync-bridge login skips this check.
                if (!isSyncBridge) funcionario.checkFilial(Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators.PermissaoAcessoFilial.TodosMarcadosSemApenasRelatorio, filial); //Verifica se está válido para acessar a Filial, caso contrário exceção para funcionário não liberado para acesso na filial.

                Login.get.Machine_Name = System.Environment.MachineName.ToString().Trim();
                // The PDV is looked up by this machine's name. Bloqueado_Por__Ide tells who, if
                // anyone, has locked it.
                pdv = PDVBLL.get(Login.get.Machine_Name);
                funcionarioBloqueado = pdv.Bloqueado_Por__Ide;
                string nomeFuncionarioBloqueado = get(funcionarioBloqueado).Nome;
                // A lock held by the same employee never blocks the login; that lock is released
                // at the end of the method.
                bloqueiaMesmoFuncionario = funcionarioBloqueado == funcionario.Ide;
                // Another employee may enter a locked register with Acessar_Caixa_Bloqueado
                // permission or as a superuser.
                if ((permissaoForaHorario.checkAccess || funcionario.Permissao_Grupo.Superusuario) && !bloqueiaMesmoFuncionario) temPermissao = true;
                // Example: a PDV locked by employee X and a user without that permission gives an
                // exception naming X. With mibevio set, the lock check is skipped.
                if (!funcionarioBloqueado.Equals(Guid.Empty) && !bloqueiaMesmoFuncionario && !temPermissao && !mibevio) throw new Util.Exceptions.ExceptionFP("Caixa bloqueado pelo usuário " + nomeFuncionarioBloqueado);
                // With mibevio, entry is refused instead for users who have the negative
                // permission NaoPermitirEntradaMibevio.
                if (mibevio) CommonBLL.valPermissaoNegativa(Tela.NaoPermitirEntradaMibevio, Tipo.Permitir, funcionario);

                // The session state is filled only after every check has passed, so a rejected
                // login leaves the previous Login values unchanged.
                Login.get.Filial = filial;
                Login.get.User = funcionario;
                Login.get.TabelaPrecoCustoPadrao__Ide = Configs.Tabela_Preco_ConfigBLL.get().Tabela_Padrao_Custo;
                Login.get.TabelaPrecoCustoMedioPadrao__Ide = Configs.Tabela_Preco_ConfigBLL.get().TabelaPadraoCustoMedio;
                Login.get.Machine_Mac = Util.Tool.getMACAdderess().ToUpper();
                Login.get.TokenBridge = Configs.Bridge_ConfigBLL.getToken();
                Login.get.AppVersion = versaoApp;
                ApiMercos.ConnectionMercosCore.get.CompanyToken = Login.get.Filial.CompanyTokenMercos.ToString();
                ApiMercos.ConnectionMercosCore.get.ModoDebug = Login.get.DebugMode;
                ApiScanntech.ConnectionScanntechCore.get.ModoDebug = Login.get.DebugMode;
                ApiPlugNotas.ConnectionPlugNotasCore.get.ModoDebug = Login.get.DebugMode;
                ApiCcmPedido.ConnectionCcmPedidosCore.get.TokenCcmPedido = string.Empty;

                // The ApiIfood connection settings are filled from the bridge config only for the
                // sync process.
                if (isSyncBridge)
                {
                    Login.get.Bridge = Configs.Bridge_ConfigBLL.get(false);

                    ApiIfood.ConnectionIfoodCore.get.Host = ApiIfood.API.URL;
                    ApiIfood.ConnectionIfoodCore.get.ClientId = "YOUR_CLIENT_ID";
                    ApiIfood.ConnectionIfoodCore.get.ClientSecret = "YOUR_CLIENT_SECRET";
                    ApiIfood.ConnectionIfoodCore.get.GrantType = "password";
                    ApiIfood.ConnectionIfoodCore.get.MerchantId = Login.get.Bridge.IdRestauranteIfood.ToString();
                    ApiIfood.ConnectionIfoodCore.get.UsernameRestaurante = Login.get.Bridge.UsernameRestauranteIfood;
                    ApiIfood.ConnectionIfoodCore.get.PasswordRestaurante = Login.get.Bridge.PasswordRestauranteIfood;
                    ApiIfood.ConnectionIfoodCore.get.TabelaPrecoPadrao__Ide = Login.get.Bridge.TabelaPrecoIfood__Ide;
                }

                // IsSyncBridge and ModoBridge are set here. Code running before this point still
                // sees the previous session's values.
                Login.get.IsSyncBridge = isSyncBridge;
                Login.get.ModoSync = (Bridge_Config.ModoSync)syncServerBridge;
                // The server flag selects which bridge config Bridge_ConfigBLL.get reads. Its
                // Ativado value decides ModoBridge for the session.
                Login.get.ModoBridge = Configs.Bridge_ConfigBLL.get(server).Ativado;
                // When bridge mode is off, BridgeServer is only ever set to true here, never
                // cleared.
                if (!Login.get.ModoBridge && Usuarios_Ativos_LogBLL.verifyAnyUALog()) //Caso encontre uma sessão em aberto no modo bridge, inicia no modo bridge para enviar logs da sessão
                    Login.get.BridgeServer = true;
                // The pending-billing check runs only when some tax operation has automatic ISS;
                // otherwise it is false without querying.
                Login.get.FaturamentoPendente = ClasseImpostoOperacaoBLL.existsOperacaoIssAutomatico() ? TabelaSimplesNacionalFaturamentoBLL.verifyFaturamentoPendente() : false;
            }
            else throw new Util.Exceptions.ExceptionFP("Usuário ou senha incorretos");

            //Gerar Log        
            if (!funcionarioBloqueado.Equals(Guid.Empty) & temPermissao) LogBLL.save(Tipo.Acessar, funcionario.Apelido + " entrou no sistema bloqueado por " + funcionarioBloqueado, new Tela() { Nome = "Principal" });
            else LogBLL.save(Tipo.Acessar, "Entrou no sistema", new Tela() { Nome = "Principal" });

            //Desbloquear caixa caso esteja bloqueado pelo mesmo funcionario
            if (bloqueiaMesmoFuncionario)
            {
                // Reached only when the same employee held the lock. Both lock fields are cleared
                // and saved, so the register is free again.
                pdv.Bloqueado_Por = 0;
                pdv.Bloqueado_Por__Ide = System.Guid.Empty;
                PDVBLL.save(pdv);
            }
        }
        /// <summary>
        /// The PDV login path: a normal, non-sync login with a password check, followed by loading
        /// the PDV config. isValidAccessFilial relies on that config.
        /// </summary>
        public static void startLoginByPdv(Filial filial, Funcionario funcionario, string versaoApp, string senha)
        {
            startLogin(filial, funcionario, versaoApp, senha, false, false, 0, false);
            // Must come after startLogin, because the config is read for the filial and user that
            // startLogin has just set.
            Login.get.PDV = Configs.Venda_Rapida_PDV_ConfigBLL.get();

            // Passes null to addSaldoDinheiroCaixaPdv.
            Financeiro_CaixaBLL.addSaldoDinheiroCaixaPdv(null);
        }
        /// <summary>
        /// Blocks employees that are not Liberado or are marked Inativo. startLogin calls it right
        /// after the password check.
        /// </summary>
        public static void validStartLogin(Funcionario funcionario)
        {
            if (!funcionario.Liberado) throw new Util.Exceptions.ExceptionFP("Funcionário não liberado para uso do sistema");
            if (funcionario.Inativo) throw new Util.Exceptions.ExceptionFP("Funcionário inativo");
        }
        /// <summary>
        /// Fails when no Serie_PDV_INI key belongs to the filial. It queries the filial only to
        /// choose between an invalid-filial message and a no-active-serial message.
        /// </summary>
        private static void checkSerial(int filial)
        {
            if (!KeysBLL.listByTipo((short)Keys.TIPO.Serie_PDV_INI).Exists(x => x.FilialObj.Codigo == filial))
            {
                if (FilialBLL.get(filial).Codigo == 0)
                    throw new Util.Exceptions.ExceptionFP("Filial inválida, verifique se o código está correto");
                else
                    throw new Util.Exceptions.ExceptionFP("Filial informada não possui serial ativo");
            }
        }
        /// <summary>
        /// Delivery employees with the same joins as createJoinDAL. There is no Inativo filter, so
        /// inactive entregadores are included.
        /// </summary>
        public static List<Funcionario> listJoinVeiculos()
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.CaixaPadraoDR.allFields() + ", " + db.tbl.VeiculoDR.allFields() + ", " + db.tbl.Permissao_GrupoDR.allFields();
            db.join = DALCore.Databases.SqlRecords.SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.CaixaPadraoDR.TABLE_ALIAS, () => db.tbl.Caixa_Padrao, () => db.tbl.CaixaPadraoDR.Codigo, db.tbl.TABLE_ALIAS) + " \r\n                " +
                      DALCore.Databases.SqlRecords.SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.VeiculoDR.TABLE_ALIAS, () => db.tbl.Veiculo__Ide, () => db.tbl.VeiculoDR.Ide) + " \r\n                " +
                      DALCore.Databases.SqlRecords.SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Permissao_GrupoDR.TABLE_ALIAS, () => db.tbl.Permissao_Grupo__Ide, () => db.tbl.Permissao_GrupoDR.Ide);
            db.where = "(" + SqlFilter.equal(() => db.tbl.Entregador) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Entregador), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };

            db.orderby = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            return db.listJoinOrderBy();
        }
        /// <summary>
        /// Rewrites only the Codigo column of the row with the object's Ide. It does no range or
        /// uniqueness validation.
        /// </summary>
        public static void upCodigo(Funcionario obj)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Codigo) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            db.updateField();
        }
        /// <summary>
        /// True when no row at all, deleted or not, has this Ide.
        /// </summary>
        public static bool valNotExists(Funcionario obj)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }
        /// <summary>
        /// True when another non-deleted employee, with a different Ide, already uses this Codigo.
        /// </summary>
        public static bool valCodigo(Funcionario obj)
        {
            FuncionarioDAL db = new FuncionarioDAL();
            db.where = SqlFilter.equal(() => db.tbl.Codigo) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Ide) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };

            return db.exists();
        }
        /// <summary>
        /// Shared precondition for both recovery methods: the filial must have an active serial,
        /// the employee must have an Ide, and the code must be exactly seven characters long.
        /// </summary>
        private static void validRecoveryPassword(Filial filial, Funcionario funcionario, string twoFactor)
        {
            checkSerial(filial.Codigo);

            if (funcionario.Ide.isEmpty())
                throw new Util.Exceptions.ExceptionFP("Não foi possível identificar o funcionário");

            // The length is checked on the raw input, before the special characters are removed
            // for the comparison.
            if (twoFactor.Length != 7)
                throw new Util.Exceptions.ExceptionFP("Senha do suporte inválida.");
        }
        /// <summary>
        /// Accepts the support code if it matches either the code derived from the filial's
        /// Serie_PDV_INI key or the code derived from a key with Serie ATIVAR_LANMERA_INCORPORADO.
        /// It then logs the recovery and returns the employee's CryptoSenha.
        /// </summary>
        public static string RecoveryPassword(Filial filial, Funcionario funcionario, string twoFactor, string versionApp)
        {
            validRecoveryPassword(filial, funcionario, twoFactor);

            // Both sides of the comparison come from KeysBLL.generateTwoFactor. The input is only
            // normalized with removeCaracteresEspeciaisExcetoPonto before it is compared.
            Entity.Keys k = KeysBLL.getSerial(Entity.Keys.TIPO.Serie_PDV_INI, filial);
            String highSideTwoFactor = KeysBLL.generateTwoFactor(k);

            if (highSideTwoFactor.Equals(Util.Extensions.StringExtension.removeCaracteresEspeciaisExcetoPonto(twoFactor)))
                return ShowSenhaAndSaveLog(filial, funcionario, twoFactor, versionApp);
            else
            {
                // The second attempt uses a key built only from the ATIVAR_LANMERA_INCORPORADO
                // series, independent of the filial.
                highSideTwoFactor = KeysBLL.generateTwoFactor(new Keys()
                {
                    Serie = Keys.ATIVAR_LANMERA_INCORPORADO
                });
                if (highSideTwoFactor.Equals(Util.Extensions.StringExtension.removeCaracteresEspeciaisExcetoPonto(twoFactor)))
                    return ShowSenhaAndSaveLog(filial, funcionario, twoFactor, versionApp);
                else
                    throw new Util.Exceptions.ExceptionFP("Senha inválida");
            }
        }
        /// <summary>
        /// Writes a Permitir log entry under the Funcionario screen that records the employee code,
        /// the Ide and the normalized code used. It then returns CryptoSenha.
        /// </summary>
        private static string ShowSenhaAndSaveLog(Filial filial, Funcionario funcionario, string senhaLiberacaoUtilizada, string versionApp)
        {
            string descricao = string.Format("Recuperado a senha do funcionário {0} - Ide {1}: senha liberação: {2}", funcionario.Codigo, funcionario.Ide, senhaLiberacaoUtilizada.removeCaracteresEspeciaisExcetoPonto());

            var log = new Log(filial, funcionario, Tipo.Permitir.ToString(), Tela.Funcionario.Nome, descricao, versionApp);
            LogBLL.save(log);
            return funcionario.CryptoSenha;
        }
        /// <summary>
        /// Same checks and comparison as RecoveryPassword, but it only confirms the code. It never
        /// returns false; a mismatch throws.
        /// </summary>
        public static bool validTwoFactorAuth(Filial filial, Funcionario funcionario, string twoFactor)
        {
            validRecoveryPassword(filial, funcionario, twoFactor);

            Entity.Keys k = KeysBLL.getSerial(Entity.Keys.TIPO.Serie_PDV_INI, filial);
            String highSideTwoFactor = KeysBLL.generateTwoFactor(k);
            if (highSideTwoFactor.Equals(Util.Extensions.StringExtension.removeCaracteresEspeciaisExcetoPonto(twoFactor)))
                return true;
            else
            {
                highSideTwoFactor = KeysBLL.generateTwoFactor(new Entity.Keys()
                {
                    Serie = Entity.Keys.ATIVAR_LANMERA_INCORPORADO
                });
                if (highSideTwoFactor.Equals(Util.Extensions.StringExtension.removeCaracteresEspeciaisExcetoPonto(twoFactor)))
                    return true;
                else
                    throw new Util.Exceptions.ExceptionFP("Senha inválida");
            }
        }
    }
}
