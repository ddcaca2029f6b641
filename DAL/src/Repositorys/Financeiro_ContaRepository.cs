/*
 * Updates chosen columns of Financeiro_Conta rows and queries accounts joined with customers or
 * card administrators. The three update methods share one pattern: take the caller's UnitOfWork
 * context, look the row up by Ide, copy fields onto the tracked entity if found or attach the
 * caller's object otherwise, flag those properties modified, and save. The read methods return
 * Financeiro_ContaWrapper queries filtered by a caller expression.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity.Validation;
using DAL.Interfaces;
using Entity;
using Util;
using System.Transactions;


namespace DAL.Repositorys
{
    public class Financeiro_ContaRepository : Repository<Financeiro_Conta>, IFinanceiro_Conta
    {
        /// <summary>
        /// Settles an account by writing payment type, situation, destination, register, settlement
        /// dates and amounts, status, settling branch and settling employee from selObj onto the
        /// stored row.
        /// </summary>
        public void upBaixarConta(Financeiro_Conta selObj, UnitOfWork unitOfWork)
        {
            // Sharing the unit of work's context means SaveChanges below also commits any other
            // pending changes tracked in it.
            Context = unitOfWork.Context;

            // Any runs one existence query and the same filter runs again to fetch the tracked
            // entity, so an existing row costs two round trips.
            if (Context.Financeiro_Conta.Where(i => i.Ide.Equals(selObj.Ide)).Any())
            {
                Financeiro_Conta fc = Context.Financeiro_Conta.Where(i => i.Ide.Equals(selObj.Ide)).FirstOrDefault();

                fc.Tipo_Recebimento = selObj.Tipo_Recebimento;
                fc.Situacao = selObj.Situacao;
                fc.Tela_Destino = selObj.Tela_Destino;
                fc.Ide_Destino = selObj.Ide_Destino;
                fc.Caixa__Codigo = selObj.Caixa__Codigo;
                fc.Quitacao = selObj.Quitacao;
                fc.Quitacao_Original = selObj.Quitacao_Original;
                fc.Valor_Quitado = selObj.Valor_Quitado;
                fc.Desconto = selObj.Desconto;
                fc.Multa = selObj.Multa;
                fc.Juros = selObj.Juros;
                fc.Valor_Final = selObj.Valor_Final;
                fc.Data_Alteracao = selObj.Data_Alteracao;
                fc.Status = selObj.Status;
                fc.Quitacao_Filial__Codigo = selObj.Quitacao_Filial__Codigo;
                fc.FuncionarioQuitacao__Ide = selObj.FuncionarioQuitacao__Ide;

                // Flagging each property forces it into the UPDATE even when the copied value
                // equals the loaded one, which change detection alone would leave out.
                Context.Entry(fc).Property(i => i.Tipo_Recebimento).IsModified = true;
                Context.Entry(fc).Property(i => i.Situacao).IsModified = true;
                Context.Entry(fc).Property(i => i.Tela_Destino).IsModified = true;
                Context.Entry(fc).Property(i => i.Ide_Destino).IsModified = true;
                Context.Entry(fc).Property(i => i.Caixa__Codigo).IsModified = true;
                Context.Entry(fc).Property(i => i.Quitacao).IsModified = true;
                Context.Entry(fc).Property(i => i.Quitacao_Original).IsModified = true;
                Context.Entry(fc).Property(i => i.Valor_Quitado).IsModified = true;
                Context.Entry(fc).Property(i => i.Desconto).IsModified = true;
                Context.Entry(fc).Property(i => i.Multa).IsModified = true;
                Context.Entry(fc).Property(i => i.Juros).IsModified = true;
                Context.Entry(fc).Property(i => i.Valor_Final).IsModified = true;
                Context.Entry(fc).Property(i => i.Data_Alteracao).IsModified = true;
                Context.Entry(fc).Property(i => i.Status).IsModified = true;
                Context.Entry(fc).Property(i => i.Quitacao_Filial__Codigo).IsModified = true;
                Context.Entry(fc).Property(i => i.FuncionarioQuitacao__Ide).IsModified = true;

            }
            else
            {
                // Attach marks selObj unchanged with its key as given; only the properties flagged
                // after it go into the UPDATE, so other values on selObj are not written.
                Context.Financeiro_Conta.Attach(selObj);
                Context.Entry(selObj).Property(i => i.Tipo_Recebimento).IsModified = true;
                Context.Entry(selObj).Property(i => i.Situacao).IsModified = true;
                Context.Entry(selObj).Property(i => i.Tela_Destino).IsModified = true;
                Context.Entry(selObj).Property(i => i.Ide_Destino).IsModified = true;
                Context.Entry(selObj).Property(i => i.Caixa__Codigo).IsModified = true;
                Context.Entry(selObj).Property(i => i.Quitacao).IsModified = true;
                Context.Entry(selObj).Property(i => i.Quitacao_Original).IsModified = true;
                Context.Entry(selObj).Property(i => i.Valor_Quitado).IsModified = true;
                Context.Entry(selObj).Property(i => i.Desconto).IsModified = true;
                Context.Entry(selObj).Property(i => i.Multa).IsModified = true;
                Context.Entry(selObj).Property(i => i.Juros).IsModified = true;
                Context.Entry(selObj).Property(i => i.Valor_Final).IsModified = true;
                Context.Entry(selObj).Property(i => i.Data_Alteracao).IsModified = true;
                Context.Entry(selObj).Property(i => i.Status).IsModified = true;
                // This list has no FuncionarioQuitacao__Ide, so in this branch that column keeps
                // its stored value.
                Context.Entry(selObj).Property(i => i.Quitacao_Filial__Codigo).IsModified = true;

            }

            Context.SaveChanges();

        }

        /// <summary>
        /// Moves an account to another branch and register, writing only Filial__Codigo and
        /// Caixa__Codigo through the same lookup-or-attach steps as upBaixarConta.
        /// </summary>
        public void upFilialCaixa(Financeiro_Conta selObj, UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;

            if (Context.Financeiro_Conta.Where(i => i.Ide.Equals(selObj.Ide)).Any())
            {
                Financeiro_Conta fc = Context.Financeiro_Conta.Where(i => i.Ide.Equals(selObj.Ide)).FirstOrDefault();

                fc.Filial__Codigo = selObj.Filial__Codigo;
                fc.Caixa__Codigo = selObj.Caixa__Codigo;
                
                Context.Entry(fc).Property(i => i.Filial__Codigo).IsModified = true;
                Context.Entry(fc).Property(i => i.Caixa__Codigo).IsModified = true;

            }
            else
            {
                Context.Financeiro_Conta.Attach(selObj);
                Context.Entry(selObj).Property(i => i.Filial__Codigo).IsModified = true;
                Context.Entry(selObj).Property(i => i.Caixa__Codigo).IsModified = true;
            }

            Context.SaveChanges();

        }

        /// <summary>
        /// Stores the account's Nosso_Numero and nothing else, using the caller's unit-of-work
        /// context.
        /// </summary>
        public void upLastNossoNumero(Financeiro_Conta obj, UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;

            if (Context.Financeiro_Conta.Where(i => i.Ide.Equals(obj.Ide)).Any())
            {
                Financeiro_Conta fc = Context.Financeiro_Conta.Where(i => i.Ide.Equals(obj.Ide)).FirstOrDefault();

                fc.Nosso_Numero = obj.Nosso_Numero;
                Context.Entry(fc).Property(i => i.Nosso_Numero).IsModified = true;

            }
            else
            {
                Context.Financeiro_Conta.Attach(obj);
                Context.Entry(obj).Property(i => i.Nosso_Numero).IsModified = true;
            }

            Context.SaveChanges();
        }

        /// <summary>
        /// Uses whatever Context was last assigned to the repository instead of creating or taking
        /// one. The inner join drops accounts whose Cli_For__Ide has no matching customer.
        /// </summary>
        public IQueryable<Financeiro_ContaWrapper> list(Expression<Func<Financeiro_ContaWrapper, bool>> expression)
        {
            var lst = Context.Financeiro_Conta.Join(Context.Cli_For,
                                    f => f.Cli_For__Ide, c => c.Ide,
                                    (f, c) => new Financeiro_ContaWrapper { Ide = f.Ide, FC = f, Cliente = c })
                                .Where(expression);
            return lst;
        }

        /// <summary>
        /// Totals Valor of the accounts matched by the expression, on a fresh context.
        /// </summary>
        public decimal calcValorRecebiveisCartao(Expression<Func<Financeiro_ContaWrapper, bool>> expression)
        {
            Context = new dbEntities();
            // GroupJoin then SelectMany over DefaultIfEmpty forms a left outer join: accounts with
            // no matching AdministradoraCartao still appear with AdminCartao null, so the
            // expression must allow for that.
            var query = Context.Financeiro_Conta.GroupJoin(
                            Context.AdministradoraCartao,
                            fc => fc.AdministradoraCartao__Codigo,
                            ac => ac.Codigo,
                            (fc, afc) => new { FC = fc, AFC = afc })
                           .SelectMany(x => x.AFC.DefaultIfEmpty(), (x, fca) =>
                                   new Financeiro_ContaWrapper { Ide = x.FC.Ide, FC = x.FC, AdminCartao = fca }).Where(expression);

           
           // Casting to decimal? lets a SUM over no rows come back null instead of throwing;
           // GetValueOrDefault turns that into 0, while accounts of 100 and 50 give 150.
           return query.Sum(x=> (decimal?)x.FC.Valor).GetValueOrDefault();
        }
    }

}
