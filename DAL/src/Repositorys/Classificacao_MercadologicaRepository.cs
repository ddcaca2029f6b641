/*
 * Reads classification rows and product listings for display. Each method opens a fresh dbEntities
 * in the inherited Context field and loads whole tables into memory with AsEnumerable before
 * joining. listByJoin flattens each classification with its class, subclass, group and family
 * names. The two product methods build wrappers of product, price and favourite, then pass the
 * finished list to withFotos, which queries photos through that same Context and so must run after
 * the caller has assigned it.
 */
using DAL.Interfaces;
using Entity;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Util.Enumerators;
using Util.Extensions;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface IClassificacao_Mercadologica
    /// </summary>
    public class Classificacao_MercadologicaRepository : Repository<Entity.Classificacao_Mercadologica>, IClassificacao_Mercadologica
    {
        #region Listar
        public IQueryable<Entity.Classificacao_Mercadologica> listByJoin(Expression<System.Func<Entity.Classificacao_Mercadologica, bool>> expression)
        {

            // Each call replaces the field's context, and the joins below pull every row of all
            // four tables into memory.
            Context = new dbEntities();

            var status_apagado = Registro.Status.Deletado.toInt();

            // Classe is an inner join, so a row whose ClasseId matches no class is dropped.
            // Subclass, group and family are left joins: a missing match, or one with Codigo 0,
            // gives an empty Nome rather than a null object.
            var retorno = (from cm in Context.Classificacao_Mercadologica.AsEnumerable()
                           join c in Context.Classes.AsEnumerable() on cm.ClasseId equals c.Codigo
                           join sc in Context.Subclasses.AsEnumerable() on cm.SubclasseId equals sc.Codigo into r_sc
                           from sc in r_sc.DefaultIfEmpty()
                           join g in Context.Grupo.AsEnumerable() on cm.GrupoId equals g.Codigo into r_g
                           from g in r_g.DefaultIfEmpty()
                           join f in Context.Familias.AsEnumerable() on cm.FamiliaId equals f.Codigo into r_f
                           from f in r_f.DefaultIfEmpty()
                           where cm.Status != status_apagado
                           select new Entity.Classificacao_Mercadologica
                           {
                               // Only Ide, Classe.Codigo, Classe.Nome and the three names are
                               // filled, so an expression testing any other field sees its default
                               // value.
                               Ide = cm.Ide,
                               Classe = new Entity.Classe
                               {
                                    Codigo = c.Codigo,
                                    Nome = c.Nome
                               },
                               Subclasse = new Entity.Subclasse { Nome = (sc != null && !sc.Codigo.Equals(0)) ? sc.Nome : string.Empty},
                               Grupo = new Entity.Grupo { Nome = (g != null && !g.Codigo.Equals(0)) ?g.Nome : string.Empty },
                               Familia = new Entity.Familia { Nome = (f != null && !f.Codigo.Equals(0)) ?f.Nome : string.Empty }
                           });

            // The query is in memory, so the expression runs per object and is never translated to
            // SQL.
            return retorno.AsQueryable().Where(expression);
        }

        /// <summary>
        /// Products with their prices (one wrapper per price row, Tipo PRODUTO) and photos, filtered
        /// in memory by the expression and ordered by name.
        /// </summary>
        public IEnumerable<Classificacao_MercadologicaWrapper> listByProdutosJoinClassMercad(Expression<System.Func<Classificacao_MercadologicaWrapper, bool>> expression)
        {
            Context = new dbEntities();

            var retorno = (from p in Context.Produto.AsEnumerable()
                           join pp in Context.ProdutoPreco.AsEnumerable() on p.Ide equals pp.Produto__Ide
                           select new Classificacao_MercadologicaWrapper
                           {
                               // Only products with at least one price row appear, and the filter,
                               // ordering and ToList all run in memory.
                               Tipo = Classificacao_Mercadologica.TIPO.PRODUTO,
                               Produto = p,
                               Produto_Preco = pp
                           }).AsQueryable().Where(expression).OrderBy(i => i.Produto.Nome).ToList();

            return withFotos(retorno);
        }

        /// <summary>
        /// The favourite products (Tipo FAVORITO) with their prices and photos, filtered in memory by
        /// the expression and ordered as the sector's ordering says: "N" by name, "M" by the
        /// favourite's Ordem, "C" (the default) by code, numeric codes first in number order, then
        /// the others in text order.
        /// </summary>
        public IEnumerable<Classificacao_MercadologicaWrapper> listByProdutoFavorito(Expression<System.Func<Classificacao_MercadologicaWrapper, bool>> expression, string ordemPadrao)
        {
            Context = new dbEntities();

            var retorno = (from f in Context.Favorito_Produto.AsEnumerable()
                           join p in Context.Produto.AsEnumerable() on f.Produto__Ide equals p.Ide
                           join pp in Context.ProdutoPreco.AsEnumerable() on p.Ide equals pp.Produto__Ide
                           select new Classificacao_MercadologicaWrapper
                           {
                               // A favourite whose product has several prices appears once per
                               // price.
                               Tipo = Classificacao_Mercadologica.TIPO.FAVORITO,
                               Produto = p,
                               Favorito = f,
                               Produto_Preco = pp
                           }).AsQueryable().Where(expression);

            if ("N".Equals(ordemPadrao))
                retorno = retorno.OrderBy(i => i.Produto.Nome);
            else if ("M".Equals(ordemPadrao))
                retorno = retorno.OrderBy(i => i.Favorito.Ordem);
            else
                retorno = retorno.OrderBy(i => i.Produto.Codigo.toLong().isZero()).ThenBy(i => i.Produto.Codigo.toLong()).ThenBy(i => i.Produto.Codigo);

            return withFotos(retorno.ToList());
        }

        /// <summary>
        /// Fills each product wrapper's Fotos with the product's photos that are not deleted.
        /// </summary>
        private List<Classificacao_MercadologicaWrapper> withFotos(List<Classificacao_MercadologicaWrapper> lista)
        {
            // Distinct ids allow one photo query for the whole list, and Contains on the local
            // list becomes an IN filter in SQL.
            var ides = lista.Select(i => i.Produto.Ide).Distinct().ToList();
            var status_apagado = Registro.Status.Apagado.toInt();
            var fotos = Context.Foto.Where(i => ides.Contains(i.RelacionadoIde) && i.Status != status_apagado).ToList();
            // Matching is in memory. Wrappers for the same product each get their own list of the
            // same Foto objects, and a product without photos gets an empty list.
            lista.ForEach(i => i.Fotos = fotos.Where(f => f.RelacionadoIde.Equals(i.Produto.Ide)).ToList());
            return lista;
        }
        #endregion
    }
}
