/*
 * Business rules and data access for product inputs (ProdutoInsumo) that belong to a composition:
 * validation, upsert, deletion, lookups and a joined listing filled with prices and commissions.
 * Each method builds a fresh ProdutoInsumoDAL, sets its where and param (and sometimes field,
 * select or join), then calls one DAL operation. Deletion depends on Login.get.BridgeOn: when off,
 * rows are physically deleted; when on, the record is saved with Status Excluido so the row stays,
 * flagged as deleted. save chooses insert or update by checking whether the Ide already exists.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public class ProdutoInsumoBLL
    {
        /// <summary>
        /// Failure is signalled by throwing ExceptionFP on the first broken rule, so callers never
        /// receive false; a Qtde of 0 or below is rejected.
        /// </summary>
        public static bool isValid(ProdutoInsumo obj)
        {
            if (obj.ProdutoComposicao__Ide.isEmpty())
            {
                throw new ExceptionFP("O identificador da composição é obrigatório");
            }
            if (obj.Qtde <= 0)
            {
                throw new ExceptionFP("Qtde deve ser maior que zero.");
            }

            return true;
        }

        /// <summary>
        /// Returns true when no row has obj.Ide; save relies on this to choose insert over update.
        /// </summary>
        public static bool valNotExists(ProdutoInsumo obj)
        {
            ProdutoInsumoDAL db = new ProdutoInsumoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        public static void save(ProdutoInsumo obj)
        {
            // With the bridge on, del turns a delete into this save with Status Excluido; BridgeOn
            // is then true here, so the else branch persists the status instead of calling del
            // again. With the bridge off, saving an Excluido record removes it.
            if (!Login.get.BridgeOn && obj.Status.Equals((int)Util.Enumerators.Registro.Status.Excluido))
            {
                del(obj.Ide);
            }
            else
            {
                // A new Guid is assigned before the existence check, so valNotExists finds no row
                // and the record is inserted.
                if (obj.Ide.isEmpty())
                {
                    obj.Ide = Guid.NewGuid();
                }

                isValid(obj);

                // During a sync-bridge run the incoming DataAlteracao is kept; otherwise it is
                // stamped now, which is the column listAllBridge filters on.
                if (!Login.get.IsSyncBridge)
                {
                    obj.DataAlteracao = DateTime.Now;
                }

                ProdutoInsumoDAL dal = new ProdutoInsumoDAL();
                if (valNotExists(obj))
                {
                    dal.insert(obj);
                }
                else
                {
                    dal.update(obj);
                }
            }
        }

        /// <summary>
        /// Moves every input of product ideAntigo to product ideNovo in one update: field is the
        /// column being set, and the "old" suffix gives the filter parameter a name distinct from
        /// the new-value parameter on the same column.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            ProdutoInsumoDAL dal = new ProdutoInsumoDAL();
            dal.field = SqlFilter.equalOnlyField(() => dal.tbl.Produto__Ide) ?? "";
            dal.where = "(" + SqlFilter.equalOnlyField(() => dal.tbl.Produto__Ide, "old") + ")";
            dal.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(()=>dal.tbl.Produto__Ide),SqlDbType.UniqueIdentifier,ideNovo),
                SqlDbParameter.create(SqlFilter.get(()=>dal.tbl.Produto__Ide,"old"),SqlDbType.UniqueIdentifier,ideAntigo)
            };
            dal.updateField();
        }

        public static void del(Guid pk)
        {
            if (!Login.get.BridgeOn)
            {
                ProdutoInsumoDAL dal = new ProdutoInsumoDAL();
                dal.where = "(" + SqlFilter.equalOnlyField(() => dal.tbl.Ide) + ")";
                dal.param = new List<SqlParameter> {
                    SqlDbParameter.create(SqlFilter.get(() => dal.tbl.Ide), SqlDbType.UniqueIdentifier, pk)
                };
                dal.del();
            }
            else
            {
                // Soft-delete path: marks the loaded record Excluido and hands it to save, which
                // stores the status rather than deleting.
                var obj = get(pk);
                obj.Status = (int)Util.Enumerators.Registro.Status.Excluido;
                save(obj);
            }
        }

        /// <summary>
        /// Same bridge split as del, applied to every input of one composition; with the bridge on,
        /// each item is saved separately, and an empty list changes nothing.
        /// </summary>
        public static void delByComposicao(Guid ideComposicao)
        {
            if (!Login.get.BridgeOn)
            {
                ProdutoInsumoDAL dal = new ProdutoInsumoDAL();
                dal.where = "(" + SqlFilter.equalOnlyField(() => dal.tbl.ProdutoComposicao__Ide) + ")";
                dal.param = new List<SqlParameter> {
                    SqlDbParameter.create(SqlFilter.get(() => dal.tbl.ProdutoComposicao__Ide), SqlDbType.UniqueIdentifier, ideComposicao)
                };
                dal.del();
            }
            else
            {
                var lista = listByComposicao__Ide(ideComposicao);
                foreach (var item in lista)
                {
                    item.Status = (int) Util.Enumerators.Registro.Status.Excluido;
                    save(item);
                }
            }
        }

        public static ProdutoInsumo get(Guid pk)
        {
            ProdutoInsumoDAL dal = new ProdutoInsumoDAL();
            dal.where = "(" + SqlFilter.equal(() => dal.tbl.Ide) + ")";
            dal.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => dal.tbl.Ide), SqlDbType.UniqueIdentifier, pk)
            };
            return dal.get();
        }

        public static List<ProdutoInsumo> listByComposicao__Ide(Guid composicao__Ide)
        {
            ProdutoInsumoDAL dal = new ProdutoInsumoDAL();
            dal.where = "(" + SqlFilter.equal(() => dal.tbl.ProdutoComposicao__Ide) + ")";
            dal.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => dal.tbl.ProdutoComposicao__Ide), SqlDbType.UniqueIdentifier, composicao__Ide)
                };
            return dal.list();
        }

        public static List<ProdutoInsumo> listAllBridge()
        {
            ProdutoInsumoDAL dal = new ProdutoInsumoDAL();
            // Selects rows whose DataAlteracao lies between the sync window's start ("IN") and end
            // ("FN") taken from BridgeBLL.DateRangeToSync.
            dal.where = "(" + SqlFilter.between(() => dal.tbl.DataAlteracao) + ")";
            dal.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => dal.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => dal.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return dal.list();
        }

        /// <summary>
        /// Tells whether any input references the given product code, matched as a VarChar
        /// parameter.
        /// </summary>
        public static bool hasAnyByProduto__Codigo(string codProduto)
        {
            ProdutoInsumoDAL dal = new ProdutoInsumoDAL();
            dal.where = "(" + SqlFilter.equal(() => dal.tbl.ProdutoInsumo__Codigo) + ")";
            dal.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => dal.tbl.ProdutoInsumo__Codigo), SqlDbType.VarChar, codProduto)
            };
            return dal.exists();
        }

        public static List<ProdutoInsumo> listJoinByComposicao(Guid ideComposicao, bool filtarExcluidos = false)
        {
            ProdutoInsumoDAL dal = new ProdutoInsumoDAL();

            List<ProdutoInsumo> lista = new List<ProdutoInsumo>();
            // An empty composition Ide skips the query entirely and returns an empty list.
            if (ideComposicao.isNotEmpty())
            {
                // Selects the columns of the product and four related tables so listJoinProdutos
                // can fill insumo.Produto and its lookups.
                dal.select = dal.tbl.allFields() + ", " + dal.tbl.ProdutoDR.allFields() + ", " + dal.tbl.ProdutoDR.ClasseImpostoDR.allFields()
                    + ", " + dal.tbl.ProdutoDR.CESTDR.allFields() + ", " + dal.tbl.ProdutoDR.Area_ImpressaoDR.allFields()
                    + ", " + dal.tbl.ProdutoDR.Unidade_VendaDR.allFields();
                // The product is joined INNER on input code = product code, so inputs without a
                // matching product are dropped; the four lookups are LEFT joins, so a missing tax
                // class, CEST, print area or sale unit keeps the row.
                dal.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, dal.tbl.ProdutoDR.TABLE_ALIAS, () => dal.tbl.ProdutoInsumo__Codigo, () => dal.tbl.ProdutoDR.Codigo, dal.tbl.TABLE_ALIAS) + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, dal.tbl.ProdutoDR.ClasseImpostoDR.TABLE_ALIAS, () => dal.tbl.ProdutoDR.ClasseImposto__Ide, () => dal.tbl.ProdutoDR.ClasseImpostoDR.Ide, "") + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, dal.tbl.ProdutoDR.CESTDR.TABLE_ALIAS, () => dal.tbl.ProdutoDR.CEST, () => dal.tbl.ProdutoDR.CESTDR.Ide, "") + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, dal.tbl.ProdutoDR.Area_ImpressaoDR.TABLE_ALIAS, () => dal.tbl.ProdutoDR.Area_Impressao__Ide, () => dal.tbl.ProdutoDR.Area_ImpressaoDR.Ide, "") + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, dal.tbl.ProdutoDR.Unidade_VendaDR.TABLE_ALIAS, () => dal.tbl.ProdutoDR.Unidade_Venda__Ide, () => dal.tbl.ProdutoDR.Unidade_VendaDR.Ide, "");
                // Inputs whose product is marked Excluido are always excluded, whatever
                // filtarExcluidos says.
                dal.where = "(" + SqlFilter.equal(() => dal.tbl.ProdutoComposicao__Ide) + " AND " + SqlFilter.notEqual(() => dal.tbl.ProdutoDR.Status) + ")";
                dal.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => dal.tbl.ProdutoComposicao__Ide), SqlDbType.UniqueIdentifier, ideComposicao),
                    SqlDbParameter.create(SqlFilter.get(() => dal.tbl.ProdutoDR.Status), SqlDbType.Int, (int)Util.Enumerators.Registro.Status.Excluido)
                };

                if (filtarExcluidos)
                {
                    // Adds a second exclusion, of inputs that are themselves marked Excluido.
                    dal.where += " AND "+ SqlFilter.notEqual(() => dal.tbl.Status);
                    dal.param.Add(SqlDbParameter.create(SqlFilter.get(() => dal.tbl.Status), SqlDbType.Int, (int)Util.Enumerators.Registro.Status.Excluido));
                }

                lista = dal.listJoinProdutos();

                // Prices and commissions are loaded once for all input codes and matched in
                // memory; for 3 inputs that is 2 queries instead of 6.
                var codigosInsumos = lista.Select(i => i.ProdutoInsumo__Codigo).ToList();
                var todosPrecos = ProdutoPrecoBLL.list(codigosInsumos);
                var todasComissoes = Produto_ComissaoBLL.listByCodigosProduto(codigosInsumos);

                foreach (var insumo in lista)
                {
                    insumo.Produto.Precos = todosPrecos.Where(i => i.Produto__Codigo.Equals(insumo.Produto.Codigo)).ToList();
                    insumo.Produto.Comissoes = todasComissoes.Where(i => i.Produto__Codigo.Equals(insumo.Produto.Codigo)).ToList();
                    // Custo1 is derived from the price list just filtered for this product, so it
                    // must come after Precos is assigned.
                    insumo.Produto.Custo1 = ProdutoPrecoBLL.getCustoPadrao(insumo.Produto.Precos);
                }
            }

            return lista;
        }
    }
}
