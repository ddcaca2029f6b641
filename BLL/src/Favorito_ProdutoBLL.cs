/*
 * Manages links between sectors and favourite products through one static repository. Validation
 * lets a product sit either in the sector returned by SetorBLL.getSemProduto(0) or in other
 * sectors, never both. save validates, reuses the Ide of an existing sector/product pair or
 * creates a new Guid, logs, then commits. Deletes commit at once. updateProdutoIde uses a separate
 * DAL object to rewrite Produto__Ide values with a parameterized update.
 */
using DAL;
using DAL.Repositorys;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util.Exceptions;

namespace BLL
{
    public class Favorito_ProdutoBLL
    {
        /// <summary>
        /// Single static instance shared by every method of the class except updateProdutoIde.
        /// </summary>
        static Favorito_ProdutoRepository db = new Favorito_ProdutoRepository();


        /// <summary>
        /// Never returns false; a failed rule throws ExceptionFP. Only an empty code is rejected by
        /// the first check, so a null code passes it.
        /// </summary>
        public static bool isValid(Favorito_Produto obj)
        {
            if (obj.Produto__Codigo == string.Empty) throw new ExceptionFP("Informe um produto");

            if (produtoVinculadoSetor_Geral(obj)) throw new ExceptionFP("Este produto está no setor geral. Caso queira adicioná-lo neste setor, deve excluir o produto do setor geral.");

            if (produtoVinculadoGeral_Setor(obj)) throw new ExceptionFP("Este produto está em outro setor.");

            return true;
        }

        /// <summary>
        /// True when the target is another sector but the product is already linked to the
        /// getSemProduto(0) sector. If that sector is null, both checks return false.
        /// </summary>
        private static bool produtoVinculadoSetor_Geral(Favorito_Produto obj)
        {
            Setor setorGeral = SetorBLL.getSemProduto(0);
            if(setorGeral != null && obj.Setor__Ide != setorGeral.Ide)
                return db.GetAll().Any(i => i.Produto__Codigo == obj.Produto__Codigo && i.Setor__Ide == setorGeral.Ide);
            return false;
        }
        /// <summary>
        /// Mirror case: the target is the getSemProduto(0) sector and the product is already linked
        /// to any other sector.
        /// </summary>
        private static bool produtoVinculadoGeral_Setor(Favorito_Produto obj)
        {
            Setor setorGeral = SetorBLL.getSemProduto(0);
            if (setorGeral != null && obj.Setor__Ide == setorGeral.Ide)
                return db.GetAll().Any(i => i.Produto__Codigo == obj.Produto__Codigo && i.Setor__Ide != setorGeral.Ide);
            return false;
        }

        public static void save(ref Favorito_Produto obj)
        {
            isValid(obj);

            // Reusing the pair's Ide makes a second save of the same sector and product an Update
            // rather than a duplicate. Otherwise Guid.Empty leads to Add with a fresh Guid.
            obj.Ide = get(obj.Setor__Ide, obj.Produto__Codigo) != null ? get(obj.Setor__Ide, obj.Produto__Codigo).Ide : Guid.Empty;

            if (db.Find(obj.Ide) == null)
            {
                obj.Ide = Guid.NewGuid();
                db.Add(obj);
            }
            else
            {
                db.Update(obj);
            }

            // The log entry is written before Commit.
            LogBLL.save(Tipo.Gravar, Tela.Favorito.logGravou(
                  "Ide: " + obj.Ide.ToString()
                + ", Setor__Ide: " + obj.Setor__Ide.ToString()
                + ", Ordem: " + obj.Ordem.ToString()
                + ", Produto__Codigo: " + obj.Produto__Codigo
            ), Tela.Favorito);

            db.Commit();
        }

        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            var db = new DAL.Favorito_ProdutoDAL();

            // The field gets the new value from ideNovo. The where clause matches the "old"
            // parameter bound to ideAntigo.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, null) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, null, null), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, "old", null), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        public static void del(Favorito_Produto obj)
        {
            db.Delete(i => i.Ide.Equals(obj.Ide));
            db.Commit();
        }
        /// <summary>
        /// Removes every link belonging to the sector.
        /// </summary>
        public static void del(Guid setorIde)
        {
            db.Delete(i => i.Setor__Ide.Equals(setorIde));
            db.Commit();
        }

        public static System.Collections.Generic.List<Favorito_Produto> listProduto_Favorito(Guid ide)
        {
            var list = db.Get(i => i.Setor__Ide == ide).ToList();

            // Fills each item's Produto with its own lookup, one call per link.
            list.ForEach(i => { i.Produto = ProdutoBLL.getLightToGourmet(i.Produto__Codigo); });

            return list;
        }

        public static Favorito_Produto get(Guid setor__ide, string codProduto)
        {
            // save compares this result to null to detect a missing pair.
            return db.First(i => i.Setor__Ide == setor__ide && i.Produto__Codigo == codProduto);
        }

        public static bool existeJuncao_Produto(string codigoProduto)
        {
            return db.GetAll().Any(i => i.Produto__Codigo == codigoProduto);
        }
        public static bool existeJuncaoSetor(Guid ide)
        {
            return db.GetAll().Any(i => i.Setor__Ide == ide);
        }

    }

}
