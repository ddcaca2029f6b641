/*
 * Gathers what a cash-register operation works on: one Financeiro_Caixa, the list of
 * Financeiro_Conta entries being settled, the client and the branch. The amount properties for
 * cash, cheque, card, the three instalment kinds, others and change pass through to
 * Financeiro_Caixa, recreating it when it is null before each read or write. The Soma properties
 * total the listed accounts again on every read. TipoMovimentacaoCaixa names the kinds of cash
 * movement, with several aliases for each value.
 */
using System.Collections.Generic;
using System.Linq;

namespace Entity
{
    public class Financeiro_CaixaWrapper
    {
        /// <summary>
        /// All four objects are created here so the pass-through and sum properties work on a new
        /// wrapper without further setup.
        /// </summary>
        public Financeiro_CaixaWrapper()
        {
            Financeiro_Caixa = new Financeiro_Caixa();
            FinanceiroConta = new List<Financeiro_Conta>();
            Cliente = new Cli_For();
            Filial = new Filial();
        }

        public System.Guid Identificador { get; set; }

        public Financeiro_Caixa Financeiro_Caixa { get; set; }

        public decimal Dinheiro
        {
            get
            {
                // A null Financeiro_Caixa is replaced by a new one even on a read, so the value
                // returned is whatever that new object starts with; every amount property below
                // repeats this guard in both accessors.
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                return Financeiro_Caixa.Dinheiro;
            }
            set
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                Financeiro_Caixa.Dinheiro = value;
            }
        }

        public decimal Cheque
        {
            get
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                return Financeiro_Caixa.Cheque;
            }
            set
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                Financeiro_Caixa.Cheque = value;
            }
        }

        public decimal Cartao
        {
            get
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                return Financeiro_Caixa.Cartao;
            }
            set
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                Financeiro_Caixa.Cartao = value;
            }
        }

        public decimal Parcelamento_Boleto
        {
            get
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                return Financeiro_Caixa.Parcelamento_Boleto;
            }
            set
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                Financeiro_Caixa.Parcelamento_Boleto = value;
            }
        }

        public decimal Parcelamento_Carne
        {
            get
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                return Financeiro_Caixa.Parcelamento_Carne;
            }
            set
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                Financeiro_Caixa.Parcelamento_Carne = value;
            }
        }

        public decimal Parcelamento_Carteira
        {
            get
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                return Financeiro_Caixa.Parcelamento_Carteira;
            }
            set
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                Financeiro_Caixa.Parcelamento_Carteira = value;
            }
        }

        public decimal Outros
        {
            get
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                return Financeiro_Caixa.Outros;
            }
            set
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                Financeiro_Caixa.Outros = value;
            }
        }

        public decimal Troco
        {
            get
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                return Financeiro_Caixa.Troco;
            }
            set
            {
                if (Financeiro_Caixa == null)
                    Financeiro_Caixa = new Financeiro_Caixa();

                Financeiro_Caixa.Troco = value;
            }
        }

        public List<Financeiro_Conta> FinanceiroConta { get; set; }

        public Cli_For Cliente { get; set; }

        public Filial Filial { get; set; }

        /// <summary>
        /// The cashier user is stored on Financeiro_Caixa itself, so it travels with that object
        /// rather than with the wrapper.
        /// </summary>
        public Funcionario UsuarioCaixa
        {
            get { return Financeiro_Caixa.Usuario_Caixa; }
            set { Financeiro_Caixa.Usuario_Caixa = value; }
        }

        public decimal SomaValor
        {
            // Recomputed from the current list on each read; an empty list gives 0, and accounts
            // of 100 and 50.50 give 150.50.
            get { return FinanceiroConta.Sum(i => i.Valor); }
        }

        public decimal SomaDesconto
        {
            // Adds each account's discount as Financeiro_Conta calculates it, so this follows any
            // change to those accounts.
            get { return FinanceiroConta.Sum(i => i.getDesconto_Calculado); }
        }

        public decimal SomaJuros
        {
            // Same per-read total, over each account's total interest.
            get { return FinanceiroConta.Sum(i => i.getJurosTotais); }
        }

        public decimal SomaValorFinal
        {
            // Adds each account's calculated final value, the figure that includes its discount
            // and interest as Financeiro_Conta works them out.
            get { return FinanceiroConta.Sum(i => i.getValor_Final_Calculado); }
        }

        /// <summary>
        /// There are only four distinct values, 0 to 3; every other name is an alias, so for
        /// example SangriaCaixa, TransferenciaCaixa and Debito compare equal and a switch can carry
        /// only one label per value.
        /// </summary>
        public enum TipoMovimentacaoCaixa
        {
            EnviarCxDestino = 0,
            GerarConta = 1,
            GerarCredito = 2,
            Entrada = 3,
            TransferenciaCaixa = EnviarCxDestino,
            Credito = Entrada,
            // The PDV's cash movement window and its caller name the same four movements so.
            Retirada_Caixa_Destino = EnviarCxDestino, SangriaCaixa = EnviarCxDestino,
            Retirada_Com_Contas = GerarConta, RetiradaComContaPaga = GerarConta,
            Gerar_Credito_Cliente = GerarCredito, CreditarCliente = GerarCredito,
            Entrada_Original = Entrada, SuprimentoCaixa = Entrada,
            // Gourmet's till withdrawal.
            Debito = EnviarCxDestino,
        }
    }
}
