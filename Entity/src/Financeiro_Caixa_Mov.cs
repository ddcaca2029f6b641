/*
 * One cash-register session: branch and register, who opened and closed it and when, the amounts
 * counted per payment type, and its Financeiro_Caixa entries. Integer codes for branch, register
 * and users are views onto nested Filial, Caixa and Funcionario objects. The user Ide accessors
 * create a missing Funcionario, while the code getters read the object directly. The date
 * 1900-01-01 marks an unset opening, closing or change time, and getFechamento turns it into an
 * empty string. The get members derive display text, totals and the closed state from these
 * fields.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Util;
using Util.Enumerators;
using Util.Extensions;
#endregion
namespace Entity
{
    [Serializable]
    public class Financeiro_Caixa_Mov
    {
        /// <summary>
        /// Message texts used by callers for validation; nothing in this class raises them.
        /// </summary>
        public const string CAIXA_OBRIGATORIO = "É obrigatório informar o caixa";
        public const string SEM_CAIXA_DESTINO = "Caixa informado não possui caixa destino configurado";
        public const string CAIXA_JA_ABERTO = "O caixa já se encontra aberto para o usuário";
        public const string SALDO_INICIAL_NEGATIVO = "Saldo inicial não pode ser negativo";
        public const string CAIXA_NAO_ZERADO = "Saldo pendente no caixa contínuo. Para abrir caixa no PDV ele deve estar zerado.";

        public Guid Ide { get; set; }
        public int Filial
        {
            get
            {
                // This getter, like the Caixa and user-code getters, reads the nested object
                // without a null check, while the setters create it. The constructor supplies all
                // four objects.
                return FilialObj.Codigo;
            }
            set
            {
                if (FilialObj == null)
                    FilialObj = new Filial();
                FilialObj.Codigo = value;
            }
        }
        public Filial FilialObj { get; set; }
        /// <summary>
        /// When this is zero, getMov_CaixaOrIde shows the Ide instead.
        /// </summary>
        public int Mov_Caixa { get; set; }
        public int Caixa
        {
            get
            {
                return CaixaObj.Codigo;
            }
            set
            {
                if (CaixaObj == null)
                    CaixaObj = new Caixa();
                CaixaObj.Codigo = value;
            }
        }

        public Caixa CaixaObj { get; set; }
        public DateTime Abertura { get; set; }
        public DateTime Fechamento { get; set; }
        public int Abertura_Usuario
        {
            get
            {
                return Abertura_UsuarioObj.Codigo;
            }
            set
            {
                if (Abertura_UsuarioObj == null)
                    Abertura_UsuarioObj = new Funcionario();
                Abertura_UsuarioObj.Codigo = value;
            }
        }

        public Guid Abertura_Usuario__Ide
        {
            get
            {
                // Reading creates a missing Funcionario, so this getter never throws on null,
                // unlike the Codigo getter above.
                if (Abertura_UsuarioObj == null)
                    Abertura_UsuarioObj = new Funcionario();
                return Abertura_UsuarioObj.Ide;
            }
            set
            {
                if (Abertura_UsuarioObj == null)
                    Abertura_UsuarioObj = new Funcionario();
                Abertura_UsuarioObj.Ide = value;
            }
        }

        public Funcionario Abertura_UsuarioObj { get; set; }
        public int Fechamento_Usuario
        {
            get
            {
                return Fechamento_UsuarioObj.Codigo;
            }
            set
            {
                if (Fechamento_UsuarioObj == null)
                    Fechamento_UsuarioObj = new Funcionario();
                Fechamento_UsuarioObj.Codigo = value;
            }
        }

        public Guid Fechamento_Usuario__Ide
        {
            get
            {
                if (Fechamento_UsuarioObj == null)
                    Fechamento_UsuarioObj = new Funcionario();
                return Fechamento_UsuarioObj.Ide;
            }
            set
            {
                if (Fechamento_UsuarioObj == null)
                    Fechamento_UsuarioObj = new Funcionario();
                Fechamento_UsuarioObj.Ide = value;
            }
        }

        public Funcionario Fechamento_UsuarioObj { get; set; }
        /// <summary>
        /// Amounts counted per payment type. Confere_Cartao sits beside the credit/debit split, and
        /// the totals below use different subsets of these fields.
        /// </summary>
        public decimal Confere_Dinheiro { get; set; }
        public decimal Confere_Cheque { get; set; }
        public decimal Confere_Cartao { get; set; }
        public decimal Confere_Cartao_Credito { get; set; }
        public decimal Confere_Cartao_Debito { get; set; }
        public decimal Confere_Parcelamento_Boleto { get; set; }
        public decimal Confere_Parcelamento_Carne { get; set; }
        public decimal Confere_Parcelamento_Carteira { get; set; }
        public decimal Confere_Outros { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public int Id { get; set; }
        public string MachineName { get; set; }
        public List<Financeiro_Caixa> Movimentacao { get; set; }

        public Financeiro_Caixa_Mov()
        {
            Ide = Guid.Empty;
            FilialObj = new Filial();
            Filial = default(int);
            Mov_Caixa = default(int);
            Caixa = default(int);
            CaixaObj = new Caixa();
            // 1900-01-01 is the unset marker that getFechamento compares against, so changing it
            // here means changing that comparison too.
            Abertura = new DateTime(1900, 01, 01);
            Fechamento = new DateTime(1900, 01, 01);
            Abertura_Usuario = default(int);
            Abertura_UsuarioObj = new Funcionario();
            Fechamento_Usuario = default(int);
            Fechamento_UsuarioObj = new Funcionario();
            Confere_Dinheiro = default(decimal);
            Confere_Cheque = default(decimal);
            Confere_Cartao = default(decimal);
            Confere_Cartao_Credito = default(decimal);
            Confere_Cartao_Debito = default(decimal);
            Confere_Parcelamento_Boleto = default(decimal);
            Confere_Parcelamento_Carne = default(decimal);
            Confere_Parcelamento_Carteira = default(decimal);
            Confere_Outros = default(decimal);
            Data_Alteracao = new DateTime(1900, 01, 01);
            Movimentacao = new List<Financeiro_Caixa>();
            MachineName = string.Empty;
        }

        /// <summary>
        /// The card total uses the credit/debit split only and leaves out Confere_Cartao. Example:
        /// credit 80 + debit 20 = 100.
        /// </summary>
        public decimal getConfereCartaoTotal() =>
            Confere_Cartao_Credito + Confere_Cartao_Debito;

        /// <summary>
        /// Builds a one-line audit text of the counted amounts, each formatted "n2" (two decimals
        /// with group separators, in the current culture). Confere_Cartao is left out; credit and
        /// debit appear separately.
        /// </summary>
        public string getLogAlteracaoConfere() => $"Din {Confere_Dinheiro.ToString("n2")}, Ch {Confere_Cheque.ToString("n2")}, Cart cred. {Confere_Cartao_Credito.ToString("n2")}, Cart deb. {Confere_Cartao_Debito.ToString("n2")}, Bol {Confere_Parcelamento_Boleto.ToString("n2")}, Carnet {Confere_Parcelamento_Carne.ToString("n2")}, Carteira {Confere_Parcelamento_Carteira.ToString("n2")}, Outros {Confere_Outros.ToString("n2")}.";

        public string getAbertura
        {
            // Formats the date even when it is unset, so an unopened session shows the 1900
            // marker.
            get { return Abertura.ToString("dd/MM/yyyy HH:mm:ss"); }
            private set { }
        }

        public string getFechamento
        {
            get
            {
                // An open session, whose Fechamento is still the marker, shows an empty string; a
                // closed one shows the dd/MM/yyyy HH:mm:ss text.
                return (Fechamento == new DateTime(1900, 01, 01)) ? string.Empty : Fechamento.ToString("dd/MM/yyyy HH:mm:ss");
            }
            private set { }
        }

        public decimal getTotalLinha
        {
            get
            {
                // Adds cash, cheque, other, Confere_Cartao and the three instalment fields,
                // leaving out the credit and debit fields. Example: cash 100, cheque 50, card 30,
                // Carne 20 gives 200.
                var vTotal = new decimal();
                vTotal += Confere_Dinheiro;
                vTotal += Confere_Cheque;
                vTotal += Confere_Outros;
                vTotal += Confere_Cartao;
                vTotal += Confere_Parcelamento_Boleto;
                vTotal += Confere_Parcelamento_Carne;
                vTotal += Confere_Parcelamento_Carteira;
                return vTotal;
            }
        }

        /// <summary>
        /// A session counts as closed when the Util extension reports that Fechamento is not its
        /// default date.
        /// </summary>
        public bool isFechado() => Fechamento.isNotDefaultDate() ? true : false;

        public string getMov_CaixaOrIde
        {
            // Example: Mov_Caixa 15 gives "15", while Mov_Caixa 0 gives the Ide's GUID text.
            get => Mov_Caixa.isZero() ? Ide.ToString() : Mov_Caixa.ToString();
        }

        /// <summary>
        /// These counts are not set by the constructor, so they start at 0.
        /// </summary>
        public int QtdeItensCancelados { get; set; }
        public decimal ValorItensCancelados { get; set; }
        public int QtdePessoasAtendidas { get; set; }
                
    }
}
