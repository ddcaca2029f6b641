/*
 * Manages mercadological classification records, each naming a Classe, Subclasse, Grupo and
 * Familia by integer id and keyed by a Guid Ide. The class validates, saves, deletes and lists
 * these records. Most queries build a SQL where string with SqlFilter helpers and a matching
 * SqlParameter list whose names come from SqlFilter.get on the same fields, so the two must be
 * kept in step. Nearly every query adds a notEqual filter against Registro.Status.Desativado to
 * leave out deactivated rows. save opens no transaction of its own: saveTransaction and del wrap
 * it in DbHelper.get BeginTransaction/Commit and roll back on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DAL;
using DAL.DataRecords;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using Util.Enumerators;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using System.Data.SqlClient;
using System.Data;
using DAL.Repositorys;

namespace BLL
{
    /// <summary>
    /// Stateless business-logic class: every member is static and builds a fresh DAL, repository or
    /// data record per call.
    /// </summary>
    public class Classificacao_MercadologicaBLL
    {
        #region Validations
        #region Private
        /// <summary>
        /// Duplicate check: true when another row, with a different Ide and a Status other than
        /// Desativado, has the same ClasseId, SubclasseId, GrupoId and FamiliaId as obj.
        /// </summary>
        private static Boolean valExistClassificacaoMercadologica(Classificacao_Mercadologica obj)
        {
            try
            {
                var db = new Classificacao_MercadologicaDAL();
    
                // The Ide filter excludes obj's own row, so re-saving an existing record does not
                // count it as its own duplicate.
                db.where = "(" + SqlFilter.equal( () => db.tbl.ClasseId) + " AND\r\n                               " +
                 SqlFilter.equal( () => db.tbl.SubclasseId) + ") AND\r\n                               " +
                 SqlFilter.equal( () => db.tbl.GrupoId) + " AND\r\n                               " +
                 SqlFilter.equal( () => db.tbl.FamiliaId) + " AND\r\n                               " +
                 SqlFilter.notEqual( () => db.tbl.Ide) + " AND\r\n                               " +
                 SqlFilter.notEqual( () => db.tbl.Status);

                // Parameters are added in the same field order as the filters above; each name
                // comes from SqlFilter.get on the same field so it matches its placeholder.
                db.param = new List<SqlParameter>();
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseId), SqlDbType.Int, obj.ClasseId));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.SubclasseId), SqlDbType.Int, obj.SubclasseId));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.GrupoId), SqlDbType.Int, obj.GrupoId));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.FamiliaId), SqlDbType.Int, obj.FamiliaId));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));

                return db.exists();
    
            }
    
            catch
            {
                throw;
            }
        }
    
        /// <summary>
        /// Throws ExceptionFP with a user-facing message on the first failed rule; returns normally
        /// when obj may be saved.
        /// </summary>
        public static void isValid(Classificacao_Mercadologica obj)
        {   
    
            // This reads obj.Classe.Codigo, while the duplicate check reads obj.ClasseId.
            if(obj.Classe.Codigo == 0)
                    throw new ExceptionFP("Classe é obrigatório."); 
    
            // When Login.get.IsSyncBridge is true, only the Classe rule runs and duplicates are
            // not checked.
            if(!Login.get.IsSyncBridge)
                if(valExistClassificacaoMercadologica(obj))
                    throw new ExceptionFP("Esta Classificação Mercadológica já existe.");
        }
    
        /// <summary>
        /// True when any non-deactivated classification uses this Classe code; valExistsSubclasse,
        /// valExistsGrupo and existeJuncaoFamilia below do the same for their own level.
        /// </summary>
        public static bool valExistsClasse(int codigo)
        {
            var db = new Classificacao_MercadologicaDAL();
    
            db.where = "(" + SqlFilter.equal( () => db.tbl.ClasseId) + ") AND\r\n                               (" +
                 SqlFilter.notEqual( () => db.tbl.Status) + ")";
    
            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseId), SqlDbType.Int, codigo));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));
    
            return db.exists();
        }
    
        public static bool valExistsSubclasse(int codigo)
        {
            var db = new Classificacao_MercadologicaDAL();
    
            db.where = "(" + SqlFilter.equal( () => db.tbl.SubclasseId) + ") AND\r\n                               (" +
                 SqlFilter.notEqual( () => db.tbl.Status) + ")";
    
            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.SubclasseId), SqlDbType.Int, codigo));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));
    
            return db.exists();
        }
    
        public static bool valExistsGrupo(int codigo)
        {
            var db = new Classificacao_MercadologicaDAL();
    
            db.where = "(" + SqlFilter.equal( () => db.tbl.GrupoId) + ") AND\r\n                               (" +
                 SqlFilter.notEqual( () => db.tbl.Status) + ")";
    
            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.GrupoId), SqlDbType.Int, codigo));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));
    
            return db.exists();
        }
    
        public static bool existeJuncaoFamilia(int codigo)
        {
            var db = new Classificacao_MercadologicaDAL();
    
            db.where = "(" + SqlFilter.equal( () => db.tbl.FamiliaId) + ") AND\r\n                               (" +
                 SqlFilter.notEqual( () => db.tbl.Status) + ")";
    
            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.FamiliaId), SqlDbType.Int, codigo));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));
    
            return db.exists();
        }

        /// <summary>
        /// Blocks deletion while a product is linked to the classification; an empty or null Codigo
        /// on the returned product lets the delete go ahead.
        /// </summary>
        public static void isValidDelete(Guid ide)
        {
            var produto = ProdutoBLL.existeJoinProdutoClassificacao(ide);

            if(!String.IsNullOrEmpty(produto.Codigo))
                throw new ExceptionFP("Não é possível apagar a Classificação Mercadológica, pois existe produto relacionado: " + produto.Codigo);
        }
        #endregion
        /// <summary>
        /// Looks up by Ide alone with no Status filter, so a deactivated row still counts as
        /// existing and save will update it instead of inserting a second row with the same Ide.
        /// </summary>
        public static Boolean valNotExists(Classificacao_Mercadologica obj)
        {
            var db = new Classificacao_MercadologicaDAL();
    
            db.where = "(" + SqlFilter.equal( () => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide));

            return db.notExists();
        }
    
        #endregion
        #region Get and Set Methods
        /// <summary>
        /// Validates, fills in Ide and DataAlteracao, then inserts or updates; the caller's obj
        /// carries the generated values afterwards. Needs an outer transaction if atomicity with
        /// other work matters.
        /// </summary>
        public static void save(ref Classificacao_Mercadologica obj)
        {
            try
            {
                // Validation runs before a new Ide is assigned, so for a new record the duplicate
                // check compares against Guid.Empty and excludes no existing row.
                isValid(obj);

                // A Guid.Empty Ide marks a new record and gets a fresh Guid, which valNotExists
                // then fails to find, leading to insert.
                if (obj.Ide.Equals(Guid.Empty))
                    obj.Ide = Guid.NewGuid();

                // Outside sync-bridge mode the change time is stamped here; listAllBridge selects
                // rows by this field. Under the bridge the incoming DataAlteracao is left as it
                // is.
                if(!Login.get.IsSyncBridge)
                    obj.DataAlteracao = DateTime.Now;
    
                var db = new Classificacao_MercadologicaDAL();
    
                // Insert when no row with this Ide exists in any status, otherwise update the
                // existing row.
                if (valNotExists(obj))                
                    db.insert(obj);
                
                else                
                    db.update(obj);           
                    
            }
    
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs save inside its own transaction; on any exception it rolls back and rethrows the
        /// original exception.
        /// </summary>
        public static void saveTransaction(Classificacao_Mercadologica obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                save(ref obj);

                DbHelper.get.Commit();
            }

            catch
            {
                DbHelper.get.Rollback();

                throw;
            }
        }

        /// <summary>
        /// Saves all of obj's adicionais and one log entry in a single transaction. obj.Ide must
        /// already be set, because each item is linked to it. An empty list still writes the log; a
        /// null Adicionais throws inside the try and is rolled back.
        /// </summary>
        public static void saveAdicionais(Classificacao_Mercadologica obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                foreach (var item in obj.Adicionais)
                {
                    // Sets each item's foreign key before the save, so items built without it
                    // still attach to this classification.
                    item.ClassificacaoMercadologica__Ide = obj.Ide;
                    AdicionalBLL.save(item, Tela.Adicional_C_Mercadologica);
                }

                // A single log entry is written after the loop, not one per item, and it is
                // committed or rolled back with the items.
                LogBLL.save(Tipo.Gravar, Tela.Adicional_C_Mercadologica.logGravou($"{"Gravados adicionais para a classificação mercadológica:"} {obj.Ide}"), Tela.Adicional_C_Mercadologica, obj.Ide);

                DbHelper.get.Commit();
            }

            catch (Exception)
            {
                DbHelper.get.Rollback();

                throw;
            }
        }
    
        /// <summary>
        /// Returns the joined record for ide unless it is deactivated; the result comes from
        /// getJoinDefault, so the inner-join rules there apply.
        /// </summary>
        public static Classificacao_Mercadologica get(Guid ide)
        {
            try
            {
                var tbl = new Classificacao_MercadologicaDR();
                var where = "";
                var order = "";
    
                where = "(" + SqlFilter.equal( () => tbl.Ide) + " AND\r\n                               " + SqlFilter.notEqual( () => tbl.Status) + ")";
    
                var param = new List<SqlParameter>();
                param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.Ide), SqlDbType.UniqueIdentifier, ide));
                param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));
    
                return getJoinDefault(where, param);
            }
    
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Levels that are left out default to 0, so get(5) looks for the row with ClasseId 5 and
        /// SubclasseId, GrupoId and FamiliaId all 0, the Classe-level entry itself.
        /// </summary>
        public static Classificacao_Mercadologica get(int idClasse, int idSubClasse = 0, int idGrupo = 0, int idFamilia = 0)
        {
            try
            {
                var tbl = new Classificacao_MercadologicaDR();

                var where = "(" + SqlFilter.equal(() => tbl.ClasseId) + " AND\r\n                               " +
                 SqlFilter.equal(() => tbl.SubclasseId) + " AND\r\n                               " +
                 SqlFilter.equal(() => tbl.GrupoId) + " AND\r\n                               " +
                 SqlFilter.equal(() => tbl.FamiliaId) + " AND\r\n                               " +
                 SqlFilter.notEqual(() => tbl.Status) + ")";

                var param = new List<SqlParameter>();
                param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.ClasseId), SqlDbType.Int, idClasse));
                param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.SubclasseId), SqlDbType.Int, idSubClasse));
                param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.GrupoId), SqlDbType.Int, idGrupo));
                param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.FamiliaId), SqlDbType.Int, idFamilia));
                param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));

                return getJoinDefault(where, param);
            }

            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Shared loader for both get overloads: selects the classification with its four levels
        /// and each level's photo table, then applies the caller's where string and parameters,
        /// which must use the same field names.
        /// </summary>
        private static Classificacao_Mercadologica getJoinDefault(string where, List<SqlParameter> param)
        {
            Classificacao_MercadologicaDAL db = new Classificacao_MercadologicaDAL();

            // The select lists all fields of each joined table so getJoin can fill the nested
            // level and photo objects.
            db.select = db.tbl.allFields() + ", " +
                      db.tbl.ClasseDR.allFields() + ", " +
                      db.tbl.ClasseDR.FotoDR.allFields() + ", " +
                      db.tbl.SubclasseDR.allFields() + ", " +
                      db.tbl.SubclasseDR.Subclasse_FotoDR.allFields() + ", " +
                      db.tbl.GrupoDR.allFields() + ", " +
                      db.tbl.GrupoDR.Grupo_FotoDR.allFields() + ", " +
                      db.tbl.FamiliaDR.allFields() + ", " +
                      db.tbl.FamiliaDR.Familia_FotoDR.allFields();

            // Every join is an inner join, so a row comes back only when its Classe, Subclasse,
            // Grupo and Familia rows and each of their photo rows all exist.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.ClasseDR.TABLE_ALIAS, 
                                                        () => db.tbl.ClasseId, 
                                                        () => db.tbl.ClasseDR.Codigo, 
                                                        db.tbl.TABLE_ALIAS) + "\r\n                            " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.ClasseDR.FotoDR.TABLE_ALIAS, 
                                                        () => db.tbl.ClasseDR.FotoDR.CodigoClasse, 
                                                        () => db.tbl.ClasseDR.Codigo, "") + "\r\n                            " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.SubclasseDR.TABLE_ALIAS, 
                                                        () => db.tbl.SubclasseId, 
                                                        () => db.tbl.SubclasseDR.Codigo, "") + "\r\n                            " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.SubclasseDR.Subclasse_FotoDR.TABLE_ALIAS, 
                                                        () => db.tbl.SubclasseDR.Subclasse_FotoDR.CodigoSubclasse, 
                                                        () => db.tbl.SubclasseId, "") + "\r\n                            " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.GrupoDR.TABLE_ALIAS, 
                                                        () => db.tbl.GrupoId, 
                                                        () => db.tbl.GrupoDR.Codigo, "") + "\r\n                            " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.GrupoDR.Grupo_FotoDR.TABLE_ALIAS, 
                                                        () => db.tbl.GrupoDR.Grupo_FotoDR.CodigoGrupo, 
                                                        () => db.tbl.GrupoDR.Codigo, "") + "\r\n                            " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.FamiliaDR.TABLE_ALIAS, 
                                                        () => db.tbl.FamiliaId, 
                                                        () => db.tbl.FamiliaDR.Codigo, "") + "\r\n                            " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.FamiliaDR.Familia_FotoDR.TABLE_ALIAS, 
                                                        () => db.tbl.FamiliaDR.Familia_FotoDR.CodigoFamilia, 
                                                        () => db.tbl.FamiliaDR.Codigo, "");

                 db.where = where; 
                 db.param = param;

                return db.getJoin();
        }
    
        /// <summary>
        /// Builds a LINQ predicate for the repository: it always skips Guid.Empty ids and
        /// deactivated rows, and a non-empty criteria string also matches the name of any of the
        /// four levels.
        /// </summary>
        public static IQueryable< Classificacao_Mercadologica > list(string criteria)
        {
            var repo  = new Classificacao_MercadologicaRepository();   
            Expression<Func<Classificacao_Mercadologica, bool>> predicate = null;
            Expression<Func<Classificacao_Mercadologica, bool>> predicateCriteria = null;
    
            // Later conditions are combined with And, so each one narrows this base filter.
            predicate = i => i.Ide != Guid.Empty;
                predicate = predicate.And(i => i.Status != (int)Registro.Status.Desativado);
    
            if (!string.IsNullOrEmpty(criteria))
            {
                // A leading "*" switches to contains matching on the rest of the text, for example
                // "*mol" matches any level name that contains "mol". The non-empty check above
                // makes Substring(0, 1) safe.
                if (criteria.Substring(0, 1).Equals("*"))
                {
                    criteria = criteria.Substring(1);

                    predicateCriteria = i => i.Classe.Nome.Contains(criteria) || 
                                             i.Subclasse.Nome.Contains(criteria) ||
                                             i.Grupo.Nome.Contains(criteria) ||
                                             i.Familia.Nome.Contains(criteria);
                }

                else
                {
                    // Without "*", any level name that starts with criteria matches, ignoring case
                    // under the current culture; "beb" matches "Bebidas".
                    predicateCriteria = i => i.Classe.Nome.StartsWith(criteria, StringComparison.CurrentCultureIgnoreCase) ||
                                             i.Subclasse.Nome.StartsWith(criteria, StringComparison.CurrentCultureIgnoreCase) ||
                                             i.Grupo.Nome.StartsWith(criteria, StringComparison.CurrentCultureIgnoreCase) ||
                                             i.Familia.Nome.StartsWith(criteria, StringComparison.CurrentCultureIgnoreCase);
                }

                predicate = predicate.And(predicateCriteria);
            }
            
            // Returns an IQueryable, so the query runs only when the caller enumerates it.
            return repo.listByJoin(predicate);
        }

        /// <summary>
        /// Returns the non-deactivated classification entries from the DAL, followed by favourite
        /// products for the sector and price table.
        /// </summary>
        public static List<Classificacao_MercadologicaWrapper> listByClasse(Guid ideSetor, string ordemPadrao, Guid tabelaPreco)
        {
            var repo = new Classificacao_MercadologicaRepository();

            var tbl = new Classificacao_MercadologicaDR();
            var status = Registro.Status.Desativado.toInt();
            string where = "(" + SqlFilter.notEqual(() => tbl.Status) + ")";
            var param = new List<SqlParameter>();
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));

            // tbl serves only as a source of field names for the filter and parameter; the rows
            // come from the DAL's listByClasse.
            List<Classificacao_MercadologicaWrapper> lista = new Classificacao_MercadologicaDAL().listByClasse(where,param);
            // A favourite is kept only when its product is active and not an input item (Insumo),
            // and it has a price in tabelaPreco whose Status is not Desativado.
            Expression<Func<Classificacao_MercadologicaWrapper, bool>> predicate = i => i.Favorito.Setor__Ide.Equals(ideSetor) && 
                                                                                        !i.Produto.Inativo &&
                                                                                        !i.Produto.Insumo &&
                                                                                        i.Produto_Preco.TabelaPreco__Ide.Equals(tabelaPreco) && 
                                                                                        !i.Produto_Preco.Status.Equals(status);

            // The favourites are appended after the classification rows in the same list, ordered
            // as the repository applies ordemPadrao.
            lista.AddRange(repo.listByProdutoFavorito(predicate, ordemPadrao));

            return lista;
        }

        /// <summary>
        /// Lists the sellable products of one classification with their price in the given table;
        /// an empty ideClassMercad returns an empty list without querying.
        /// </summary>
        public static List<Classificacao_MercadologicaWrapper> listByProduto(Guid ideClassMercad, Guid ideTabelaPreco, bool hideCombinadoAndKit = false)
        {
            var repo = new Classificacao_MercadologicaRepository();

            if(!ideClassMercad.Equals(Guid.Empty))
            {
                var status = Registro.Status.Desativado.toInt();

                Expression<Func<Classificacao_MercadologicaWrapper, bool>> predicate = i => i.Produto.Classificacao_Mercadologica__Ide.Equals(ideClassMercad) && 
                                                                                            !i.Produto.Inativo  &&
                                                                                            !i.Produto.Insumo &&
                                                                                            i.Produto_Preco.TabelaPreco__Ide.Equals(ideTabelaPreco)  &&
                                                                                            !i.Produto_Preco.Status.Equals(status);
                // The flag also drops products that use a kit, are combined or are made in-house
                // (Fabricado).
                if(hideCombinadoAndKit)
                    predicate = predicate.And(i => !i.Produto.UtilizaKit && !i.Produto.Combinado && !i.Produto.Fabricado);
                return repo.listByProdutosJoinClassMercad(predicate).ToList();
            }

            else
                return new List<Classificacao_MercadologicaWrapper>();
        }

        /// <summary>
        /// Returns the entries under Classe idClasse whose SubclasseId is not 0, followed by the
        /// products of classification ideClassMercad priced in the logged-in user's default table.
        /// </summary>
        public static List<Classificacao_MercadologicaWrapper> listBySubClasse(int idClasse, Guid ideClassMercad, bool hideCombinadoAndKit = false)
        {
            var tbl = new Classificacao_MercadologicaDR();

            // The notEqual filter on SubclasseId with parameter 0 leaves out the Classe-level row
            // itself, whose SubclasseId is 0.
            var where = "(" + SqlFilter.equal(() => tbl.ClasseId) + " AND\r\n                               " +
             SqlFilter.notEqual(() => tbl.SubclasseId) + " AND\r\n                               " +
             SqlFilter.notEqual(() => tbl.Status) + ")";

            var param = new List<SqlParameter>();
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.ClasseId), SqlDbType.Int, idClasse));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.SubclasseId), SqlDbType.Int, 0));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));

            List<Classificacao_MercadologicaWrapper> lista = new Classificacao_MercadologicaDAL().listBySubclasseJoinClassMercad(where, param);

            // Products are priced with Login.get.Gourmet.TabelaPadraoObj, so a login with that
            // default table must exist before this is called.
            lista.AddRange(listByProduto(ideClassMercad, Login.get.Gourmet.TabelaPadraoObj.Ide, hideCombinadoAndKit));

            return lista;
        }

        /// <summary>
        /// Same pattern one level down: fixed Classe and Subclasse, GrupoId not 0, then the
        /// products of ideClassMercad appended.
        /// </summary>
        public static List<Classificacao_MercadologicaWrapper> listByGrupo(int idClasse, int idSubclasse, Guid ideClassMercad, bool hideCombinadoAndKit = false)
        {
            var tbl = new Classificacao_MercadologicaDR();

            var where = "(" + SqlFilter.equal(() => tbl.ClasseId) + " AND\r\n                               " +
             SqlFilter.equal(() => tbl.SubclasseId) + " AND\r\n                               " +
             SqlFilter.notEqual(() => tbl.GrupoId) + " AND\r\n                               " +
             SqlFilter.notEqual(() => tbl.Status) + ")";

            var param = new List<SqlParameter>();
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.ClasseId), SqlDbType.Int, idClasse));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.SubclasseId), SqlDbType.Int, idSubclasse));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.GrupoId), SqlDbType.Int, 0));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));

            List<Classificacao_MercadologicaWrapper> lista = new Classificacao_MercadologicaDAL().listByGrupoJoinClassMercad(where, param);

            lista.AddRange(listByProduto(ideClassMercad, Login.get.Gourmet.TabelaPadraoObj.Ide, hideCombinadoAndKit));

            return lista;
        }

        /// <summary>
        /// Same pattern at the Familia level: fixed Classe, Subclasse and Grupo, FamiliaId not 0,
        /// then the products of ideClassMercad appended.
        /// </summary>
        public static List<Classificacao_MercadologicaWrapper> listByFamilia(int idClasse, int idSubclasse, int idGrupo, Guid ideClassMercad, bool hideCombinadoAndKit = false)
        {
            var tbl = new Classificacao_MercadologicaDR();

            var where = "(" + SqlFilter.equal(() => tbl.ClasseId) + " AND\r\n                               " +
             SqlFilter.equal(() => tbl.SubclasseId) + " AND\r\n                               " +
             SqlFilter.equal(() => tbl.GrupoId) + " AND\r\n                               " +
             SqlFilter.notEqual(() => tbl.FamiliaId) + " AND\r\n                               " +
             SqlFilter.notEqual(() => tbl.Status) + ")";

            var param = new List<SqlParameter>();
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.ClasseId), SqlDbType.Int, idClasse));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.SubclasseId), SqlDbType.Int, idSubclasse));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.GrupoId), SqlDbType.Int, idGrupo));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.FamiliaId), SqlDbType.Int, 0));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));

            List<Classificacao_MercadologicaWrapper> lista = new Classificacao_MercadologicaDAL().listByFamiliaJoinClassMercad(where, param);

            lista.AddRange(listByProduto(ideClassMercad, Login.get.Gourmet.TabelaPadraoObj.Ide, hideCombinadoAndKit));

            return lista;
        }

        /// <summary>
        /// Returns every row whose DataAlteracao falls within BridgeBLL.DateRangeToSync, the rows
        /// save or del changed in that window.
        /// </summary>
        public static List<Classificacao_Mercadologica> listAllBridge()
        {
            var db = new Classificacao_MercadologicaDAL();

            // There is no Status filter, so rows deactivated by del in bridge mode are included as
            // well.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao) + ")";

            db.param = new List<SqlParameter>();
            // The "IN" and "FN" suffixes give the between filter's start and end parameters, so
            // their names must match what SqlFilter.between produced.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate));

            return db.list();
        }

        /// <summary>
        /// Paged list of classifications joined with their adicionais and level names, with
        /// optional name search, returning one row per classification.
        /// </summary>
        public static List<Classificacao_Mercadologica> listJoinAdicional(string nome, string order_by = "", int skip = 0)
        {
            var db = new Classificacao_MercadologicaDAL();

            // AdicionalDR is created here before the select and joins that read it are built.
            db.tbl.AdicionalDR = new AdicionalCoreDR();            

            db.select = db.tbl.selectJoinAdicional();

            // Adicional is joined with a left join on the classification Ide; the four level
            // tables are joined with inner joins, without their photo tables.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.Left_Join, db.tbl.AdicionalDR.TABLE_ALIAS,
                                                        () => db.tbl.Ide,
                                                        () => db.tbl.AdicionalDR.ClassificacaoMercadologica__Ide,
                                                        db.tbl.TABLE_ALIAS) + "\r\n                         " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.ClasseDR.TABLE_ALIAS,
                                                        () => db.tbl.ClasseId,
                                                        () => db.tbl.ClasseDR.Codigo, "") + "\r\n                         " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.SubclasseDR.TABLE_ALIAS,
                                                        () => db.tbl.SubclasseId,
                                                        () => db.tbl.SubclasseDR.Codigo, "") + "\r\n                         " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.GrupoDR.TABLE_ALIAS,
                                                        () => db.tbl.GrupoId,
                                                        () => db.tbl.GrupoDR.Codigo, "") + "\r\n                         " +
                                                        SqlJoin.join(SqlJoin.TIPO_JOIN.Inner_Join, db.tbl.FamiliaDR.TABLE_ALIAS,
                                                        () => db.tbl.FamiliaId,
                                                        () => db.tbl.FamiliaDR.Codigo, "");

            // Keeps non-deactivated classifications and adicionais, and only the adicional type
            // UM_REGISTRO.
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + " \r\n                      AND " +
                                    SqlFilter.notEqual(() => db.tbl.AdicionalDR.Status) + "\r\n                      AND " +
                                    SqlFilter.equal(() => db.tbl.AdicionalDR.TipoAdc);

            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdicionalDR.Status), SqlDbType.Int, Registro.Status.Desativado.toInt()));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdicionalDR.TipoAdc), SqlDbType.Int, Adicional.MODELO_ADICIONAL.UM_REGISTRO.toInt()));

            // A name beginning with "*" is split into several terms that must all match; any other
            // name is a prefix match on any level.
            if (nome.isNotEmpty())
            {
                if (nome.StartsWith("*"))
                {
                    // The text is upper-cased, the leading "*" removed and the rest split on "*":
                    // "*suc*lar" gives ["SUC", "LAR"], matched against the four level names
                    // concatenated together.
                    List<string> nomes = nome.ToUpper().Substring(1).Split('*').ToList();
                    string concatNomes = "CONCAT(" + SqlField.tableAndField(() => db.tbl.ClasseDR.Nome) + "," + SqlField.tableAndField(() => db.tbl.SubclasseDR.Nome) + "," + SqlField.tableAndField(() => db.tbl.GrupoDR.Nome) + "," + SqlField.tableAndField(() => db.tbl.FamiliaDR.Nome) + ")";

                    db.where += " AND (" + SqlFilter.likeAll(() => db.tbl.ClasseDR.Nome, nomes, findInSet: true, concatField: concatNomes) + ")";
                }

                else
                    db.where += " AND ((" + SqlFilter.like(() => db.tbl.ClasseDR.Nome) + ") \r\n                                      OR (" + 
                                                            SqlFilter.like(() => db.tbl.SubclasseDR.Nome) + ")\r\n                                      OR (" + 
                                                            SqlFilter.like(() => db.tbl.GrupoDR.Nome) + ")\r\n                                      OR (" + 
                                                            SqlFilter.like(() => db.tbl.FamiliaDR.Nome) + "))";

                // The four Nome parameters are added in both branches, each holding nome followed
                // by %, so "beb" becomes "beb%" for the prefix like filters.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseDR.Nome), SqlDbType.VarChar, nome + "%"));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.SubclasseDR.Nome), SqlDbType.VarChar, nome + "%"));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.GrupoDR.Nome), SqlDbType.VarChar, nome + "%"));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.FamiliaDR.Nome), SqlDbType.VarChar, nome + "%"));
            }

            // Grouping by Ide and the four names makes a classification with several adicionais
            // show up only once.
            db.groupby = SqlField.tableAndField(() => db.tbl.Ide) + ",\r\n                            " + 
                                                                    SqlField.tableAndField(() => db.tbl.ClasseDR.Nome) + ",\r\n                            " + 
                                                                    SqlField.tableAndField(() => db.tbl.SubclasseDR.Nome) + ",\r\n                            " +
                                                                    SqlField.tableAndField(() => db.tbl.GrupoDR.Nome) + ",\r\n                            " +
                                                                    SqlField.tableAndField(() => db.tbl.FamiliaDR.Nome);

            // Paging: skip rows are skipped and the page size is the logged-in user's Linhas
            // setting.
            db.skip = skip;
            db.take = Login.get.User.Linhas;
            // A non-empty order_by from the caller is used as is; otherwise rows are sorted by
            // Classe name, ascending.
            db.orderby = !order_by.isEmpty() ? order_by : SqlOrderBy.ascending(() => db.tbl.ClasseDR.Nome) ?? "";

            return db.listJoinAdicional();
        }
    
        /// <summary>
        /// Deletes after checking for linked products and permission, and logs the deletion. With
        /// the bridge on it deactivates the row instead of removing it.
        /// </summary>
        public static void del(Guid pk)
        {            
            try
            {
                // The product check runs before the transaction is opened, so an ExceptionFP here
                // reaches the catch and calls Rollback with no transaction begun.
                isValidDelete(pk);

                DbHelper.get.BeginTransaction();
                // The permission check runs inside the transaction, so a refusal rolls back the
                // work done so far.
                CommonBLL.valPermissao(Tela.Classificacao_Mercadologica, Tipo.Apagar);
                LogBLL.save(Tipo.Apagar, Tela.Classificacao_Mercadologica.logApagou(pk.ToString()), Tela.Classificacao_Mercadologica);

                // Bridge mode keeps the row and sets its Status to Desativado. save then stamps
                // DataAlteracao (outside IsSyncBridge), so listAllBridge picks up the change.
                if (Login.get.BridgeOn)
                {
                    var obj = get(pk);
                    obj.Status = Registro.Status.Desativado.toInt();
                    save(ref obj);
                }

                else
                {
                    // Without the bridge the row is removed from the table, matched only on its
                    // Ide.
                    var db = new Classificacao_MercadologicaDAL();

                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";

                    db.param = new List<SqlParameter>();
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk));

                    db.del();
                }
    

                DbHelper.get.Commit();
    
            }   
    
            catch
            {
                // Any failure, whether validation, permission, log or delete, undoes the whole
                // transaction and rethrows.
                DbHelper.get.Rollback();
    
                throw;
            }
        }
    
        /// <summary>
        /// Deletes every classification row with no validation, permission check, log or
        /// transaction of its own.
        /// </summary>
        public static void delAll()
        {
            var db = new Classificacao_MercadologicaDAL();
    
            db.delAll();
        }
    
        /// <summary>
        /// Builds a sort key from the type name that getObjectTypeName returns for the Classe data
        /// record, followed by ".Nome".
        /// </summary>
        public static string getCustomOrderByName()
        {
            return new Classificacao_MercadologicaDR().ClasseDR.getObjectTypeName() + ".Nome";
        }
        #endregion
    }
}
