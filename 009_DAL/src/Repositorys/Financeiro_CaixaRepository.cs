using System;
using System.Data.Entity;
using System.Linq;
using Entity;
using DAL.Interfaces;
using Util;
using System.Linq.Expressions;
using System.Data;

namespace DAL.Repositorys
{
    public class Financeiro_CaixaRepository : Repository<Financeiro_Caixa>, IFinanceiro_Caixa
    {
        public Financeiro_Caixa getSaldoFinal(Expression<Func<Financeiro_Caixa, bool>> expression, UnitOfWork unitOfWork = null)
        {
            // Without a unit of work a fresh context is created, so this read is outside any
            // caller's pending changes.
            if (unitOfWork == null)
                Context = new dbEntities();
            else
                Context = unitOfWork.Context;

            // The filter runs in the database and the rows are then loaded into memory, so
            // grouping and summing happen on the client.
            var saldos = Context.Financeiro_Caixa.Select(m => m).Where(expression).ToList();

            var query = from m in saldos.AsEnumerable()
                               group m by new { m.Caixa__Codigo } into gp
                               let din = gp.Sum(i => (decimal?)i.Dinheiro) ?? 0
                               let chp = gp.Sum(i => (decimal?)i.Cheque) ?? 0
                               let cto = gp.Sum(i => (decimal?)i.Cartao) ?? 0
                               let ccto = gp.Sum(i => (decimal?)i.Cartao_Credito) ?? 0
                               let cdto = gp.Sum(i => (decimal?)i.Cartao_Debito) ?? 0
                               let bol = gp.Sum(i => (decimal?)i.Parcelamento_Boleto) ?? 0
                               let crn = gp.Sum(i => (decimal?)i.Parcelamento_Carne) ?? 0
                               let ctr = gp.Sum(i => (decimal?)i.Parcelamento_Carteira) ?? 0
                               let otr = gp.Sum(i => (decimal?)i.Outros) ?? 0
                               let trc = gp.Sum(i => (decimal?)i.Troco) ?? 0
                               select new Financeiro_Caixa
                               {
                                   Dinheiro = din,
                                   Cheque = chp,
                                   Cartao = cto,
                                   Cartao_Credito = ccto,
                                   Cartao_Debito = cdto,
                                   Parcelamento_Boleto = bol,
                                   Parcelamento_Carne = crn,
                                   Parcelamento_Carteira = ctr,
                                   Outros = otr,
                                   Troco = trc
                               };

            // The grouping yields one row per register code; only the first group is returned, so
            // a filter spanning several registers gives just one register's totals. No matching
            // rows gives an entity with default values rather than null.
            return query.FirstOrDefault() ?? new Financeiro_Caixa();
        }

        public int countMovimentos(Guid ide, string tipo)
        {
            Context = new dbEntities();

            return (from fc in Context.Financeiro_Caixa
                    join m in Context.Movimento on fc.Movimento__Ide equals m.Ide
                    where fc.Caixa_MovIde.Equals(ide) &&
                    m.Efetivado == true &&
                    m.Desefetivado == false &&
                    fc.Tipo_Movimentacao.Equals(tipo)
                    group fc by m into gp
                    select new MovimentoWrapper { Mov = gp.Key }).Count();
        }

        public decimal sumUltimoSaldoDinheiroCaixaUsuario(UnitOfWork unitOfWork)
        {
            Context = unitOfWork.Context;

            return (from fc in Context.Financeiro_Caixa
                    join fcm in Context.Financeiro_Caixa_Mov on fc.Caixa_MovIde equals fcm.Ide
                    where fcm.Abertura_Usuario__Ide.Equals(Login.get.User.Ide)
                            && fcm.Filial.Equals(Login.get.Filial.Codigo)
                            && fcm.Fechamento.Equals(new DateTime(1900, 1, 1))
                    group fcm by fc into gp
                    select new { gp.Key.Dinheiro }).Sum(i => (decimal?)i.Dinheiro) ?? 0;
        }
    }
}
