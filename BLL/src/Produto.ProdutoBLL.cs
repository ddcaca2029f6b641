/*
 * Business rules that load product records and fill in their related data from other BLL classes.
 * Queries go through a fresh DAL.ProdutoDAL: a where string is built from SqlFilter fragments, and
 * each fragment is paired with a parameter named by SqlFilter.get on the same column. Nearly every
 * query drops rows whose Status equals Registro.Status.NoAny. The fill methods take an already
 * loaded Entity.Produto and replace its reference members with full records looked up by their
 * keys. Several fill methods must load Precos before they compute Custo1 from PrecosOnlyAtivo.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace BLL
{
    public partial class ProdutoBLL
    {
        /// <summary>
        /// Returns the Codigo of a record that already uses this EAN, or an empty value when none
        /// does. Both branches rely on get() returning an entity with an empty Codigo, not null,
        /// when nothing matches.
        /// </summary>
        public static string checkEanDuplicado(string codigo, string ean)
        {
            DAL.ProdutoDAL db = new DAL.ProdutoDAL();
            // Matches the EAN and leaves out the product being checked (by Codigo) and NoAny rows.
            // Saving a product with its own unchanged EAN therefore does not count as a duplicate.
            db.where = SqlFilter.equal(() => db.tbl.Codigo_EAN) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Codigo) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_EAN), System.Data.SqlDbType.VarChar, ean),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.NoAny.toInt())
            };
            Entity.Produto produto = db.get();
            if (produto.Codigo.isEmpty())
            {
                /* Produto não foi localizado, Verifica se existe na tabela de grade */
                DAL.ProdutoGradeDAL dbGrade = new DAL.ProdutoGradeDAL();
                // The grade lookup filters only on EAN and Status, so any active grade row with
                // this EAN reports its Codigo.
                dbGrade.where = SqlFilter.equal(() => dbGrade.tbl.CodigoEan) + @" AND
                                   " + SqlFilter.notEqual(() => dbGrade.tbl.Status);
                dbGrade.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => dbGrade.tbl.CodigoEan), System.Data.SqlDbType.VarChar, ean),
                    SqlDbParameter.create(SqlFilter.get(() => dbGrade.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.NoAny.toInt())
                };
                return dbGrade.get().Codigo;
            }
            return produto.Codigo;
        }

        /// <summary>
        /// Adds the data an edit screen needs on top of an already loaded product. The cost filter
        /// on Precos works only on prices the caller has already loaded, because this method does
        /// not load Precos.
        /// </summary>
        public static void fillForEdit(Entity.Produto produto)
        {
            produto.CodigoAdicional = ProdutoCodigoAdicionalBLL.list(produto.Ide);
            produto.ProdutoValidade = ProdutoValidadeBLL.list(produto.Codigo);
            // Replaces the stub AlteradoPor, which holds only its Ide, with the full employee
            // record.
            produto.AlteradoPor = FuncionarioBLL.get(produto.AlteradoPor.Ide);
            produto.ProdutoImendes = ProdutoImendesBLL.get(produto.Ide);
            // When the negative-permission check returns false, every price whose TabelaPreco is a
            // cost table is removed, so the user never sees cost prices.
            if (!CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteVerPrecoDeCustoProduto, Tipo.Permitir)) produto.Precos.RemoveAll(i => i.TabelaPreco.Custo);
        }

        /// <summary>
        /// Loads the commission, price, supplier, promotion and tax-operation data used when the
        /// product takes part in a movement. The object is changed in place and returned.
        /// </summary>
        public static Entity.Produto fillForMovimento(Entity.Produto obj)
        {
            obj.Comissoes = Produto_ComissaoBLL.listByProdutoSql(obj.Codigo);
            obj.Precos = ProdutoPrecoBLL.list(obj.Codigo);
            obj.Fornecedores = Produto_FornecedoresBLL.list(obj);
            obj.Promocao = ProdutoPromocaoBLL.listJoinTabelaByProdutoIde(obj.Ide);
            // Only the operations are loaded here; ClasseImposto itself is not reloaded, so its
            // Ide must already be set.
            obj.ClasseImposto.Operacoes = ClasseImpostoOperacaoBLL.listByClasseImposto(obj.ClasseImposto.Ide);
            // Must run after Precos is assigned above, because the default cost is read from the
            // active prices.
            obj.Custo1 = ProdutoPrecoBLL.getCustoPadrao(obj.PrecosOnlyAtivo);
            return obj;
        }

        /// <summary>
        /// Fully hydrates a product for display. Nothing is loaded when Codigo is empty or when the
        /// session is a sync bridge, and the object then comes back unchanged.
        /// </summary>
        public static Entity.Produto fillProduto(Entity.Produto obj)
        {
            if (!string.IsNullOrEmpty(obj.Codigo))
            {
                if (!Login.get.IsSyncBridge)
                {
                    obj.objClasse = ClasseBLL.get(obj.objClasse.Codigo);
                    obj.objSubclasse = SubclasseBLL.get(obj.objSubclasse.Codigo);
                    obj.objGrupo = GrupoBLL.get(obj.objGrupo.Codigo);
                    obj.objFamilia = FamiliaBLL.get(obj.objFamilia.Codigo);
                    obj.ClasseImposto = ClasseImpostoBLL.getLight(obj.ClasseImposto.Ide);
                    obj.CESTobj = CESTBLL.get(obj.CESTobj.Ide, false);
                    obj.objMarca = MarcaBLL.get(obj.Marca);
                    obj.Unidade = UnidadeBLL.get(obj.Unidade_Venda__Ide);
                    obj.Area_Impressao = Area_ImpressaoBLL.get(obj.Area_Impressao__Ide);
                    obj.Classificacao_Mercadologica = Classificacao_MercadologicaBLL.get(obj.Classificacao_Mercadologica.Ide);
                    obj.Comissoes = Produto_ComissaoBLL.listByProduto(obj.Codigo);
                    // Loads prices for all price tables; Custo1 on the next line depends on this
                    // list, so the two lines must keep this order.
                    obj.Precos = ProdutoPrecoBLL.listAllTabelaPreco(obj.Codigo);
                    obj.Custo1 = ProdutoPrecoBLL.getCustoPadrao(obj.PrecosOnlyAtivo);
                    obj.Fornecedores = Produto_FornecedoresBLL.list(obj);
                    obj.Promocao = ProdutoPromocaoBLL.listJoinTabelaByProdutoIde(obj.Ide);
                    // The optional references below are looked up only when their Ide is set, so a
                    // product without them keeps its empty placeholder and no query is sent for
                    // it.
                    if (!obj.Combinado_Classificacao.Ide.Equals(Guid.Empty)) obj.Combinado_Classificacao = Classificacao_MercadologicaBLL.get(obj.Combinado_Classificacao.Ide);
                    if (!obj.Fator_Unidade.Ide.Equals(Guid.Empty)) obj.Fator_Unidade = UnidadeBLL.get(obj.Fator_Unidade.Ide);
                    if (obj.UnidadeTributavel.Ide.isNotEmpty()) obj.UnidadeTributavel = UnidadeBLL.get(obj.UnidadeTributavel.Ide);
                    if (obj.InformacaoNutricional.Ide.isNotEmpty()) obj.InformacaoNutricional = InformacaoNutricionalBLL.get(obj.InformacaoNutricional.Ide);
                }
            }
            return obj;
        }

        [Obsolete("Migrado para o listRelacionados que é via Sql")]
        public static List<Entity.Produto> old_listRelacionados(Entity.Produto obj, DAL.Repositorys.UnitOfWork unitOfWork = null)
        {
            List<Entity.Produto> lo = new List<Entity.Produto>();
            // Holds the NoAny status value as an int, so the expression compares it with Status as
            // an int.
            int apagado = Util.Enumerators.Registro.Status.NoAny.toInt();
            if (!obj.Relacionado_Ide.Equals(Guid.Empty))
            {
                System.Linq.Expressions.Expression<Func<Entity.Produto, bool>> func = i => i.Relacionado_Ide.Equals(obj.Relacionado_Ide) && !i.Codigo.Equals(obj.Codigo) && !i.Status.Equals(apagado);
                if (unitOfWork == null)
                {
                    lo = db.Get(func).ToList();
                }
                else
                {
                    lo = db.Get(func, unitOfWork.Context).ToList();
                }
            }
            return lo;
        }

        /// <summary>
        /// Returns the other active products that share this product's Relacionado_Ide, leaving the
        /// product itself out by Codigo. Returns an empty list when the product belongs to no
        /// group.
        /// </summary>
        public static List<Entity.Produto> listRelacionados(Entity.Produto obj)
        {
            List<Entity.Produto> lo = new List<Entity.Produto>();
            if (obj.Relacionado_Ide.isNotEmpty())
            {
                DAL.ProdutoDAL db = new DAL.ProdutoDAL();
                db.where = "(" + SqlFilter.equal(() => db.tbl.Relacionado_Ide) + @") AND 
                              (" + SqlFilter.notEqual(() => db.tbl.Status) + @") AND
                              (" + SqlFilter.notEqual(() => db.tbl.Codigo) + @")";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Relacionado_Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Relacionado_Ide),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.NoAny.toInt()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, obj.Codigo)
                };
                lo = db.list();
            }
            return lo;
        }

        /// <summary>
        /// Same sibling search as listRelacionados, but the product is left out by Ide, not Codigo.
        /// Only products that join to a price row are returned, and each comes back with its prices
        /// loaded.
        /// </summary>
        public static List<Entity.Produto> listRelacionadosComPrecos(Entity.Produto produto)
        {
            List<Entity.Produto> lo = new List<Entity.Produto>();
            if (produto.Relacionado_Ide.isNotEmpty())
            {
                DAL.ProdutoDAL db = new DAL.ProdutoDAL();
                db.where = SqlFilter.equal(() => db.tbl.Relacionado_Ide) + @" AND
                              " + SqlFilter.notEqual(() => db.tbl.Status) + @" AND
                              " + SqlFilter.notEqual(() => db.tbl.Ide);
                // Inner join from the product Ide to ProdutoPrecoDR.Produto__Ide; the
                // null-coalesce keeps the join string from ever being null.
                db.join = DALCore.Databases.SqlRecords.SqlJoin.join<int>(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.INNERJOIN, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.ProdutoPrecoDR.Produto__Ide, db.tbl.TABLE_ALIAS) ?? "";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Relacionado_Ide), System.Data.SqlDbType.UniqueIdentifier, produto.Relacionado_Ide),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.NoAny.toInt()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, produto.Ide)
                };
                lo = db.list();
                // Fills the price lists of the returned products after the query.
                ProdutoPrecoBLL.carregarPrecosProdutos(lo);
            }
            return lo;
        }

        /// <summary>
        /// Returns every active product in any of the groups of the given products. The input
        /// products are not left out, so they show up in the result as well.
        /// </summary>
        public static List<Entity.Produto> listRelacionadosByListProdutos(List<Entity.Produto> loProdutos)
        {
            List<Entity.Produto> lo = new List<Entity.Produto>();
            // The Any check makes sure the IN list built below holds at least one non-empty Guid,
            // so an empty IN clause is never built.
            if (loProdutos.Any(i => i.Relacionado_Ide.isNotEmpty()))
            {
                DAL.ProdutoDAL db = new DAL.ProdutoDAL();
                db.where = "(" + SqlFilter.inForGuid(() => db.tbl.Relacionado_Ide, loProdutos.Select(i => i.Relacionado_Ide).Where(j => j.isNotEmpty()).ToList()) + @") 
                          AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.NoAny.toInt())
                };
                lo = db.list();
            }
            return lo;
        }

        /// <summary>
        /// Light fill for the gourmet flow. It has no Codigo or sync-bridge guard, so it always
        /// queries unit, tax class and CEST.
        /// </summary>
        public static Entity.Produto fillLightProdutoToGourmet(Entity.Produto obj)
        {
            obj.Unidade = UnidadeBLL.get(obj.Unidade_Venda__Ide);
            obj.ClasseImposto = ClasseImpostoBLL.getLight(obj.ClasseImposto.Ide);
            obj.CESTobj = CESTBLL.get(obj.CESTobj.Ide, false);
            // Promotions are loaded only when Tipo_Promocao differs from SemPromocao, so products
            // without a promotion cost no extra query.
            if (!obj.Tipo_Promocao.Equals(ProdutoPromocao.TIPO.SemPromocao.toInt()))
                obj.Promocao = ProdutoPromocaoBLL.listByProduto(obj.Ide);
            return obj;
        }

        /// <summary>
        /// Subset of fillProduto for insumos, with the same guards on Codigo and sync bridge.
        /// </summary>
        public static Entity.Produto fillLightProdutoToInsumos(Entity.Produto obj)
        {
            if (!string.IsNullOrEmpty(obj.Codigo))
            {
                if (!Login.get.IsSyncBridge)
                {
                    obj.ClasseImposto = ClasseImpostoBLL.getLight(obj.ClasseImposto.Ide);
                    obj.CESTobj = CESTBLL.get(obj.CESTobj.Ide, false);
                    obj.Area_Impressao = Area_ImpressaoBLL.get(obj.Area_Impressao__Ide);
                    obj.Comissoes = Produto_ComissaoBLL.listByProduto(obj.Codigo);
                    // Uses ProdutoPrecoBLL.list, not listAllTabelaPreco as fillProduto does;
                    // Custo1 on the next line is computed from this result.
                    obj.Precos = ProdutoPrecoBLL.list(obj.Codigo);
                    obj.Custo1 = ProdutoPrecoBLL.getCustoPadrao(obj.PrecosOnlyAtivo);
                }
            }
            return obj;
        }

        /// <summary>
        /// Fills each product in place through fillProduto and returns the same list instance.
        /// </summary>
        public static List<Entity.Produto> fillList(List<Entity.Produto> lo)
        {
            lo.ForEach(i => fillProduto(i));
            return lo;
        }

        /// <summary>
        /// Looks up an active product by a single code, matched against one column chosen by the
        /// branch settings. An empty code returns a blank entity without running a query.
        /// </summary>
        private static Entity.Produto getByCodigoPadraoFilial(string codigo)
        {
            if (codigo.isEmpty()) return new Entity.Produto();

            DAL.ProdutoDAL db = new DAL.ProdutoDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.NoAny.toInt())
            };
            // The checks go in a fixed order: Fabricante1, then Fabricante2, then EAN, and Codigo
            // when none applies. For example, a branch that prioritises Fabricante2 given "ABC"
            // gets the Status filter AND Codigo_Fabricante2 equal to "ABC".
            if (Login.get.Filial.isPriorizarCodigoFabricante1())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Codigo_Fabricante1) + ")";
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_Fabricante1), System.Data.SqlDbType.VarChar, codigo));
            }
            else if (Login.get.Filial.isPriorizarCodigoFabricante2())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Codigo_Fabricante2) + ")";
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_Fabricante2), System.Data.SqlDbType.VarChar, codigo));
            }
            else if (Login.get.Filial.isPriorizarCodigoEan())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Codigo_EAN) + ")";
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo_EAN), System.Data.SqlDbType.VarChar, codigo));
            }
            else
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, codigo));
            }

            // Returns whatever get() finds for this filter.
            return db.get();
        }
    }
}
