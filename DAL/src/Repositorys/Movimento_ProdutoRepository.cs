/*
 * Writes chosen columns of Movimento_Produto rows and reads purchase history by joining them with
 * Movimento and Produto. Methods that take a UnitOfWork reuse its Context, so their changes and
 * SaveChanges calls share that unit's pending work. The other methods replace Context with a new
 * dbEntities before each call. The update methods never write whole rows. They either attach the
 * object and flag single properties as modified, or load the stored row, copy those fields into it
 * and flag them, so the UPDATE covers only the flagged columns.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using DAL.Interfaces;
using Entity;
using Util;

namespace DAL.Repositorys
{
    public class Movimento_ProdutoRepository : Repository<Movimento_Produto>, IMovimento_Produto
    {

        /// <summary>
        /// Records stock posting (efetivar true) or its reversal (false) for one line, writing only
        /// that group's seven columns and leaving the other group as stored.
        /// </summary>
        public void upEfetivarEstoque(Movimento_Produto o, bool efetivar, UnitOfWork unitOfWork)
        {
            // Taking the unit of work's context puts these changes among its other pending
            // changes, and SaveChanges below flushes all of them, not just this row.
            Context = unitOfWork.Context;

            // A line still pending insert in this context keeps its values and is written by that
            // insert.
            if (Context.Entry(o).State == EntityState.Added)
                return;

            // Any() is sent to the database, so a row that is tracked but not yet saved is
            // reported as absent here.
            if (!Context.Movimento_Produto.Where(i => i.Ide.Equals(o.Ide)).Any())
            {
                // Attach marks the entity Unchanged, so only the properties flagged below go into
                // the UPDATE; any other changed values on o are not written.
                Context.Movimento_Produto.Attach(o);
                if (efetivar)
                {
                    // Nothing is saved in this branch; the flagged columns are written by the next
                    // SaveChanges on the unit of work's context.
                    Context.Entry(o).Property(i => i.Efetivado_Estoque).IsModified = true;
                    Context.Entry(o).Property(i => i.Efetivado_Estoque_Data).IsModified = true;
                    Context.Entry(o).Property(i => i.Efetivado_Estoque_Por).IsModified = true;
                    Context.Entry(o).Property(i => i.Efetivado_Estoque_Machine_Mac).IsModified = true;
                    Context.Entry(o).Property(i => i.Efetivado_Estoque_Machine_Name).IsModified = true;
                    Context.Entry(o).Property(i => i.Efetivado_Estoque_Versao).IsModified = true;
                    Context.Entry(o).Property(i => i.Efetivado_Estoque_Bridge).IsModified = true;
                }
                else
                {
                    Context.Entry(o).Property(i => i.Desefetivado_Estoque).IsModified = true;
                    Context.Entry(o).Property(i => i.Desefetivado_Estoque_Data).IsModified = true;
                    Context.Entry(o).Property(i => i.Desefetivado_Estoque_Por).IsModified = true;
                    Context.Entry(o).Property(i => i.Desefetivado_Estoque_Machine_Mac).IsModified = true;
                    Context.Entry(o).Property(i => i.Desefetivado_Estoque_Machine_Name).IsModified = true;
                    Context.Entry(o).Property(i => i.Desefetivado_Estoque_Versao).IsModified = true;
                    Context.Entry(o).Property(i => i.Desefetivado_Estoque_Bridge).IsModified = true;
                }
            }
            else
            {
                // The row exists in the database, so the stored copy is loaded and only the chosen
                // fields are copied into it from o.
                var obj = Context.Movimento_Produto.FirstOrDefault(i => i.Ide.Equals(o.Ide));
                if (efetivar)
                {
                    obj.Efetivado_Estoque = o.Efetivado_Estoque;
                    obj.Efetivado_Estoque_Data = o.Efetivado_Estoque_Data;
                    obj.Efetivado_Estoque_Por = o.Efetivado_Estoque_Por;
                    obj.Efetivado_Estoque_Machine_Mac = o.Efetivado_Estoque_Machine_Mac;
                    obj.Efetivado_Estoque_Machine_Name = o.Efetivado_Estoque_Machine_Name;
                    obj.Efetivado_Estoque_Versao = o.Efetivado_Estoque_Versao;
                    obj.Efetivado_Estoque_Bridge = o.Efetivado_Estoque_Bridge;

                    // Flagging after copying keeps each column in the UPDATE even when the new
                    // value equals the stored one.
                    Context.Entry(obj).Property(i => i.Efetivado_Estoque).IsModified = true;
                    Context.Entry(obj).Property(i => i.Efetivado_Estoque_Data).IsModified = true;
                    Context.Entry(obj).Property(i => i.Efetivado_Estoque_Por).IsModified = true;
                    Context.Entry(obj).Property(i => i.Efetivado_Estoque_Machine_Mac).IsModified = true;
                    Context.Entry(obj).Property(i => i.Efetivado_Estoque_Machine_Name).IsModified = true;
                    Context.Entry(obj).Property(i => i.Efetivado_Estoque_Versao).IsModified = true;
                    Context.Entry(obj).Property(i => i.Efetivado_Estoque_Bridge).IsModified = true;
                }
                else
                {
                    obj.Desefetivado_Estoque = o.Desefetivado_Estoque;
                    obj.Desefetivado_Estoque_Data = o.Desefetivado_Estoque_Data;
                    obj.Desefetivado_Estoque_Por = o.Desefetivado_Estoque_Por;
                    obj.Desefetivado_Estoque_Machine_Mac = o.Desefetivado_Estoque_Machine_Mac;
                    obj.Desefetivado_Estoque_Machine_Name = o.Desefetivado_Estoque_Machine_Name;
                    obj.Desefetivado_Estoque_Versao = o.Desefetivado_Estoque_Versao;
                    obj.Desefetivado_Estoque_Bridge = o.Desefetivado_Estoque_Bridge;

                    Context.Entry(obj).Property(i => i.Desefetivado_Estoque).IsModified = true;
                    Context.Entry(obj).Property(i => i.Desefetivado_Estoque_Data).IsModified = true;
                    Context.Entry(obj).Property(i => i.Desefetivado_Estoque_Por).IsModified = true;
                    Context.Entry(obj).Property(i => i.Desefetivado_Estoque_Machine_Mac).IsModified = true;
                    Context.Entry(obj).Property(i => i.Desefetivado_Estoque_Machine_Name).IsModified = true;
                    Context.Entry(obj).Property(i => i.Desefetivado_Estoque_Versao).IsModified = true;
                    Context.Entry(obj).Property(i => i.Desefetivado_Estoque_Bridge).IsModified = true;
                }

                // Only the branch for an existing row saves here.
                Context.SaveChanges();
            }

        }

        /// <summary>
        /// Uses a new context of its own, so the save holds only the two bridge columns of selObj.
        /// The object's other fields are not written.
        /// </summary>
        public void upEfetivacaoBridge(Entity.Movimento_Produto selObj)
        {
            Context = new dbEntities();
            Context.Movimento_Produto.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Efetivado_Estoque_Bridge).IsModified = true;
            Context.Entry(selObj).Property(i => i.Desefetivado_Estoque_Bridge).IsModified = true;
            Context.SaveChanges();
        }

        /// <summary>
        /// Returns the unit price of the latest posted, not reversed purchase ("COM") of the
        /// product at this branch, leaving out the movement being edited. Lines are ordered by
        /// movement date and then by line number, both newest first. Example: Valor_Final 50 and
        /// Qtde 4 give 12.5.
        /// </summary>
        public decimal getUltimaCompra(Entity.Filial filial, Guid ideMovimento, Entity.Produto produto)
        {
            Context = new dbEntities(); //pesquisa em todos os movimentos efetivados
            // The Qtde > 0 test avoids dividing by zero and yields 0 for such a line; the nullable
            // cast lets an empty result come back as null.
            var retorno = from mp in Context.Movimento_Produto
                          join m in Context.Movimento on mp.Movimento__Ide equals m.Ide
                          where mp.Filial__Codigo == filial.Codigo && mp.Produto__Codigo.Equals(produto.Codigo) && !m.Ide.Equals(ideMovimento)
                          && m.Tipo_Operacao.Equals("COM") && m.Efetivado && !m.Desefetivado
                          orderby m.Data descending, mp.Linha descending
                          select mp.Qtde > 0 ? (decimal?)(mp.Valor_Final / mp.Qtde) : 0;
            // With no matching purchase the null becomes 0, so callers cannot tell "no purchase"
            // from a zero price.
            return retorno.Take(1).FirstOrDefault() ?? 0;
        }

        /// <summary>
        /// Finds the latest posted, not reversed purchase line for the product code in any branch,
        /// ordered by posting date and then by movement sequence.
        /// </summary>
        public Movimento_Produto getLastCompra(string codigo)
        {
            Context = new dbEntities(); //pesquisa em todos os movimentos efetivados
            var retorno = from mp in Context.Movimento_Produto
                          join m in Context.Movimento on mp.Movimento__Ide equals m.Ide
                          where mp.Produto__Codigo.Equals(codigo) && m.Tipo_Operacao.Equals("COM") && m.Efetivado && !m.Desefetivado
                          orderby m.Efetivado_Data descending, m.Sequencia descending
                          select mp;
            // ToArray runs the query. When nothing matches, a new empty Movimento_Produto is
            // returned instead of null, so callers get default values and must check them.
            return retorno.Take(1).ToArray().FirstOrDefault() ?? new Movimento_Produto();
        }

        /// <summary>
        /// Uses the same filter and order as getLastCompra, so both point at the same purchase.
        /// </summary>
        public int getSequenciaUltimaCompra(string codigo)
        {
            Context = new dbEntities(); //pesquisa em todos os movimentos efetivados
            var retorno = from mp in Context.Movimento_Produto
                          join m in Context.Movimento on mp.Movimento__Ide equals m.Ide
                          where mp.Produto__Codigo.Equals(codigo) && m.Tipo_Operacao.Equals("COM") && m.Efetivado && !m.Desefetivado
                          orderby m.Efetivado_Data descending, m.Sequencia descending
                          select m.Sequencia;
            // When no purchase matches, FirstOrDefault on an int result returns 0.
            return retorno.Take(1).FirstOrDefault();
        }


        /// <summary>
        /// The inner joins drop lines whose movement or product is missing. The filter runs on the
        /// wrapper before ordering, so it can test Movimento and Produto fields, but it must be
        /// translatable by LINQ to Entities.
        /// </summary>
        public IQueryable<Movimento_ProdutoWrapper> listByJoinProduto_Movimento(Expression<System.Func<Movimento_ProdutoWrapper, bool>> expression)
        {
            Context = new dbEntities();

            // The query is returned without running, so it executes only when the caller
            // enumerates it, using the context created here.
            return (from mp in Context.Movimento_Produto
                    join m in Context.Movimento on mp.Movimento__Ide equals m.Ide
                    join p in Context.Produto on mp.Produto__Codigo equals p.Codigo
                    select new Movimento_ProdutoWrapper
                    {
                        // Ide is copied from the line so callers can filter or key on it without
                        // going through Movimento_Produto.
                        Ide = mp.Ide,
                        Movimento_Produto = mp,
                        Movimento = m,
                        Produto = p
                    })
                   .Where(expression)
                   .OrderByDescending(i => i.Movimento.Data)
                   .ThenByDescending(i => i.Movimento.Sequencia);
        }


        /// <summary>
        /// Writes only the Linha column of one line through the unit of work's context.
        /// </summary>
        public void atualizaLinhaDB(Movimento_Produto obj, UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;

            if (!Context.Movimento_Produto.Where(i => i.Ide.Equals(obj.Ide)).Any())
            {
                // An entity already pending insert is left alone; attaching it would change its
                // state, and SaveChanges below writes it with its current Linha anyway.
                if (Context.Entry(obj).State != EntityState.Added)
                {
                    Context.Movimento_Produto.Attach(obj);
                    Context.Entry(obj).Property(i => i.Linha).IsModified = true;
                }
            }
            else
            {
                // Copies the new Linha into the stored row, so no second tracked instance with the
                // same key is added.
                var objAlterar = Context.Movimento_Produto.FirstOrDefault(i => i.Ide.Equals(obj.Ide));
                objAlterar.Linha = obj.Linha;
                Context.Entry(objAlterar).Property(i => i.Linha).IsModified = true;
            }

            // Saves every pending change of the unit of work's context, including this one.
            Context.SaveChanges();
        }


        /// <summary>
        /// Writes only Liberar_Movimento. There is no existence check, and Attach fails if the
        /// context already tracks another instance with the same key.
        /// </summary>
        public void upLiberarMovimento(Entity.Movimento_Produto selObj, UnitOfWork unitOfWork)
        {

            Context = unitOfWork.Context;
            Context.Movimento_Produto.Attach(selObj);
            Context.Entry(selObj).Property(i => i.Liberar_Movimento).IsModified = true;
            Context.SaveChanges();

        }


    }
}
