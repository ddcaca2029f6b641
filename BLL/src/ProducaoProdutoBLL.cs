/*
 * Business rules for the rows that tie a production to its products: validation, saving as an
 * insert or an update, deletion, lookups, a listing of changes for synchronisation, and a joined
 * listing filled with prices. Each method builds a fresh ProducaoProdutoDAL, sets its where clause
 * and named parameters, and then runs one query. When the bridge is on, deletes become status
 * changes written through save. When it is off, save of a row marked as deleted turns into a real
 * delete through del. The two methods call each other, so each takes a different branch.
 */
using DAL;
using DAL.DataRecords;
using DAL.Repositorys;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Status = Util.Enumerators.Registro.Status;

namespace BLL
{
    public class ProducaoProdutoBLL
    {
        #region DECLARATIONS

        private static FabricacaoInsumoRepository db = new FabricacaoInsumoRepository();

        #endregion

        #region METHODS

        #region isValid()
        /// <summary>
        /// Failures are reported by throwing ExceptionFP, so the method either returns true or does
        /// not return at all.
        /// </summary>
        public static bool isValid(ProducaoProduto obj)
        {
            if (obj.Producao__Ide.isEmpty()) throw new ExceptionFP("O identificador da produção é obrigatório");
            if (obj.Qtde.isZero()) throw new ExceptionFP("A quantidade é obrigatória");
            return true;
        }
        #endregion

        #region valNotExists()()
        /// <summary>
        /// Returns true when no stored row has obj.Ide yet, which is how save chooses between
        /// insert and update.
        /// </summary>
        public static bool valNotExists(ProducaoProduto obj)
        {
            var db = new ProducaoProdutoDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide) };
            return db.notExists();
        }
        #endregion

        #region save()
        public static void save(ProducaoProduto obj)
        {
            // With the bridge off, a row whose status says deleted is removed physically instead
            // of being stored.
            if (!Login.get.BridgeOn && obj.Status.Equals(Status.excluido.toInt())) ProducaoProdutoBLL.del(obj.Ide);
            else
            {
                // The new Guid is assigned before valNotExists runs, so a fresh record finds no
                // match and is inserted.
                if (obj.Ide.isEmpty()) obj.Ide = Guid.NewGuid();
                isValid(obj);
                //Atualiza somente se não estiver sincronizando
                if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
                var db = new ProducaoProdutoDAL();
                // Acts as an upsert keyed on Ide.
                if (valNotExists(obj)) db.insert(obj);
                else db.update(obj);
            }
        }
        #endregion

        #region updateProdutoIde
        /// <summary>
        /// Points every row that references product ideAntigo to ideNovo in one update statement.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            var db = new ProducaoProdutoDAL();
            // The same column appears in both the SET part and the WHERE part. The "old" suffix
            // gives the WHERE side its own parameter name, so the two values do not collide.
            db.field = DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide) + "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }
        #endregion

        #region del()
        /// <summary>
        /// With the bridge off the row is deleted from the table. With it on, the row is reloaded
        /// and saved with the deleted status. Save then takes its update branch, and DataAlteracao
        /// is refreshed unless a sync is running, so the deletion can be sent on.
        /// </summary>
        public static void del(Guid ide)
        {
            if (!Login.get.BridgeOn)
            {
                var db = new ProducaoProdutoDAL();
                db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
                db.del();
            }
            else
            {
                var ent = get(ide);
                ent.Status = Status.excluido.toInt();
                ProducaoProdutoBLL.save(ent);
            }
        }
        #endregion

        #region delByProducao()
        /// <summary>
        /// Same two-way rule as del, applied to every row of one production. With the bridge on,
        /// each row is loaded and saved one by one.
        /// </summary>
        public static void delByProducao(Guid ideProducao)
        {
            if (!Login.get.BridgeOn)
            {
                var db = new ProducaoProdutoDAL();
                db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Producao__Ide) + ")";
                db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Producao__Ide), SqlDbType.UniqueIdentifier, ideProducao) };
                db.del();
            }
            else
            {
                var listProd = listByProducao__Ide(ideProducao);
                foreach (var ent in listProd)
                {
                    ent.Status = Status.excluido.toInt();
                    ProducaoProdutoBLL.save(ent);
                }
            }
        }
        #endregion

        #region get()
        public static ProducaoProduto get(Guid pk)
        {
            var db = new ProducaoProdutoDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk) };
            return db.get();
        }
        #endregion

        #region listByProducao__Ide()
        public static List<ProducaoProduto> listByProducao__Ide(Guid producao__Ide)
        {
            var db = new ProducaoProdutoDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Producao__Ide) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Producao__Ide), SqlDbType.UniqueIdentifier, producao__Ide) };
            return db.list();
        }
        #endregion

        #region hasAnyByProduto__Codigo
        /// <summary>
        /// Matches on the text product code, not the product Guid, and returns true as soon as any
        /// row exists.
        /// </summary>
        public static bool hasAnyByProduto__Codigo(string codProduto)
        {
            var db = new ProducaoProdutoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.ProducaoProduto__Codigo) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProducaoProduto__Codigo), SqlDbType.VarChar, codProduto) };
            return db.exists();
        }
        #endregion

        #region listAllBridge
        /// <summary>
        /// Returns the rows whose DataAlteracao falls between the start and end dates of
        /// BridgeBLL.DateRangeToSync. The two ends get separate parameters through the "IN" and
        /// "FN" suffixes.
        /// </summary>
        public static List<ProducaoProduto> listAllBridge()
        {
            var db = new ProducaoProdutoDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }
        #endregion

        #region listJoinProducao
        /// <summary>
        /// For an empty production id, no query runs and an empty list is returned.
        /// </summary>
        public static List<ProducaoProduto> listJoinByProducao(Guid ideProducao)
        {
            var db = new ProducaoProdutoDAL();
            List<ProducaoProduto> list = new List<ProducaoProduto>();
            List<ProdutoPreco> precos;
            if (ideProducao.isNotEmpty())
            {
                db.select = db.tbl.allFields() + ", " + db.tbl.ProdutoDR.allFields() + ", " + db.tbl.ProdutoDR.Unidade_VendaDR.allFields();
                // Both joins are inner, so a row whose product code has no product, or whose
                // product has no sale unit, is left out of the result.
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.inner, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.ProducaoProduto__Codigo, () => db.tbl.ProdutoDR.Codigo, db.tbl.TABLE_ALIAS) + "\r\n                             " +
                             SqlJoin.join(SqlJoin.TIPO_JOIN.inner, db.tbl.ProdutoDR.Unidade_VendaDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Unidade_Venda__Ide, () => db.tbl.ProdutoDR.Unidade_VendaDR.Ide, "");
                // Products whose status is deleted are filtered out, even when the production row
                // itself still exists.
                db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Producao__Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status) + ")";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Producao__Ide), SqlDbType.UniqueIdentifier, ideProducao),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Status), SqlDbType.Int, Status.excluido.toInt())
                };
                list = db.listJoin();
                //PREÇOS
                precos = ProdutoPrecoBLL.list(list.ConvertAll(i => i.ProducaoProduto__Codigo));
                foreach (var insumo in list)
                {
                    // Each product gets only the prices whose Produto__Codigo equals its own
                    // Codigo, and Custo1 is then worked out from that subset.
                    insumo.Produto.Precos = precos.FindAll(i => i.Produto__Codigo.Equals(insumo.Produto.Codigo));
                    insumo.Produto.Custo1 = ProdutoPrecoBLL.getCustoPadrao(insumo.Produto.Precos);
                }
            }
            return list;
        }
        #endregion
        #endregion
    }
}
