/*
 * Models the accounts payable and receivable calendar. ContaPagarReceberCalendario is one calendar
 * entry with a date, amount, kind and situation. ContaPagarReceberCalendarioDetalhe carries one
 * account's details. ContaPagarReceberCalendarioItemCache keeps a list of entries and offers their
 * date span next to the span shown on screen. The Tipo, Situacao and PagarReceber setters
 * normalize incoming description text: they turn payable and receivable descriptions into calendar
 * item kinds and send unknown text to a fallback. The formatting and is* members compare against
 * those normalized strings, so values reach them only through the setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using Entity.Enumerators;
using Util;
using Util.Collections;
using Util.Extensions;
using FinanceiroContaEnumerators = Entity.Enumerators.FinanceiroContaEnumerators;

namespace Entity.Calendario {

    public class ContaPagarReceberCalendario {

        public DateTime Data { get; set; }
        public bool IsVisible { get; set; }
        public decimal Valor { get; set; }

        /// <summary>
        /// Picks the format from the normalized Tipo. Quantidade prints a whole number, so 7 prints
        /// as "7". Pagar negates the amount, so 150.5 prints as "-150.50". Every other kind prints
        /// two decimals. Separators follow the current culture.
        /// </summary>
        public string getValorFormatado {
            get
            {
                if (Tipo.Equals(FinanceiroContaEnumerators.TipoItemCalendario.Quantidade.toStringDescription()))
                    return Valor.ToString("n0");

                if (Tipo.Equals(FinanceiroContaEnumerators.TipoItemCalendario.Pagar.toStringDescription()))
                    return (Valor * decimal.MinusOne).ToString("n2");

                return Valor.ToString("n2");
            }
        }

        private string _Tipo;
        public string Tipo
        {
            get { return _Tipo; }
            // The value must not be null, since Equals is called on it. Payable and receivable
            // descriptions from Financeiro_Conta are stored as the matching TipoItemCalendario
            // description, so the getter can return different text than was set. TicketMedio,
            // Lucro and Quantidade are kept as given, and anything else becomes None.
            set
            {
                if (value.Equals(Financeiro_Conta.PAGAR_RECEBER.PAGAR.toStringDescription()))
                    _Tipo = FinanceiroContaEnumerators.TipoItemCalendario.Pagar.toStringDescription();

                else if (value.Equals(Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription()))
                    _Tipo = FinanceiroContaEnumerators.TipoItemCalendario.Receber.toStringDescription();

                else if (value.Equals(FinanceiroContaEnumerators.TipoItemCalendario.TicketMedio.toStringDescription()))
                    _Tipo = FinanceiroContaEnumerators.TipoItemCalendario.TicketMedio.toStringDescription();

                else if (value.Equals(FinanceiroContaEnumerators.TipoItemCalendario.Lucro.toStringDescription()))
                    _Tipo = FinanceiroContaEnumerators.TipoItemCalendario.Lucro.toStringDescription();

                else if (value.Equals(FinanceiroContaEnumerators.TipoItemCalendario.Quantidade.toStringDescription()))
                    _Tipo = FinanceiroContaEnumerators.TipoItemCalendario.Quantidade.toStringDescription();

                else
                    _Tipo = FinanceiroContaEnumerators.TipoItemCalendario.None.toStringDescription();
            }
        }

        private string _Situacao;
        public string Situacao
        {
            get { return _Situacao; }
            set
            {
                if (value.Equals(Financeiro_Conta.SITUACAO.ABERTA.toStringDescription()))
                    _Situacao = Financeiro_Conta.SITUACAO.ABERTA.toStringDescription();

                else if (value.Equals(Financeiro_Conta.SITUACAO.QUITADA.toStringDescription()))
                    _Situacao = Financeiro_Conta.SITUACAO.QUITADA.toStringDescription();

                else
                    _Situacao = Financeiro_Conta.SITUACAO.TODOS.toStringDescription();
            }
        }

        /// <summary>
        /// Tipo and Situacao go through their setters, so the backing fields start with normalized
        /// text, which getValorFormatado, isAberto and isTicketMedio call Equals on.
        /// </summary>
        public ContaPagarReceberCalendario() {

            Data = Tool.getDefaultDateTime();
            Tipo = FinanceiroContaEnumerators.TipoItemCalendario.None.toStringDescription();
            Situacao = Financeiro_Conta.SITUACAO.TODOS.toStringDescription();
            IsVisible = false;
            Valor = decimal.Zero;
        }


        #region auxiliar

        public bool isAberto => Situacao.Equals(Financeiro_Conta.SITUACAO.ABERTA.toStringDescription());
        /// <summary>
        /// True for three kinds (Quantidade, Lucro and TicketMedio), not only for TicketMedio.
        /// </summary>
        public bool isTicketMedio=> Tipo.Equals(FinanceiroContaEnumerators.TipoItemCalendario.Quantidade.toStringDescription()) ||
                                       Tipo.Equals(FinanceiroContaEnumerators.TipoItemCalendario.Lucro.toStringDescription()) ||
                                       Tipo.Equals(FinanceiroContaEnumerators.TipoItemCalendario.TicketMedio.toStringDescription());

        #endregion

    }


    public class ContaPagarReceberCalendarioDetalhe {

        public Guid FinanceiroConta__Ide { get; set; }
        public string NomeCliente { get; set; }
        public decimal Valor { get; set; }
        public int Sequencia { get; set; }
        public string Descricao { get; set; }
        public int NotaEntrada { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataCompetencia { get; set; }
        public decimal Desconto { get; set; }
        public decimal Juros { get; set; }
        public decimal Multa { get; set; }

        private string _PagarReceber;
        public string PagarReceber
        {
            get { return _PagarReceber; }
            // Accepts only payable or receivable descriptions from Financeiro_Conta and stores the
            // matching TipoItemCalendario text. Anything else becomes None, including the None
            // description the constructor passes.
            set
            {
                if (value.Equals(Financeiro_Conta.PAGAR_RECEBER.PAGAR.toStringDescription()))
                    _PagarReceber = FinanceiroContaEnumerators.TipoItemCalendario.Pagar.toStringDescription();

                else if (value.Equals(Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription()))
                    _PagarReceber = FinanceiroContaEnumerators.TipoItemCalendario.Receber.toStringDescription();

                else
                    _PagarReceber = FinanceiroContaEnumerators.TipoItemCalendario.None.toStringDescription();
            }
        }

        public ContaPagarReceberCalendarioDetalhe() {

            this.FinanceiroConta__Ide = Guid.Empty;
            this.Valor = decimal.Zero;
            this.Juros = decimal.Zero;
            this.Multa = decimal.Zero;
            this.Desconto = decimal.Zero;
            this.Sequencia = 0;
            this.NotaEntrada = 0;
            this.Descricao = string.Empty;
            this.NomeCliente = string.Empty;
            this.DataEmissao = Tool.getDefaultDateTime();
            this.DataCompetencia = Tool.getDefaultDateTime();
            
            this.PagarReceber = FinanceiroContaEnumerators.TipoItemCalendario.None.toStringDescription();
        }
        
        #region auxiliar

        public string getCompetencia => DataCompetencia.toStringDateOrEmpty();
        #endregion

    }


    public class ContaPagarReceberCalendarioItemCache {

        public TimeSpan FetchRange { get; set; }
        public List<ContaPagarReceberCalendario> ItemList { get; set; }
        /// <summary>
        /// Recomputed on every read by sorting ItemList, so it tracks changes to the list at the
        /// cost of a sort per access.
        /// </summary>
        public DateRange ItemListRange => getItemListRange();

        public int TelaAtual { get; set; }

        public ContaPagarReceberCalendarioItemCache() {

            this.ItemList = new List<ContaPagarReceberCalendario>();
            this.FetchRange = default;
            this.TelaAtual = 0;
        }

        /// <summary>
        /// Busca o periodo exibido na tela do calendario
        /// </summary>
        /// <param name="ranges"></param>
        /// <returns></returns>
        public DateRange getPeriodoExibidoFromIntervaloVisivel(IEnumerable<DateTimeRange> ranges) {

            // Takes the first range's start and the last range's end, so the ranges must arrive in
            // date order, and any gaps between them fall inside the result. An empty sequence
            // makes First throw InvalidOperationException.
            DateTime Inicial = ranges.First().Start;
            DateTime Final = ranges.Last().End;

            return new DateRange(Inicial, Final);
        }

        /// <summary>
        /// Busca o periodo inicial e final de itens da lista do Calendario
        /// </summary>
        /// <returns></returns>
        private DateRange getItemListRange() {

            // Sorted ascending, so the first element is the earliest date and the last is the
            // latest; dates 10, 3 and 7 give a range from 3 to 10.
            List<DateTime> ItensData = ItemList.OrderBy(i => i.Data).Select(i => i.Data).ToList();

            // DefaultIfEmpty makes an empty list yield the default date for both ends instead of
            // throwing.
            DateTime Inicial = ItensData.DefaultIfEmpty(Tool.getDefaultDateTime()).First();
            DateTime Final = ItensData.DefaultIfEmpty(Tool.getDefaultDateTime()).Last();

            return new DateRange(Inicial, Final);
        }
    }
}
