/*
 * Gives direct access to the related objects of a wrapped Movimento_Financeiro. Each getter puts a
 * new empty object in place of a null one before returning it. Each setter first creates the
 * Movimento_Financeiro if it is missing, and stores an empty object when given null, so the
 * related objects read through it are never null afterwards. The getters read through
 * Movimento_Financeiro without creating it, so it has to be assigned, or one setter called, before
 * any getter is read.
 */
using System;

namespace Entity
{
    [Serializable()]
    public class Movimento_FinanceiroWrapper
    {
        public Movimento_Financeiro Movimento_Financeiro { get; set; }

        public Banco Banco
        {
            get
            {
                if (this.Movimento_Financeiro.Banco == null)
                    this.Movimento_Financeiro.Banco = new Banco();

                return this.Movimento_Financeiro.Banco;
            }
            set
            {
                if (this.Movimento_Financeiro == null)
                    this.Movimento_Financeiro = new Movimento_Financeiro();

                // A null value is replaced with a new empty Banco, so later reads through
                // Banco__Codigo or getDetalheRecebimento find an object.
                this.Movimento_Financeiro.Banco = value == null ? new Banco() : value;
            }
        }

        public AdministradoraCartao Admin_Cartao
        {
            get
            {
                if (this.Movimento_Financeiro.AdministradoraCartao == null)
                    this.Movimento_Financeiro.AdministradoraCartao = new AdministradoraCartao();

                return this.Movimento_Financeiro.AdministradoraCartao;
            }
            set
            {
                if (this.Movimento_Financeiro == null)
                    this.Movimento_Financeiro = new Movimento_Financeiro();

                this.Movimento_Financeiro.AdministradoraCartao = value == null ? new AdministradoraCartao() : value;
            }
        }

        public FormaPagamento Forma_Pagamento
        {
            get
            {
                if (this.Movimento_Financeiro.Forma_Pagamento == null)
                    this.Movimento_Financeiro.Forma_Pagamento = new FormaPagamento();

                return this.Movimento_Financeiro.Forma_Pagamento;
            }
            set
            {
                if (this.Movimento_Financeiro == null)
                    this.Movimento_Financeiro = new Movimento_Financeiro();

                this.Movimento_Financeiro.Forma_Pagamento = value == null ? new FormaPagamento() : value;
            }
        }

        public ContaBancaria Conta_Corrente
        {
            get
            {
                if (this.Movimento_Financeiro.Conta_Corrente == null)
                    this.Movimento_Financeiro.Conta_Corrente = new ContaBancaria();

                return this.Movimento_Financeiro.Conta_Corrente;
            }
            set
            {
                if (this.Movimento_Financeiro == null)
                    this.Movimento_Financeiro = new Movimento_Financeiro();

                this.Movimento_Financeiro.Conta_Corrente = value == null ? new ContaBancaria() : value;
            }
        }

        /// <summary>
        /// Maps to the wrapped line's ContaBancariaCarteira property, despite the different name.
        /// </summary>
        public ContaBancariaCarteira Conta_Corrente_Carteira
        {
            get
            {
                if (this.Movimento_Financeiro.ContaBancariaCarteira == null)
                    this.Movimento_Financeiro.ContaBancariaCarteira = new ContaBancariaCarteira();

                return this.Movimento_Financeiro.ContaBancariaCarteira;
            }
            set
            {
                if (this.Movimento_Financeiro == null)
                    this.Movimento_Financeiro = new Movimento_Financeiro();

                this.Movimento_Financeiro.ContaBancariaCarteira = value == null ? new ContaBancariaCarteira() : value;
            }
        }
    }
}
