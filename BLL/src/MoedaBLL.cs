/*
 * Business rules for the Moeda (currency) entity, sitting between callers and MoedaDAL. Each
 * method builds a fresh MoedaDAL, sets a SQL where text with matching SqlParameter values, and
 * calls a DAL operation. Writes go through saveTransaction or del. These open a transaction, check
 * permissions, log the action, and commit or roll back. The Entity.Login flags IsSyncBridge and
 * BridgeOn change the behaviour: validation, timestamping and hard versus soft deletion. Reads
 * hide rows whose Status is Excluido, except the bridge queries, which select by DataAlteracao
 * alone.
 */
using DAL;
using DALCore.Databases.SqlRecords;
using Util;
using Util.Exceptions;
using System;
using System.Collections.Generic;
using System.Data;
using Util.Extensions;
using System.Data.SqlClient;
using System.Linq;
using Util.Enumerators;
using static DAL.DataRecords.MoedaDR;

namespace BLL
{

    /// <summary>
    /// BLL destinada a centralizar as regras de negócio da Entidade Moeda
    /// </summary>
    public class MoedaBLL
    {
  
        /// <summary>
        /// Método isValid, valida se todos os dados obrigatórios da entidade estão preenchidos.
        /// </summary>
        public static void isValid(Entity.Moeda obj)
        {

            // An empty Ide is only accepted for the BRL currency. Every other currency must
            // already carry an Ide.
            if (obj.Ide.isEmpty() && !obj.Currency__Code.Equals("BRL"))
                throw new ExceptionFP("Ide é obrigatória.");

            if (obj.Codigo.isEmpty())
                throw new ExceptionFP("Código é obrigatório.");

            if (obj.Currency__Code.isEmpty())
                throw new ExceptionFP("Moeda é obrigatório.");

            if (obj.Nome.isEmpty())
                throw new ExceptionFP("Nome é obrigatório.");

            // The duplicate currency check queries the database, so it is skipped when the login
            // is a sync bridge.
            if (!Entity.Login.get.IsSyncBridge)
                if (valExistsMoeda(obj))
                    throw new ExceptionFP("Essa moeda já está cadastrada.");

        }

        /// <summary>
        /// Método valExistsMoeda, valida se o valor da moeda já existe na base de dados quando é gravado.
        /// </summary>
        public static bool valExistsMoeda(Entity.Moeda obj)
        {
            // Finds a different record (Ide not equal to obj.Ide) with the same Currency__Code
            // that has not been deleted. Re-saving the same record therefore never counts as a
            // duplicate, and a deleted record may share the code.
            var db = new MoedaDAL();
            db.where = $"({SqlFilter.notEqual(() => db.tbl.Ide)})" +
                          $" AND\r\n                          ({SqlFilter.equal(() => db.tbl.Currency__Code)})" +
                          $" AND\r\n                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Currency__Code), SqlDbType.VarChar, obj.Currency__Code),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };

            // True means another live record already uses this currency code, and isValid rejects
            // the save.
            return db.exists();
        }

        /// <summary>
        /// Método isValidDelete, valida se os dados passados são aptos para exclusão.
        /// </summary>
        public static void isValidDelete(Entity.Moeda obj)
        {
            // Only blocks BRL when its Ide is empty. A BRL record that has an Ide passes this
            // check.
            if (obj.Ide.isEmpty() && obj.Currency__Code.Equals("BRL"))
                throw new ExceptionFP("A moeda BRL não pode ser excluída.");
        }

        /// <summary>
        /// Método valNotExists, valida se a Ide passada existe na base de dados para update.
        /// </summary>
        public static bool valNotExists(Entity.Moeda obj)
        {
            // Looks the Ide up without filtering Status, so a soft-deleted row still counts as
            // existing and is updated rather than re-inserted.
            var db = new MoedaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return db.notExists();
        }

