/*
 * Loads compositions together with their product prices from a join whose rows carry both
 * composition and price columns. Consecutive rows with the same composition Ide are folded into
 * one ProdutoComposicao, whose Produto.Precos collects the distinct prices. A second method reads
 * a single composition with its unit data via TOP(1). Both methods need the inherited select,
 * join, where and param members set beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using Util.Extensions;

namespace DAL
{
    public class ProdutoComposicaoDAL : DbRepository<ProdutoComposicao, ProdutoComposicaoDR>
    {
        public List<ProdutoComposicao> listJoinPrecos()
        {
            var lista = new List<ProdutoComposicao>();
            String strSql = "";
            // Starts as Guid.Empty and holds the Ide of the composition being filled, so a change
            // of Ide marks the start of a new group.
            Guid ideAux = new Guid();
            ProdutoComposicao produtoComposicao = new ProdutoComposicao();

            try
            {
                //monta o sql com join
                strSql = @"SELECT " + select + @" 
                                FROM " + join + @"
                                WHERE " + where;

                using (SqlDataReader dr = DataWorker.db.executeQuery(strSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinPrecos(dr);
                        // HasRows guarantees a first row, so it is read here and the do-while
                        // handles it before asking for the next one.
                        dr.Read();

                        do
                        {
                            if (( dr[tbl.Ide] != DBNull.Value ) == true)
                            {
                                // Example: rows A+p1, A+p2, B+p3 give A with p1 and p2, then B
                                // with p3. A later A row after B opens a second A entry, because
                                // only the previous Ide is compared.
                                if (dr.toGuid(tbl.Ide).Equals(ideAux) != true)
                                {
                                    // The starting placeholder has Guid.Empty as its Ide, so it is
                                    // never added; a group is pushed only when the next group
                                    // begins.
                                    if (!produtoComposicao.Ide.Equals(Guid.Empty))
                                        lista.Add(produtoComposicao);

                                    produtoComposicao = new ProdutoComposicao();
                                    produtoComposicao = tbl.fillJoin(dr);
                                    ideAux = produtoComposicao.Ide;
                                }
                            }

                            if (dr[tbl.ProdutoPrecoDR.Ide] != DBNull.Value)
                            {
                                // A price whose Ide is already on the product is skipped, so
                                // repeated join rows add each price only once.
                                if (produtoComposicao.Produto.Precos.Any(i => i.Ide.Equals(dr.toGuid(tbl.ProdutoPrecoDR.Ide))) != true)
                                    produtoComposicao.Produto.Precos.Add(tbl.ProdutoPrecoDR.fillJoin(dr));
                            }
                        } while (dr.Read());

                        // The loop never pushes the last group, so it is added here after the
                        // reader runs out.
                        lista.Add(produtoComposicao);
                    }

                }
                return lista;
            }
            catch
            {
                throw;
            }
        }

        public ProdutoComposicao getJoinUnidade()
        {
            var entity = new ProdutoComposicao();
            try
            {
                //monta o sql com join
                var strSql = @"SELECT TOP(1) " + select + @"
                    FROM " + join + @"
                    WHERE " + where;

                using (var dr = DataWorker.db.executeQuery(strSql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        dr.Read();

                        // The reader is positioned on the single row before the index is built and
                        // the row filled. With no row, the new empty ProdutoComposicao is
                        // returned.
                        tbl.buildIndexJoinUnidade(dr);
                        entity = tbl.fillJoinUnidade(dr);
                    }
                }
                return entity;
            }
            catch
            {
                throw;
            }
        }
    }
}
