/*
 * Serializable item line of a movement holding the product, quantity, values, commission, line
 * number, nested add-on and combination lines, and preformatted strings. Tipo holds a one-letter
 * code from TIPO, and the helper methods classify a line by comparing Tipo with those codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EntityDroid.Util;

namespace EntityDroid
{
    [Serializable]
    public class MovimentoProdutoDroid
    {
        public const string EXCEPTION_MOVIMENTO_PRODUTO_CANCELADO = @"Este item está cancelado";

        /// <summary>
        /// Each member's underlying value is the char code of its letter, and its Description holds
        /// the same letter. So toStringDescription() returns the string form that Tipo is compared
        /// with; for example, SAIDA gives "S".
        /// </summary>
        public enum TIPO
        {
            [Description("E")]
            ENTRADA = 'E',
            [Description("I")]
            INDUSTRIA = 'I',
            [Description("S")]
            SAIDA = 'S',
            [Description("P")]
            PERDA = 'P',
            [Description("C")]
            CANCELADO = 'C',
            [Description("A")]
            ADICIONAL = 'A',
            [Description("D")]
            INDUSTRIA_CANCELADO = 'D',
            [Description("M")]
            MOVIDO = 'M',
            [Description("L")]
            INDUSTRIA_MOVIDO = 'L',
            [Description("O")]
            ADICIONAL_CANCELADO = 'O',
            [Description("N")]
            ADICIONAL_MOVIDO = 'N',
            [Description("T")]
            ENTRADA_ESTORNADO = 'T',
            [Description("B")]
            SAIDA_BAIXA_MANUAL = 'B',
            [Description("K")]
            COMBINADO = 'K',
            [Description("Q")]
            COMBINADO_CANCELADO = 'Q',
            [Description("Y")]
            COMBINADO_MOVIDO = 'Y',
            [Description("J")]
            KIT = 'J',
            [Description("X")]
            KIT_CANCELADO = 'X',
            [Description("W")]
            KIT_MOVIDO = 'W'
        }

        public Guid Ide { get; set; }
        /// <summary>
        /// Holds a TIPO letter as a string; it starts empty, which matches none of the checks
        /// below.
        /// </summary>
        public string Tipo { get; set; }
        public MovimentoDroid Movimento_Origem { get; set; }
        public decimal Valor_Total { get; set; }
        public decimal Desc_Valor { get; set; }
        public decimal Valor_Promocao { get; set; }
        public ProdutoDroid Produto { get; set; }
        public decimal Comissao { get; set; }
        /// <summary>
        /// Adicionais, Combinacoes and AdicionaisKitECombinadosNaoCancelados are not created by the
        /// constructor and stay null until assigned.
        /// </summary>
        public List<MovimentoProdutoDroid> Adicionais { get; set; }
        public List<MovimentoProdutoDroid> Combinacoes { get; set; }
        public List<MovimentoProdutoDroid> AdicionaisKitECombinadosNaoCancelados { get; set; }
        public string Complemento { get; set; }
        public int Adicional__Tipo { get; set; }
        public decimal Qtde { get; set; }
        public int Linha { get; set; }
        public string getQtde_strToGourmet { get; set; }
        public string getStrValor_UnitToGourmet { get; set; }
        public string getProdutoNomeToGourmet { get; set; }
        public string getStrValor_TotalGourmet { get; set; }
        public string getStringTipoAdicional { get; set; }
        public string getQtdeXValorAdicional { get; set; }
        public int Qtd_Combinacoes_Atual { get; set; }

        /// <summary>
        /// Initializes only Tipo, Produto and four of the string fields; other strings such as
        /// Complemento start null.
        /// </summary>
        public MovimentoProdutoDroid()
        {
            Tipo = String.Empty;
            Produto = new ProdutoDroid();
            getQtde_strToGourmet = string.Empty;
            getStrValor_UnitToGourmet = string.Empty;
            getProdutoNomeToGourmet = string.Empty;
            getStrValor_TotalGourmet = string.Empty;
        }

        public bool isCancelado()
        {
            // True only for "C" (CANCELADO) and "D" (INDUSTRIA_CANCELADO); other cancelled codes
            // such as O, Q and X return false here.
            return Tipo.Equals('C'.ToString()) || Tipo.Equals('D'.ToString());
        }

        /// <summary>
        /// True only for "K"; COMBINADO_CANCELADO ("Q") and COMBINADO_MOVIDO ("Y") return false.
        /// </summary>
        public bool isCombinado() => Tipo.Equals(TIPO.COMBINADO.toStringDescription());

        /// <summary>
        /// True only for "A"; a cancelled or moved add-on ("O" or "N") returns false.
        /// </summary>
        public bool isAdicional() => Tipo.Equals(TIPO.ADICIONAL.toStringDescription());
    }
}
