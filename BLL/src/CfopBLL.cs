/*
 * Validates, saves, deletes and queries CFOP records, building a filter string and parameter list
 * on a new CfopDAL for each call. Saves run isValid first, stamp DataAlteracao unless a bridge
 * sync is running, and then insert or update depending on whether the code already exists.
 * Deletion runs inside a DbHelper transaction. When the bridge is on, deletion marks the record
 * Apagado instead of removing it, and the listings filter that status out.
 * getListCfopFromMovimento ties these together: it loads the codes a movement uses, registers
 * absent ones under the XML's natOp name, and reloads them joined to their tax class.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using Util.Exceptions;
using Util.Extensions;
using Util.Enumerators;
using System.Linq;
using System.Data.SqlClient;

namespace BLL
{
    public class CfopBLL
    {
        /// <summary>
        /// Throws ExceptionFP on the first rule that fails and otherwise returns true, so callers
        /// depend on the exception rather than the result. During a bridge sync the code checks are
        /// skipped, but a name is still required.
        /// </summary>
        public static bool isValid(Cfop o)
        {
            CommonBLL.verifBlockedByModoBridge();

            if (o.Codigo.Equals(0) && !Login.get.IsSyncBridge) throw new ExceptionFP("Código é obrigatório.");
            // Zero would also fail this range check; the check above only gives it a more specific
            // message. Example: Codigo 10000 outside a sync is rejected here.
            if ((o.Codigo < 1 || o.Codigo > 9999) && !Login.get.IsSyncBridge) throw new ExceptionFP("Código deve ser entre 1 e 9999.");
            if (string.IsNullOrEmpty(o.Nome)) throw new ExceptionFP("Nome é obrigatório.");

            return true;
        }

        /// <summary>
        /// Returns true when no row has obj.Codigo, whatever its Status.
        /// </summary>
        public static bool valNotExists(Cfop obj)
        {
            DAL.CfopDAL db = new DAL.CfopDAL();
            db.where = "(" + SqlFilter.equal(()=> db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), System.Data.SqlDbType.Int, obj.Codigo) };
      
            return db.notExists();
        }

        public static void isValidDelete(int pk)
        {
            // Code 9999 is refused before the permission check and before any transaction is
            // opened.
            if (pk == 9999) throw new ExceptionFP("A Cfop 9999 não pode ser apagada.");
        }

        public static void save(Cfop obj)
        {
            isValid(obj);
            // During a bridge sync the incoming DataAlteracao is kept as received.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            DAL.CfopDAL db = new DAL.CfopDAL();

            // The existence check is a separate query made before choosing between insert and
            // update.
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        /// <summary>
        /// Works like save but never updates a record that already exists.
        /// </summary>
        public static void saveOnlyIfNotExist(Cfop obj)
        {
            isValid(obj);
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            DAL.CfopDAL db = new DAL.CfopDAL();

            if (valNotExists(obj)) db.insert(obj);
        }

        public static void saveCfopNaoCadastrados(List<int> listCodigos, string natOp)
        {
            // Every code becomes a Cfop named natOp; codes already stored are left untouched, and
            // an empty list does nothing.
            foreach (var o in listCodigos)
            {
                Cfop cfp = new Cfop
                {
                    Codigo = o,
                    Nome = natOp
                };

                saveOnlyIfNotExist(cfp);
            }
        }

        public static void del(int pk)
        {
            try
            {
                isValidDelete(pk);

                CommonBLL.valPermissao(Tela.CFOP, Tipo.Apagar);
                DALCore.Databases.DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Tela.CFOP.logApagou(pk.ToString()), Tela.CFOP);

                // Without the bridge the row is physically deleted. With the bridge it is
                // soft-deleted through save, which validates it again and refreshes DataAlteracao,
                // the field listAllBridge filters on.
                if (!Login.get.BridgeOn)
                {
                    DAL.CfopDAL db = new DAL.CfopDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(()=> db.tbl.Codigo) + ")";
                    db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), System.Data.SqlDbType.Int, pk) };
                    db.del();
                }
                else
                {
                    Cfop obj = get(pk);
                    obj.Status = Registro.Status.Apagado.toInt();
                    save(obj);
                }

                DALCore.Databases.DbHelper.get.Commit();
            }
            catch (Exception)
            {
                // Any failure undoes the log entry and the delete or update, then rethrows the
                // original exception.
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        public static Cfop get(int pk)
        {
            // Zero returns an empty Cfop without querying.
            if (pk.isZero()) return new Cfop();

            DAL.CfopDAL db = new DAL.CfopDAL();

            db.where = "(" + SqlFilter.equal(()=> db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), System.Data.SqlDbType.Int, pk) };

            return db.get();
        }

        /// <summary>
        /// Returns one page of records that are not Apagado, ordered by order_by or else by Codigo
        /// ascending.
        /// </summary>
        public static List<Cfop> list(string search_criteria, string order_by, int skip, int take)
        {
            DAL.CfopDAL db = new DAL.CfopDAL();

            db.where = "(" + SqlFilter.notEqual(()=> db.tbl.Status) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt()) };

            db.orderby = string.IsNullOrEmpty(order_by) ? SqlOrderBy.ascending(()=> db.tbl.Codigo) : order_by;

            if(!string.IsNullOrEmpty(search_criteria))
            {
                // The string is known to be non-empty here. A leading "*" switches to word search:
                // "*venda*merc" yields the words VENDA and MERC, each matched through likeAll on
                // Nome or on Codigo.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    List<string> words = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += @" AND ((" + SqlFilter.likeAll(()=> db.tbl.Nome, words, true) + @")
                        OR (" + SqlFilter.likeAll(()=> db.tbl.Codigo, words, false) + @"))";
                }
                else
                {
                    db.where += @" AND ((" + SqlFilter.like(()=> db.tbl.Nome)+ @")
                        OR (" + SqlFilter.like(()=> db.tbl.Codigo)+ @"))";

                    // Both parameters get search_criteria plus "%", so "51" matches names or codes
                    // that start with 51.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Nome), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            db.skip = skip;
            db.take = take;

            return db.listPagination();
        }

        public static List<Cfop> listJoinClasseImposto(List<int> listCfop)
        {
            DAL.CfopDAL db = new DAL.CfopDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.ClasseImpostoDR.allFields();
            // Because the join is INNER, codes without a matching tax class are left out of the
            // result.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.ClasseImpostoDR.TABLE_ALIAS, ()=> db.tbl.ClasseImposto__Codigo, ()=> db.tbl.ClasseImpostoDR.Codigo, db.tbl.TABLE_ALIAS);
            db.where = "(" + SqlFilter.notEqual(()=> db.tbl.Status) + @")  AND (" + SqlFilter.inForInt(()=> db.tbl.Codigo, listCfop) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt()) };

            return db.listJoin();
        }

        public static List<Cfop> listAllBridge()
        {
            DAL.CfopDAL db = new DAL.CfopDAL();
            // The "IN" and "FN" suffixes give the two parameters on the same field distinct names
            // for the start and end of BridgeBLL.DateRangeToSync.
            db.where = "(" + SqlFilter.between(()=> db.tbl.DataAlteracao, "IN", "FN") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }
        
        public static List<Cfop> getListCfopFromMovimento(Movimento mov, string xml)
        {
            List<Cfop> list = new List<Cfop>();
            // Collects the distinct non-zero CFOP codes of the movement's products.
            List<int> listCodigosCfop = mov.ProdutosOnlyEntradaSaida.Where(i => !i.CFOP.Equals(0)).Select(i => i.CFOP).Distinct().ToList();

            if (listCodigosCfop.Count != 0)
            {
                list = CfopBLL.listJoinClasseImposto(listCodigosCfop);
                // A count mismatch means at least one requested code did not come back from the
                // join. Missing codes are then inserted under the first natOp text from the XML,
                // and the list is queried again.
                if (!listCodigosCfop.Count.Equals(list.Count))
                {
                    var xDoc = new System.Xml.XmlDocument { PreserveWhitespace = false };
                    xDoc.LoadXml(xml);
                    var natOpList = xDoc.GetElementsByTagName("natOp");
                    var natOp = natOpList[0].InnerText;
                    CfopBLL.saveCfopNaoCadastrados(listCodigosCfop, natOp);
                    list = CfopBLL.listJoinClasseImposto(listCodigosCfop);
                }

                // Each returned record gets CfopMov computed from its own Codigo.
                foreach (var o in list)
                    o.CfopMov = Cfop.getCfopForMovimentoEntrada(o.Codigo);
            }

            // Empty when the movement has no non-zero CFOP codes.
            return list;
        }
    }
}
