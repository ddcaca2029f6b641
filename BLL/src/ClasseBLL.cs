/*
 * Validates, saves, deletes and queries Classe rows and their photo rows through ClasseDAL,
 * building parameterized WHERE clauses with SqlFilter. Writes go through save, which validates,
 * stamps DataAlteracao unless the login is a sync bridge, upserts the class and then hands its
 * photo to Classe_FotoBLL. saveTransaction and del run their work in a transaction on the shared
 * DbHelper.get and roll back and rethrow on any exception. Reads by code, by name and as lists
 * skip rows whose Status is CopiaVB, which del writes instead of deleting when the bridge is on,
 * while listAllBridge selects by DataAlteracao within the sync date range.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using DAL;
using Entity;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using Util;
using Util.Enumerators;
using System.Data;
using Util.CustomClasses;
using Util.Exceptions;

namespace BLL
{
    public class ClasseBLL
    {
        /// <summary>
        /// Throws ExceptionFP on the first failed rule instead of returning false, so true only
        /// signals success; a code of 0, any negative code and a null or empty Nome are rejected.
        /// </summary>
        public static bool isValid(Entity.Classe o)
        {
            // Called ahead of the field rules, so any exception it raises comes before theirs.
            CommonBLL.verifBlockedByModoBridge();
            if (o.Codigo == 0) throw new ExceptionFP("Código é obrigatório.");
            if (o.Codigo.isLessThanZero()) throw new ExceptionFP("Código deve ser entre 1 e 9999.");
            if (string.IsNullOrEmpty(o.Nome)) throw new ExceptionFP("Nome é obrigatório.");


            return true;
        }

        /// <summary>
        /// Blocks deletion while a product or a mercadological classification still references the
        /// code, and the first reference found decides the message.
        /// </summary>
        public static void isValidDelete(int codigo)
        {
            CommonBLL.verifBlockedByModoBridge();

            if (ProdutoBLL.valExistsClasse(codigo))
                throw new ExceptionFP("Não é possível apagar a Classe, pois existe produto relacionado");
            if (Classificacao_MercadologicaBLL.valExistsClasse(codigo))
                throw new ExceptionFP("Não é possível apagar a classe, pois existe classificação mercadológica relacionada.");
        }

        /// <summary>
        /// Matches on Codigo alone with no Status filter, so a row already marked CopiaVB counts as
        /// existing and save updates it rather than inserting a second row with the same code.
        /// </summary>
        public static bool valNotExists(Entity.Classe obj)
        {
            var db = new ClasseDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Codigo) + ")";
            return db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), SqlDbType.Int, obj.Codigo)).notExists();
        }

        public static void save(Entity.Classe obj)
        {
            var db = new ClasseDAL();
            // Validation throws before anything is written.
            isValid(obj);

            // During a bridge sync the incoming DataAlteracao is kept; otherwise the current time
            // is stamped, which is what places the row inside listAllBridge's date range.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;


            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);

            // The photo is keyed by the class code, so the code is copied over first; Classe_Foto
            // must be set because it is dereferenced here.
            obj.Classe_Foto.CodigoClasse = obj.Codigo;
            Classe_FotoBLL.save(obj.Classe_Foto);

        }

        /// <summary>
        /// The permission check and log entry are skipped for bridge syncs, and since the log is
        /// written inside the transaction, a failed save rolls it back too.
        /// </summary>
        public static void saveTransaction(Entity.Classe obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.Classe, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.Classe.logGravou(obj.Codigo.ToString()), Tela.Classe);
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
        /// Validation and the Apagar permission check run before the transaction begins. With the
        /// bridge off, the class row and its photo row are removed; with it on, the row is kept
        /// with Status CopiaVB, which hides it from get, list and listByCodigo.
        /// </summary>
        public static void del(int pk)
        {
            try
            {
                var db = new ClasseDAL();
                isValidDelete(pk);
                CommonBLL.valPermissao(Tela.Classe, Tipo.Apagar);
                DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Tela.Classe.logApagou(pk.ToString()), Tela.Classe);

                if (!Login.get.BridgeOn)
                {
                    db.where = "(" + SqlFilter.equalOnlyField<int>(() => db.tbl.Codigo) + ")";
                    db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), SqlDbType.Int, pk)).del();
                    Classe_FotoBLL.del(pk);
                }
                else
                {
                    // Going through get and save means isValid runs again, the photo is saved
                    // again and, outside a sync bridge login, DataAlteracao is restamped so
                    // listAllBridge picks up the change.
                    Entity.Classe o = ClasseBLL.get(pk);
                    o.Status = Registro.Status.CopiaVB.toInt();
                    ClasseBLL.save(o);
                }
            
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Removes every class row and then every photo row, with no validation, permission check,
        /// log or transaction.
        /// </summary>
        public static void delAll()
        {
            new ClasseDAL().delAll();
            Classe_FotoBLL.delAll();
        }

        /// <summary>
        /// Status must differ from CopiaVB, so a soft-deleted class is not returned by its code.
        /// </summary>
        public static Entity.Classe get(int codigo)
        {
            var db = new ClasseDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Codigo) + ") AND (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            return
                db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                          SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.CopiaVB.toInt())).
                          get();
        }

        /// <summary>
        /// Código criado para o Retaguarda! Utilizar Apenas no Retaguarda!
        /// </summary>
        public static Entity.Classe getWithFoto(int codigo)
        {
            var db = new ClasseDAL();
            db.select = db.tbl.allFields() + @", 
                           " + db.tbl.FotoDR.allFields();
            // The INNER join means a class with no photo row yields no match here, and
            // Classe_FotoBLL.save removes that row whenever Foto is null.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.FotoDR.TABLE_ALIAS,
                () => db.tbl.Codigo,
                () => db.tbl.FotoDR.CodigoClasse, db.tbl.TABLE_ALIAS) ?? "";
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Codigo) + ") AND (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            return
                db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                          SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.CopiaVB.toInt())).
                          getJoin();
        }

        public static Entity.Classe get(string nome)
        {
            var db = new ClasseDAL();

            // Exact match on Nome, sent as VarChar, with the same CopiaVB exclusion as the lookup
            // by code.
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Nome) + ") AND (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            return
                db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Nome), SqlDbType.VarChar, nome),
                          SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.CopiaVB.toInt())).
                          get();
        }

        public static List<Entity.Classe> listByCodigo(List<int> codigos)
        {
            // An empty list returns at once without building a query.
            if (!codigos.Any())
                return new List<Entity.Classe>();

            var db = new ClasseDAL();
            db.where = "(" + SqlFilter.inForInt<int>(() => db.tbl.Codigo, codigos) + @") AND 
                          (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            return
                db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.CopiaVB.toInt())).
                list();
        }

        public static List<Entity.Classe> list(string searchCriteria = "", string orderBy = "", int skip = 0, int take = 0)
        {
            var db = new ClasseDAL();
            db.where = "(" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            // An empty orderBy falls back to ascending Codigo.
            db.orderby = !orderBy.isEmpty() ? orderBy : SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "";
            db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.CopiaVB.toInt()));
            if (searchCriteria.isNotEmpty())
            {
                // A leading asterisk switches to multi-term search: the text is uppercased, the
                // asterisk dropped and the rest split on '*', so "*ab*cd" gives the terms AB and
                // CD for likeAll on both Nome and Codigo.
                if (searchCriteria.Substring(0, 1).Equals("*"))
                {
                    List<string> searchList = searchCriteria.ToUpper().Substring(1).Split('*').ToList();

                    db.where += " AND ((" + SqlFilter.likeAll<int>(() => db.tbl.Nome, searchList, true) + @")
                                OR (" + SqlFilter.likeAll<int>(() => db.tbl.Codigo, searchList, false) + "))";
                }
                else
                {
                    // Otherwise Nome and Codigo are prefix-matched with the raw text plus '%', so
                    // "Be" becomes "Be%"; the "((" opened here is closed by the "))" in the next
                    // statement.
                    db.where += " AND ((" + SqlFilter.like<int>(() => db.tbl.Nome) + ")";
                    db.where += @"
                                OR (" + SqlFilter.like<int>(() => db.tbl.Codigo) + "))";

                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Nome), SqlDbType.VarChar,
                          searchCriteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), SqlDbType.VarChar,
                          searchCriteria + "%"));
                }
            }
            // skip and take pass through unchanged; listClasseComboBox relies on the defaults of
            // 0.
            db.skip = skip;
            db.take = take;
            return db.listPagination();
        }

        public static ItemCombobox[] listClasseComboBox()
        {
            // Uses list with its defaults, so it gets classes not marked CopiaVB ordered by code,
            // each turned into the name as text and the code as a string value.
            var list = ClasseBLL.list();
            return
                (from i in list
                 select new ItemCombobox { Text = i.Nome, Value = i.Codigo.ToString() })
                .ToArray();
        }

        /// <summary>
        /// Devido a inserção do banner e também de ter uma tabela separada para ele retorno as fotos todas
        /// preencho 0 xq não posso enviar null fazendo validação ali caso = 0 não retorna nada(ampliar objeto de bridge parar enviar o banner junto).
        /// </summary>
        public static List<Entity.Classe> listAllBridge()
        {
            var db = new ClasseDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.FotoDR.allFields();
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.FotoDR.TABLE_ALIAS,
                () => db.tbl.Codigo,
                () => db.tbl.FotoDR.CodigoClasse, db.tbl.TABLE_ALIAS) ?? "";
            // "IN" and "FN" suffix the two DataAlteracao parameters so the start and end of
            // BridgeBLL.DateRangeToSync bind separately; with no Status filter, CopiaVB rows in
            // the range are included, while the INNER join leaves out classes without a photo row.
            db.where = "(" + SqlFilter.between<int>(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            return db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                             SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)).
                     listJoin();
        }

        /// <summary>
        /// Takes the last code strictly between 0 and 9999 and adds 1, so codes 5 and 12 give 13.
        /// Codes of rows marked CopiaVB count too, as save would update such a row. Gaps are not
        /// reused, and when 9998 is taken the result is 9999.
        /// </summary>
        public static int nextCodigo()
        {
            var db = new ClasseDAL();
            db.field = SqlField.tableAndField<int>(() => db.tbl.Codigo) ?? "";
            // The "min" suffix gives the lower bound 0 its own parameter name, distinct from the
            // upper bound 9999 on the same column.
            db.where = "(" + SqlFilter.greater<int>(() => db.tbl.Codigo, null, "min") + ") AND (" +
                             SqlFilter.less<int>(() => db.tbl.Codigo) + ")";
            return db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), SqlDbType.Int, 9999),
                             SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo, "min"), SqlDbType.Int, 0))
                .getLast() + 1;
        }
    }
}
