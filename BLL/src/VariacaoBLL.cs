/*
 * Business rules and data access for variations (Variacao), each belonging to a variation type and
 * identified by a Guid Ide plus a numeric Codigo. Every query is built the same way: a DAL object
 * gets a where string from SqlFilter conditions plus a parameter list built from the same field
 * expressions, and then one DAL call runs it. Removal is logical: delete marks Status as Removido,
 * and nearly every read filters that status out. The transactional entry points check permissions,
 * write a log entry and call save or delete between BeginTransaction and Commit, rolling back and
 * rethrowing on any exception.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Enumerators;
using Util.Extensions;
using Util.Exceptions;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System;
using System.Linq;

namespace BLL
{
    public class VariacaoBLL
    {
       /// <summary>
       /// Checks run cheapest first: Ide, then Nome, and only then the database query for a
       /// duplicate name, so an object missing either field never reaches the database.
       /// </summary>
       public static void isValid(Variacao obj)
       {
          if (obj.Ide.isEmpty())
             throw new ExceptionFP("Ide é obrigatório.");

          if (obj.Nome.isEmpty())
             throw new ExceptionFP("Nome é obrigatório");

          if (!valNotExistsByNome(obj))
             throw new ExceptionFP("Já existe uma variação com o mesmo nome relacionada à esse tipo.");
       }

       public static void isValidDelete(Guid variacaoIde)
       {
          if (existsVariacaoProduto(variacaoIde))
             throw new ExceptionFP("Não foi possível excluir, essa variação está sendo utilizada.");
       }

       /// <summary>
       /// A variation can sit in any of three slots of a product variation, so all three columns
       /// are compared against the same Guid. Product-variation rows marked Removido are ignored
       /// and do not block deletion.
       /// </summary>
       public static bool existsVariacaoProduto(Guid variacaoIde)
       {
          ProdutoVariacaoDAL db = new ProdutoVariacaoDAL();

          db.where = @"(" + SqlFilter.equal(() => db.tbl.Variacao1__Ide) + @" OR
                           " + SqlFilter.equal(() => db.tbl.Variacao2__Ide) + @" OR
                           " + SqlFilter.equal(() => db.tbl.Variacao3__Ide) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

          db.param = new List<SqlParameter>()
          {
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Variacao1__Ide), SqlDbType.UniqueIdentifier, variacaoIde),
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Variacao2__Ide), SqlDbType.UniqueIdentifier, variacaoIde),
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Variacao3__Ide), SqlDbType.UniqueIdentifier, variacaoIde),
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Removido.toInt())
          };

          return db.exists();
       }

       /// <summary>
       /// Returns true when no other live variation of the same type has this name. The Ide
       /// inequality excludes the record itself, so re-saving an unchanged record does not count as
       /// a duplicate. The name is sent upper-cased.
       /// </summary>
       public static bool valNotExistsByNome(Variacao obj)
       {
          VariacaoDAL db = new VariacaoDAL();

          db.where = SqlFilter.equal(() => db.tbl.Nome) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.TipoVariacao__Ide) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Ide);

          db.param = new List<SqlParameter>()
          {
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, obj.Nome.ToUpper()),
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.TipoVariacao__Ide), SqlDbType.UniqueIdentifier, obj.TipoVariacao__Ide),
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Removido.toInt()),
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
          };

          return db.notExists();
       }

       /// <summary>
       /// Unlike the other lookups this has no Status filter, so a removed row with the same Ide
       /// still counts as existing.
       /// </summary>
       public static bool valNotExists(Variacao obj)
       {
          VariacaoDAL db = new VariacaoDAL();

          db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";      

          db.param = new List<SqlParameter>()
          {
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, (obj.Ide))
          };

          return db.notExists();
       }

       /// <summary>
       /// Through valNotExists this acts as an upsert. A new object gets a fresh Guid and is
       /// inserted, while a known Ide is updated, including a previously removed row.
       /// </summary>
       public static void save(Variacao obj)
       {
          VariacaoDAL db = new VariacaoDAL();

          // The Guid must be set before isValid, otherwise the Ide check would reject every new
          // object.
          obj.Ide = obj.Ide.genGuidIfEmpty();

          isValid(obj);

          // Under an IsSyncBridge login, DataAlteracao is kept as it arrived on obj instead of
          // being overwritten with the local time.
          if (!Login.get.IsSyncBridge)
             obj.DataAlteracao = DateTime.Now;

          if (valNotExists(obj))
             db.insert(obj);
          else
             db.update(obj);
       }

       public static void saveComLogTransaction(Variacao obj)
       {
          // Permission check, log and save all run after BeginTransaction, so an exception from
          // any of them reaches the Rollback and is rethrown to the caller.
          try
          {
             DbHelper.get.BeginTransaction();

             if (!Login.get.IsSyncBridge)
             {
                CommonBLL.valPermissao(Tela.Variacao, Tipo.Gravar);

                LogBLL.save(Tipo.Gravar, Tela.Variacao.logGravou(obj.Ide.ToString()), Tela.Variacao);
             }

             save(obj);
             DbHelper.get.Commit();
          }
          catch
          {
             DbHelper.get.Rollback();
             throw;
          }
       }

       /// <summary>
       /// Usage and permission are checked before the transaction opens. The log entry is then
       /// written before the logical delete, inside the same try.
       /// </summary>
       public static void delWithTransaction(Guid pk)
       {
          try
          {
             isValidDelete(pk);

             CommonBLL.valPermissao(Tela.Variacao, Tipo.Apagar);

             DbHelper.get.BeginTransaction();

             LogBLL.save(Tipo.Apagar, Tela.Variacao.logApagou(pk.ToString()), Tela.Variacao);

             delete(pk);

             DbHelper.get.Commit();
          }
          catch (Exception)
          {
             DbHelper.get.Rollback();
             throw;
          }
       }

       /// <summary>
       /// Reading through get means the Status filter applies, so a record that is already removed
       /// is not fetched as live.
       /// </summary>
       public static void delete(Guid pk)
       {
          VariacaoDAL db = new VariacaoDAL();

          var obj = get(pk);
          obj.Status = Registro.Status.Removido.toInt();

          // A fetched record whose Ide is empty is refused before any update is sent.
          if (obj.Ide.isEmpty())
             throw new ExceptionFP("Objeto inválido.");

          db.update(obj);
       }

       /// <summary>
       /// The inner join means a variation whose TipoVariacao row has no match is not returned,
       /// even when its Ide exists.
       /// </summary>
       public static Variacao get(Guid pk)
       {
          VariacaoDAL db = new VariacaoDAL();

          db.select = db.tbl.allFields() + ", " + db.tbl.TipoVariacaoCoreDR.allFields();

          db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.TipoVariacaoCoreDR.TABLE_ALIAS, 
             () => db.tbl.TipoVariacao__Ide, 
             () => db.tbl.TipoVariacaoCoreDR.Ide, db.tbl.TABLE_ALIAS);
                
         db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + @") AND
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

          db.param = new List<SqlParameter>()
          {
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Removido.toInt())
          };

          return db.getJoin();
       }

       /// <summary>
       /// Same query as the Guid overload, but it matches on Codigo instead of Ide.
       /// </summary>
       public static Variacao get(int searchCriteria)
       {
          VariacaoDAL db = new VariacaoDAL();

          db.select = db.tbl.allFields() + ", " + db.tbl.TipoVariacaoCoreDR.allFields();

          db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.TipoVariacaoCoreDR.TABLE_ALIAS, 
             () => db.tbl.TipoVariacao__Ide, 
             () => db.tbl.TipoVariacaoCoreDR.Ide, db.tbl.TABLE_ALIAS);

          db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + @") AND
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

          db.param = new List<SqlParameter>()
          {
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, searchCriteria),
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Removido.toInt())
          };

          return db.getJoin();
       }

       /// <summary>
       /// The next code is the last live code plus one: if getLast yields 41, this returns 42.
       /// Removed rows are filtered out, so a removed record's code does not count towards the
       /// result.
       /// </summary>
       public static int getLastCodigo()
       {
          VariacaoDAL db = new VariacaoDAL();

          db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

          db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";

          db.param = new List<SqlParameter>()
          {
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Removido.toInt())
          };

          return db.getLast() + 1;
       }

       /// <summary>
       /// Builds the where string step by step: the status filter is always present, and the type
       /// and name conditions are appended with AND only when their inputs are set. Results are
       /// ordered by Nome and paged with skip and take.
       /// </summary>
       public static List<Variacao> list(string searchCriteria, int skip = 0, int take = 0, TipoVariacao tipoVariacao = null)
       {
          VariacaoDAL db = new VariacaoDAL();

          db.select = db.tbl.allFields() + ", " + db.tbl.TipoVariacaoCoreDR.allFields();
          db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.TipoVariacaoCoreDR.TABLE_ALIAS, 
             () => db.tbl.TipoVariacao__Ide, 
             () => db.tbl.TipoVariacaoCoreDR.Ide, db.tbl.TABLE_ALIAS);
          db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
          db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome) ?? "";

          db.param = new List<SqlParameter>()
          {
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Removido.toInt()),
          };

          // A null type, or one whose Ide is empty, leaves the list unfiltered by type.
          if (tipoVariacao != null && tipoVariacao.Ide.isNotEmpty())
          {
             db.where += " AND " + SqlFilter.equal(() => db.tbl.TipoVariacao__Ide);
             db.param.Add
             (
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TipoVariacao__Ide), SqlDbType.UniqueIdentifier, tipoVariacao.Ide)
             );
          }

          if (searchCriteria.isNotEmpty())
          {
             // A leading asterisk switches to multi-term matching. For example, "*azul*claro" is
             // upper-cased, loses its first character and splits into ["AZUL", "CLARO"], and both
             // terms go to likeAll. A lone "*" yields a single empty term.
             if (searchCriteria.Substring(0, 1).Equals("*"))
             {
                var param = searchCriteria.ToUpper().Substring(1).Split('*').ToList();

                db.where += " AND (" + SqlFilter.likeAll(() => db.tbl.Nome, param, true) + ")";
             }
             else
             {
                // Without the asterisk this is a prefix match: "Az" becomes the parameter "Az%".
                db.where += " AND (" + SqlFilter.like(() => db.tbl.Nome) + ")";
                db.param.Add
                (
                   SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, searchCriteria + "%")
                );
             }
          }

          db.skip = skip;
          db.take = take;

          return db.listJoinOrderByPagination();
       }

       /// <summary>
       /// Unlike list, this has no join with the type table and no ORDER BY, so row order is
       /// whatever the DAL returns.
       /// </summary>
       public static List<Variacao> listByTipoIde(Guid ide)
       {
          VariacaoDAL db = new VariacaoDAL();

          db.where = SqlFilter.notEqual(() => db.tbl.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.TipoVariacao__Ide) + @"
                         ";

          db.param = new List<SqlParameter>()
          {
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Removido.toInt()),
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.TipoVariacao__Ide), SqlDbType.UniqueIdentifier, ide)
          };

          return db.list();
       }

       public static List<Variacao> listAll()
       {
          VariacaoDAL db = new VariacaoDAL();

          db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
          db.param = new List<SqlParameter>()
          {
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Removido.toInt())
          };
          db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome) ?? "";

          return db.listOrderBy();
       }

       /// <summary>
       /// Selects by DataAlteracao within BridgeBLL.DateRangeToSync, using separate IN and FN
       /// parameters for the two bounds. There is no Status filter, so removed variations changed
       /// in the range are included as well.
       /// </summary>
       public static List<Variacao> listAllBridge()
       {
          VariacaoDAL db = new VariacaoDAL();
          db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao) + ")";
          db.param = new List<SqlParameter>()
          {
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
             SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
          };
          return db.list();
       }
    }
}