        /// <summary>
        /// Método save, para salvar um objeto
        /// </summary>
        public static void save(Entity.Moeda obj)
        {
            //Caso o Ide for vazio, nova inclusão do registro, caso preenchido update do registro baseado na chave Ide
            if (obj.Ide.isEmpty())
                obj.Ide = Guid.NewGuid();

            // Runs after the Ide is assigned, so a new record reaches isValid and the duplicate
            // query with its generated Guid.
            isValid(obj);

            // Under the sync bridge the incoming DataAlteracao is kept as received instead of
            // being replaced with the local time.
            if (!Entity.Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;
            
            // Insert or update is chosen by whether the Ide is already in the table, not by
            // whether the caller passed an Ide.
            var dbpessoa = new MoedaDAL();
            if (valNotExists(obj))
                dbpessoa.insert(obj);
            else
                dbpessoa.update(obj);
               
        }

        /// <summary>
        /// Método saveTransaction, responsável em dar commit no sql para o objeto Moeda
        /// </summary>
        public static void saveTransaction(Entity.Moeda obj)
        {
            try
            {
                // The transaction opens before the permission check and the log write. A failure
                // in either, or in save, rolls the log entry back with the record.
                DALCore.Databases.DbHelper.get.BeginTransaction();
                if (!Entity.Login.get.IsSyncBridge)
                {
                    // Permission checking and logging only apply to interactive logins, not to the
                    // sync bridge.
                    CommonBLL.valPermissao(Entity.Tela.Moeda, Tipo.Gravar);

                    LogBLL.save(Tipo.Gravar, Entity.Tela.Moeda.logGravou(obj.Ide.ToString()), Entity.Tela.Moeda);
                }

                save(obj);

                DALCore.Databases.DbHelper.get.Commit();
            }
            catch 
            {
                DALCore.Databases.DbHelper.get.Rollback();
                // A bare throw rethrows the original exception, with its stack trace intact, after
                // the rollback.
                throw;
            }
        }

        /// <summary>
        /// Método del, para deletar um objeto
        /// </summary>
        public static void del(Entity.Moeda obj)
        {
            try
            {
                // Validation, the bridge-mode block and the permission check run before
                // BeginTransaction, so a rejection there writes nothing.
                isValidDelete(obj);

                CommonBLL.verifBlockedByModoBridge();

                CommonBLL.valPermissao(Entity.Tela.Moeda, Tipo.Apagar);

                DALCore.Databases.DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Entity.Tela.Moeda.logApagou(obj.Ide.ToString()), Entity.Tela.Moeda);
                // Two log entries are written for one deletion, one with the Ide and one with the
                // currency code.
                LogBLL.save(Tipo.Apagar, Entity.Tela.Moeda.logApagou(obj.Currency__Code), Entity.Tela.Moeda);

                // Without the bridge the row is physically deleted by Ide. With the bridge it is
                // soft-deleted by setting Status to Excluido, which keeps a DataAlteracao change
                // that the bridge queries can pick up.
                if (!Entity.Login.get.BridgeOn)
                {
                    var db = new MoedaDAL();
                    db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
                    db.param = new List<SqlParameter>
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
                    };

                    db.del();                
                }
                else
                {
                    obj.Status = Registro.Status.Excluido.toInt();
                    // The soft delete goes through save, so isValid and the duplicate check run
                    // again on the deleted record.
                    save(obj);
                }
                                
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Método delAll, para deletar todos os registros da tabela
        /// </summary>
        public static void delAll()
        {
            var db = new MoedaDAL();
            // Deletes every row with no filter and no transaction or permission check of its own.
            db.delAll();
        }

        /// <summary>
        /// Método get, para retornar um objeto caso encontrado na consulta. Atribuindo valores nos parâmetros do WHERE
        /// </summary>
        public static Entity.Moeda get(Guid ide)
        {
            var db = new MoedaDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)}) AND 
                          ({SqlFilter.notEqual(() => db.tbl.Status)})
                         ";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            // Deleted records are treated as absent even when the Ide matches.
            return db.get();
        }

        /// <summary>
        /// Método list, trazendo todos os campos que possuem na tabela Moedas, passando os parâmetros da Entidade Moeda
        /// </summary>
        public static List<Entity.Moeda> list(string search_criteria, string order_by, int skip, int take)
        {
            var db = new MoedaDAL();
            db.where = $"({SqlFilter.notEqual(() => db.tbl.Status)})";
            // order_by is used as given when non-empty. Otherwise the list is sorted by Nome
            // ascending.
            db.orderby = order_by.isNotEmpty() ? order_by : $"{SqlOrderBy.ascending(() => db.tbl.Nome)}";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };

            if (search_criteria.isNotEmpty())
            {
                // A leading asterisk switches to multi-word search. For example, "*real*bra"
                // becomes the uppercased word list ["REAL", "BRA"], which is matched against Nome
                // or Codigo through likeAll.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    var words = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += $@" AND (({SqlFilter.likeAll(() => db.tbl.Nome, words, true)})
                                    OR ({SqlFilter.likeAll(() => db.tbl.Codigo, words, false)}))
                                  ";
                }
                else
                {
                    // Without an asterisk this is a prefix match. For example, "Re" is bound as
                    // "Re%" to both Nome and Codigo.
                    db.where += $@" AND (({SqlFilter.like(() => db.tbl.Nome)})
                                    OR ({SqlFilter.like(() => db.tbl.Codigo)}))
                                  ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            // skip and take are passed straight to listPagination for paging.
            db.skip = skip;
            db.take = take;

            return db.listPagination();
        }

        /// <summary>
        /// Método listAll de acordo com o WHERE abaixo
        /// </summary>
        public static List<Entity.Moeda> listAll()
        {
            var db = new MoedaDAL();
            // Returns every currency except deleted ones, with no ordering set.
            db.where = $"({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };

            return db.list();
        }
        /// <summary>
        /// Matches DataAlteracao exactly and does not filter Status, so deleted records are
        /// included.
        /// </summary>
        public static List<Entity.Moeda> listAll_Bridge(DateTime data_alteracao)
        {
            var db = new MoedaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.DataAlteracao)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao), SqlDbType.DateTime, data_alteracao),
            };

            return db.list();
        }

        /// <summary>
        /// Counts rows whose DataAlteracao falls in BridgeBLL.DateRangeToSync, including deleted
        /// ones. The "IN" and "FN" suffixes name the start and end parameters that between expects.
        /// </summary>
        public static int countMoedas()
        {
            MoedaDAL db = new MoedaDAL();
            db.where = $"({SqlFilter.between(() => db.tbl.DataAlteracao)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };

            return db.count();
        }

        /// <summary>
        /// Uses the same date-range filter as countMoedas, ordered by Id so that the fixed
        /// BridgeBLL.SKIP and TAKE window returns a stable slice.
        /// </summary>
        public static List<Entity.Moeda> listByBridge()
        {
            MoedaDAL db = new MoedaDAL();
            db.where = $"({SqlFilter.between(() => db.tbl.DataAlteracao)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            db.orderby = SqlField.onlyField(() => db.tbl.Id);
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;

            return db.listPagination();
        }
    }
}
