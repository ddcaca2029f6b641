/*
 * Loads product lists for three integrations, each from the product data class through joins,
 * filters and named parameters. listProdutoCouvert and listForImendes return the query result
 * directly. listJoinForIfood also fills each product's prices and main photos with one batched
 * lookup per kind. listWithJoin builds a LINQ predicate from search flags and text and passes it
 * to a joined or product-only query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Entity;
using DAL;
using DAL.DataRecords;
using Util.Extensions;
using System.Runtime.CompilerServices;
using Util.Enumerators;
using BLL.Ifood;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public partial class ProdutoBLL
    {
        public static List<Produto> listProdutoCouvert()
        {
            try
            {
                var db = new ProdutoDAL();
                // The filter and the Bit parameter set to true are both built from
                // Produto_Couvert, so only couvert products come back; if the filter builder
                // yields null, the where becomes empty.
                db.where = SqlFilter.equal<int>(() => db.tbl.Produto_Couvert) ?? "";
                db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Produto_Couvert), System.Data.SqlDbType.Bit, true)};
                return db.list();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<Produto> listJoinForIfood()
        {
            var db = new ProdutoDAL();
            db.select = $@" {db.tbl.allFields()},
                            {db.tbl.Classificacao_MercadologicaDR.allFields()},
                            {db.tbl.Classificacao_MercadologicaDR.ClasseDR.allFields()},
                            {db.tbl.Classificacao_MercadologicaDR.SubclasseDR.allFields()},
                            {db.tbl.Classificacao_MercadologicaDR.GrupoDR.allFields()},
                            {db.tbl.Classificacao_MercadologicaDR.FamiliaDR.allFields()}";
        
            // All five joins are inner, so a product is dropped unless its classification and all
            // four of its class, subclass, group and family rows exist; the first join links the
            // product alias to the classification, the other four link classification columns to
            // each level's Codigo.
            db.join = $@" {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Classificacao_MercadologicaDR.TABLE_ALIAS, ()=> db.tbl.Classificacao_Mercadologica__Ide, ()=> db.tbl.Classificacao_MercadologicaDR.Ide, db.tbl.TABLE_ALIAS)}
                          {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Classificacao_MercadologicaDR.ClasseDR.TABLE_ALIAS, ()=> db.tbl.Classificacao_MercadologicaDR.ClasseId, ()=> db.tbl.Classificacao_MercadologicaDR.ClasseDR.Codigo)}
                          {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Classificacao_MercadologicaDR.SubclasseDR.TABLE_ALIAS, ()=> db.tbl.Classificacao_MercadologicaDR.SubclasseId, ()=> db.tbl.Classificacao_MercadologicaDR.SubclasseDR.Codigo)}
                          {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Classificacao_MercadologicaDR.GrupoDR.TABLE_ALIAS, ()=> db.tbl.Classificacao_MercadologicaDR.GrupoId, ()=> db.tbl.Classificacao_MercadologicaDR.GrupoDR.Codigo)}
                          {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Classificacao_MercadologicaDR.FamiliaDR.TABLE_ALIAS, ()=> db.tbl.Classificacao_MercadologicaDR.FamiliaId, ()=> db.tbl.Classificacao_MercadologicaDR.FamiliaDR.Codigo)}";

            // Only products marked to send changes or already approved on iFood are candidates for
            // sync.
            var status = new List<int> { Produto.SINCRONIZAR_IFOOD.EnviarAlteracoes.toInt(), Produto.SINCRONIZAR_IFOOD.AprovadoIfood.toInt() };

            // Rows must have one of those sync states, a classification other than the empty Guid,
            // a last change on or after IfoodBLL.DateToSync, and a status other than deleted; the
            // three comparison values come from the parameters below.
            db.where = $@"{SqlFilter.inForInt<int>(() => db.tbl.SincronizarIfood, status)} AND 
                          {SqlFilter.notEqual<int>(() => db.tbl.Classificacao_Mercadologica__Ide)} AND 
                          {SqlFilter.greaterEqual<int>(() => db.tbl.Ultima_Alteracao)} AND
                          {SqlFilter.notEqual<int>(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>
                        {
                         SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Classificacao_Mercadologica__Ide), System.Data.SqlDbType.UniqueIdentifier, Guid.Empty),
                         SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ultima_Alteracao), System.Data.SqlDbType.DateTime, IfoodBLL.DateToSync),
                         SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };

            var res = db.listJoinForIfood();
            // Returning early avoids running the price and photo lookups with no codes.
            if (!res.Any()) return new List<Produto>();

            var codigos = res.Select(i => i.Codigo).ToList();

            // Prices for every product are read in one call, then split by Produto__Codigo; a
            // product with no price rows gets an empty list, not null.
            var precos = ProdutoPrecoBLL.list(codigos);
            foreach (var produto in res)
            {
                produto.Precos = precos.Where(i => i.Produto__Codigo.Equals(produto.Codigo)).ToList();
            }

            // Only non-empty photo ids go to the lookup, but every product is then given the
            // photos whose RelacionadoIde equals its own id.
            var fotos = FotoBLL.listFotoPrincipal(res.Where(i => i.Foto__RelacionadoIde.isNotEmpty()).Select(i => i.Foto__RelacionadoIde).ToList());
            res.ForEach(i => i.Fotos = fotos.Where(j => j.RelacionadoIde.Equals(i.Foto__RelacionadoIde)).ToList());
            return res;
        }

        public static List<Produto> listForImendes(int quantidadeMaxItens, DateTime dateToSync)
        {
            var db = new ProdutoDAL();
            // quantidadeMaxItens is written straight into the SQL text, so 50 gives "TOP 50" and
            // caps the batch at 50 rows.
            db.select = $@" TOP {quantidadeMaxItens} {db.tbl.allFields()},
                                                     {db.tbl.ProdutoImendesDR.allFields()},
                                                     {db.tbl.CESTDR.allFields()}";

            // The left join keeps products that have no Imendes record, and the inner join on CEST
            // drops products with no matching CEST row.
            db.join = $@" {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoImendesDR.TABLE_ALIAS, ()=> db.tbl.Ide, ()=> db.tbl.ProdutoImendesDR.Produto__Ide, db.tbl.TABLE_ALIAS)}
                          {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.CESTDR.TABLE_ALIAS, ()=> db.tbl.CEST, ()=> db.tbl.CESTDR.Ide)}";

            // A product is picked if it was never sent (the left join gives a null Produto__Ide)
            // or was last sent before dateToSync, and is not deleted; one sent on or after
            // dateToSync waits.
            db.where = $@"({SqlFilter.isNull<int>(() => db.tbl.ProdutoImendesDR.Produto__Ide)} OR
                          {SqlFilter.less<int>(() => db.tbl.ProdutoImendesDR.DataEnvio)}) AND
                          {SqlFilter.notEqual<int>(() => db.tbl.Status)}";

            db.param = new List<SqlParameter>
                        {
                         SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.ProdutoImendesDR.DataEnvio), System.Data.SqlDbType.DateTime, dateToSync),
                         SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };

            var res = db.listForImendes();
            return res.Any() ? res : new List<Produto>();
        }

        /// <summary>
        /// nome must not be null, since ToUpper is called on it first; the filters then compare
        /// uppercased fields against it.
        /// </summary>
        public static IQueryable<ProdutoWrapper> listWithJoin(string nome, bool buscaInsumo, bool buscaAdicional, bool buscaFabricado, bool buscaInativo, bool withJoins)
        {
			// The deleted status is kept in a local int so the expression compares against a plain
			// value.
			int apagado = Registro.Status.Apagado.toInt();
			nome = nome.ToUpper();

			Expression<Func<ProdutoWrapper, bool>> where = null;
			Expression<Func<ProdutoWrapper, bool>> filtroNome   = null;
			Expression<Func<ProdutoWrapper, bool>> filtroCodigo = null;
			Expression<Func<ProdutoWrapper, bool>> filtroFabricado = null;
			Expression<Func<ProdutoWrapper, bool>> filtroInsumo = null;
			Expression<Func<ProdutoWrapper, bool>> filtroAdicional = null;
			Expression<Func<ProdutoWrapper, bool>> filtroInativo = null;
			

			// Every search leaves out code "0" and deleted products, whatever flags are set.
			filtroCodigo = e => e.Produto.Codigo.Equals("0") == false; 	
			where = filtroCodigo;
			where = where.And(i => i.Produto.Status.Equals(apagado) == false);
			
			// Each flag that is set adds a required condition with AND, so buscaFabricado and
			// buscaInsumo together need products that are both.
			if (buscaFabricado)
			{
				filtroFabricado = e => e.Produto.Fabricado;
				where = where.And(filtroFabricado);
			}				
			if (buscaInsumo)
			{
				filtroInsumo = e => e.Produto.Insumo;
				where = where.And(filtroInsumo);
			}
			if (buscaAdicional)
			{
				filtroAdicional = e => e.Produto.Adicional;
				where = where.And(filtroAdicional);
			}
			// The inactive flag works differently: false still adds a filter and keeps only active
			// products, while true keeps only inactive ones.
			if (buscaInativo)
			{
				filtroInativo = e => e.Produto.Inativo;
				where = where.And(filtroInativo);
			}
            else
            {
                filtroInativo = e => e.Produto.Inativo.Equals(false);
                where = where.And(filtroInativo);
            }
			if (string.IsNullOrEmpty(nome) == false)
			{
				// Without an asterisk, a product matches if any of these eight fields begins with
				// the uppercased text.
				filtroNome = e => e.Produto.Nome.ToUpper().StartsWith(nome) ||
                                  e.Produto.Codigo.ToUpper().StartsWith(nome) ||
                                  e.Produto.Codigo_Fabricante1.ToUpper().StartsWith(nome) ||
                                  e.Produto.Codigo_Fabricante2.ToUpper().StartsWith(nome) ||
                                  e.Produto.MedPrincipioAtivo.ToUpper().StartsWith(nome) ||
                                  e.Produto.Codigo_EAN.ToUpper().StartsWith(nome) ||
								  e.Produto.NomeApelido.ToUpper().StartsWith(nome) ||
								  e.Produto.NomeNF.ToUpper().StartsWith(nome);

                // A leading asterisk switches to fragment search: "*CAF*LEITE" gives the fragments
                // CAF and LEITE, and a product matches only if a single field contains both; an
                // empty fragment, as from "*" alone, is contained in every value.
                if (nome.StartsWith("*"))
                {
                    var filtros = nome.Substring(1).Split('*').ToList();
                    filtroNome = i => filtros.All(j => i.Produto.Nome.ToUpper().Contains(j)) || 
                                      filtros.All(j => i.Produto.Codigo.ToUpper().Contains(j)) ||
                                      filtros.All(j => i.Produto.Codigo_Fabricante1.ToUpper().Contains(j)) ||
                                      filtros.All(j => i.Produto.Codigo_Fabricante2.ToUpper().Contains(j)) ||
                                      filtros.All(j => i.Produto.MedPrincipioAtivo.ToUpper().Contains(j)) ||
                                      filtros.All(j => i.Produto.Codigo_EAN.ToUpper().Contains(j)) ||
                                      filtros.All(j => i.Produto.NomeApelido.ToUpper().Contains(j)) ||
                                      filtros.All(j => i.Produto.NomeNF.ToUpper().Contains(j));
                }

                where = where.And(filtroNome);
			}

			// With withJoins the predicate goes to listWithJoins along with the logged-in user's
			// Filial; without it, listOnlyProduto gets the predicate alone.
			return withJoins ? db.listWithJoins(where, Login.get.Filial) : db.listOnlyProduto(where);
		}
    }
}
