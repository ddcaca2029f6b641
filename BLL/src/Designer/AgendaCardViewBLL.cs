/*
 * Builds the cards that summarise the previous calendar day for the Filial of Login.get. Each card
 * is an AgendaCardView holding a TIPO_CARD number and a preformatted Total string. listDiaDeOntem
 * first resets the shared static dateRange to yesterday. It then gathers cash totals from register
 * sessions and continuous registers, and pulls sales, profit, settled payables and bank movement
 * from report BLLs. Most card values come from one ticket-medio query split by TipoRecebimento,
 * and every call runs all the queries again.
 */
using System;
using System.Collections.Generic;
using Entity;
using System.Linq;
using Entity.Designer;
using Entity.Parameters.Reports.Comercial;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using Util;
using Util.Collections;
using Util.Extensions;

namespace BLL.Designer {
    public class AgendaCardViewBLL {
        /// <summary>
        /// Static field, set again to the previous calendar day each time the cards are listed.
        /// </summary>
        private static DateRange dateRange = new DateRange(DateTime.Now.Date.AddDays(-1), DateTime.Now.Date.AddDays(-1));

        /// <summary>
        /// Returns twelve cards in a fixed order, told apart by TipoCardView. It reads and writes
        /// the static dateRange, so calls running at the same time share one range.
        /// </summary>
        public static List<AgendaCardView> listDiaDeOntem() {
            var listAgendaCardView = new List<AgendaCardView>();
            // The field initializer runs once per process, so without this reset a process left
            // running past midnight would keep reporting the day the class was first used.
            dateRange = new DateRange(DateTime.Now.Date.AddDays(-1), DateTime.Now.Date.AddDays(-1));

            // Register sessions are fetched with default dates, zero and an empty Funcionario.
            // This list feeds the first loop, and its Caixa codes also decide which registers the
            // second loop visits.
            var listMovCaixa = Financeiro_Caixa_MovBLL.list(true, false, Tool.getDefaultDateTime(), Tool.getDefaultDateTime(), 0, new Funcionario()).ToList();
            var listCaixa = CaixaBLL.listAll();

            var valorVendasEmDinheiro = 0.00M;
            foreach (var mov in listMovCaixa) {
                // For each session, sums getTotalLinha over its cash entries but skips those whose
                // Tipo_Movimentacao is the Continuo description. Continuous balances are added by
                // the next loop.
                valorVendasEmDinheiro += Financeiro_CaixaBLL.getListWithFillByFin_Caixa_Mov(mov.Ide).Where(i => !(i.Tipo_Movimentacao.Equals(Financeiro_Caixa.TIPO_MOVIMENTACAO.Continuo.toStringDescription()))).ToList().Sum(i => i.getTotalLinha);
            }

            // A register whose Codigo matches no session's Caixa gets its last continuous final
            // balance added instead, taken at the latest continuous movement date up to now. A
            // missing balance counts as 0.00.
            foreach (var caixa in listCaixa.Where(i => !listMovCaixa.Select(j => j.Caixa).Contains(i.Codigo))) {
                var data = Financeiro_CaixaBLL.getLastDataMovimentoCaixaContinuo(Login.get.Filial.Codigo, caixa.Codigo, DateTime.Now);
                valorVendasEmDinheiro += Financeiro_CaixaBLL.getSaldoFinalCaixaContinuo(Login.get.Filial.Codigo, caixa.Codigo, data)?.getTotalLinha ?? 0.00m;
            }

            // One query over yesterday gives both the totals and the per-payment rows read below.
            // Rows are picked with FirstOrDefault, so only the first row of each TipoRecebimento
            // counts, and an absent one gives 0.00.
            var listTicketMedio = BLL.Reports.RelTicketMedioBLL.listTicketMedio(new RelVendasTicketMedioParameter(Login.get.Filial, dateRange));
            var listSaldoContaBancaria = BLL.Reports.RelMovContaBancariaBLL.list(new RelMovContaBancariaParameter(Login.get.Filial, dateRange) {
                MostrarSaldo = RelMovContaBancariaParameter.MOSTRAR_SALDO.Sim
            });

            var listContasPagar = BLL.Reports.RelContasPagarBLL.listContaRelatorio(new RelContaPagaQuitacaoParameter(Login.get.Filial, dateRange, new Cli_For(), new PlanoConta1(), new CentroCusto()) {
                Situacao = Financeiro_Conta.SITUACAO.Quitado.toStringDescription()
            });

            var listMovimentacao = Financeiro_CaixaBLL.listMovimentacao(Login.get.Filial, new Caixa(), dateRange.StartDate, dateRange.EndDate.endOfDay());

            var valorVendas =
                listTicketMedio.Sum(i => i.ValorFinal);

            var valorLucro =
                BLL.Reports.RelLucratividadeBLL.listLucratividadeAgrupada(new RelLucratividadeAgrupadaParameter(Login.get.Filial,
                    dateRange)).Sum(i => i.Lucro);

            var quantidadeVendas =
                listTicketMedio.Sum(i => i.QtdFinal);

            // Guards the division: with valorVendas 1500.00 and quantidadeVendas 12 the card shows
            // 125.00, while zero sales show 0.00 instead of throwing.
            var ticketMedioEntrega =
                quantidadeVendas.isZero() ? 0.00M : valorVendas / quantidadeVendas;

            var valorEmDinheiro =
                listTicketMedio.FirstOrDefault(i => i.TipoRecebimento.Equals(RelTicketMedio.TIPO_RECEBIMENTO.Dinheiro))?.ValorFinal ?? 0.00m;

            var valorEmPixManual =
                listTicketMedio.FirstOrDefault(i => i.TipoRecebimento.Equals(RelTicketMedio.TIPO_RECEBIMENTO.PIX_Manual))?.ValorFinal ?? 0.00m;

            var valorEmPixAutomatico =
                listTicketMedio.FirstOrDefault(i => i.TipoRecebimento.Equals(RelTicketMedio.TIPO_RECEBIMENTO.PIX_Automatico))?.ValorFinal ?? 0.00m;

            var valorEmCreditoCliente =
                listTicketMedio.FirstOrDefault(i => i.TipoRecebimento.Equals(RelTicketMedio.TIPO_RECEBIMENTO.CreditoNaLoja))?.ValorFinal ?? 0.00m;

            // Only the CartaoDebito row feeds the ValorEmCartoesDiaAnterior card below.
            var valorEmContaBancaria =
                listTicketMedio.FirstOrDefault(i => i.TipoRecebimento.Equals(RelTicketMedio.TIPO_RECEBIMENTO.CartaoDebito))?.ValorFinal ?? 0.00m;

            // The PeloVencimento row feeds the ValorEmVendasParceladasNoCarneDiaAnterior card.
            var valorEmEmConta =
                listTicketMedio.FirstOrDefault(i => i.TipoRecebimento.Equals(RelTicketMedio.TIPO_RECEBIMENTO.PeloVencimento))?.ValorFinal ?? 0.00m;

            // This range runs from one day after Tool.getDefaultDateTime() up to the current
            // moment, not over yesterday, so the balance card sums every movement up to now.
            var listSaldoContaBancariaAnterior = BLL.Reports.RelMovContaBancariaBLL.list(new RelMovContaBancariaParameter(Login.get.Filial, new DateRange(Tool.getDefaultDateTime().AddDays(1), DateTime.Now)) {
                MostrarSaldo = RelMovContaBancariaParameter.MOSTRAR_SALDO.Sim
            });

            var saldoContaBancaria =
                listSaldoContaBancariaAnterior.Sum(i => i.ContaBancariaMov.Valor);

            // Money totals use the "n2" format of the current culture: two decimals with group
            // separators, so 1234.5 shows as 1,234.50 under en-US.
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.VendasDiaAnterior.toInt(),
                Total = valorVendas.ToString("n2")
            });
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.LucroDiaAnterior.toInt(),
                Total = valorLucro.ToString("n2")
            });
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.QuantidadeDeVendasDiaAnterior.toInt(),
                Total = quantidadeVendas.ToString()
            });
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.TicketMedioVendaDiaAnterior.toInt(),
                Total = ticketMedioEntrega.ToString("n2")
            });
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.ValorEmDinheiroDiaAnterior.toInt(),
                Total = valorEmDinheiro.ToString("n2")
            });
            // The manual and automatic PIX rows are added into one card, so 200.00 plus 350.50
            // shows 550.50.
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.ValorEmPixMaquinaDiaAnterior.toInt(),
                Total = (valorEmPixManual + valorEmPixAutomatico).ToString("n2")
            });
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.ValorEmCartoesDiaAnterior.toInt(),
                Total = valorEmContaBancaria.ToString("n2")
            });
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.ValorEmCreditoNaLojaDiaAnterior.toInt(),
                Total = valorEmCreditoCliente.ToString("n2")
            });
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.ValorEmVendasParceladasNoCarneDiaAnterior.toInt(),
                Total = valorEmEmConta.ToString("n2")
            });
            // Sums Valor_Quitado over the accounts that the payables report returns for yesterday,
            // with Situacao set to the Quitado description and new, empty Cli_For, PlanoConta1 and
            // CentroCusto objects.
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.ValorEmContasPagarNaLojaNoDiaAnterior.toInt(),
                Total = listContasPagar.Sum(i => i.Valor_Quitado).ToString("n2")
            });
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.SaldoEmContasBancariasDiaAnterior.toInt(),
                Total = saldoContaBancaria.ToString("n2")
            });
            // This card shows the register total built by the two loops above, not the Dinheiro
            // row of the ticket-medio list.
            listAgendaCardView.Add(new AgendaCardView {
                TipoCardView = Entity.Designer.AgendaCardView.TIPO_CARD.ValorEmCaixasFechadosNoDiaAnterior.toInt(),
                Total = valorVendasEmDinheiro.ToString("n2")
            });
            return listAgendaCardView;
        }
    }
}
