/*
 * Holds one record read from a CNAB return file: the beneficiary's agency, account and cedente
 * data, the occurrence code, the title number, dates and the individual money amounts. Computed
 * properties combine these amounts into the value credited to the account and a calculated total.
 * For Itaú, the fee is added back into that total. listOcorrenciaQuitacaoItau gives the Itaú
 * occurrence codes that count as settlement or write-off, as two-digit strings, so CodOcorrencia
 * can be checked against them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Util.Extensions;

namespace Entity.Cnab
{
    [System.Serializable]
    public class CnabRetorno
    {
        public enum TipoOcorrenciaRetorno
        {
            Outros = 0,
            Liquidacao = 1
        }
        /// <summary>
        /// Each Description holds the zero-padded two-digit text of the code, while the numeric
        /// value is the same number without padding; listOcorrenciaQuitacaoItau uses the
        /// Description text.
        /// </summary>
        public enum CodigoOcorrenciaRetornoItau
        {
            [Description("06")]
            LiquidacaoNormal = 6,
            [Description("07")]
            LiquidacaoParcial = 7,
            [Description("08")]
            LiquidacaoCartorio = 8,
            [Description("09")]
            BaixaSimples = 9,
            [Description("10")]
            BaixaLiquidado = 10,
            [Description("32")]
            BaixaProtestado = 32,
            [Description("47")]
            BaixaTransfDesconto = 47,
            [Description("59")]
            BaixaSispag = 59,
            [Description("72")]
            BaixaSispagSemTitulo = 72
        }
        public int BancoCodigo { get; set; }
        public string CnpjCpfBeneficiario { get; set; }
        public int CodAgenciaBeneficiario { get; set; }
        public string DigitoAgenciaBeneficiario { get; set; }
        public int ContaCorrenteBeneficiario { get; set; }
        public string DigitoContaCorrenteBeneficiario { get; set; }
        public int CodCedenteBeneficiario { get; set; }
        public string DigitoCedenteBeneficiario { get; set; }
        public string CodCarteira { get; set; }
        /// <summary>
        /// Stored as text so it can be matched against the two-digit strings returned by
        /// listOcorrenciaQuitacaoItau.
        /// </summary>
        public string CodOcorrencia { get; set; }
        public long NossoNumero { get; set; }
        public DateTime DataVencimentoTitulo { get; set; }
        public DateTime DataQuitacaoTitulo { get; set; }
        public decimal ValTituloMoedaCorrente { get; set; }
        public decimal ValTarifa { get; set; }
        public decimal ValOutrasDespesas { get; set; }
        public decimal ValJurosAtraso { get; set; }
        public decimal ValIOF { get; set; }
        public decimal ValAbatimento { get; set; }
        public decimal ValDesconto { get; set; }
        public decimal ValTotalRecebido { get; set; }
        public decimal ValJurosMora { get; set; }
        public decimal ValOutrosCreditos { get; set; }
        public string NomeSacador { get; set; }
        public string CnpjCpfSacador { get; set; }
        public int DebitoCredito { get; set; }
        public string CodTransmissao { get; set; }
        public string FinanceiroConta__Situacao { get; set; }

        /// <summary>
        /// Only for Itaú (code 341) the fee is added back to the total received; for example,
        /// received 100 with fee 2 gives 102. For any other bank, ValTotalRecebido is returned
        /// unchanged.
        /// </summary>
        public decimal getValorCreditadoConta => BancoCodigo.Equals(CnabRemessa.CnabBancoCodigo.Itau.toInt()) ? ValTotalRecebido + ValTarifa : ValTotalRecebido;

        /// <summary>
        /// Example: received 100, fee 2 on Itaú, interest 3, rebate 5, discount 1 gives 102 + 3 − 6
        /// = 99.
        /// </summary>
        public decimal ValTotalCalculado => getValorCreditadoConta + getJurosMulta - getDesconto;

        /// <summary>
        /// Computed as rebate plus discount, which is then subtracted in the total above.
        /// </summary>
        public decimal getDesconto => ValAbatimento + ValDesconto;

        /// <summary>
        /// Late interest plus arrears interest; ValTotalCalculado adds this sum to the credited
        /// value.
        /// </summary>
        public decimal getJurosMulta => ValJurosAtraso + ValJurosMora;

        /// <summary>
        /// Builds a new list on each call, in enum order. For example, LiquidacaoNormal contributes
        /// "06" and BaixaSispagSemTitulo contributes "72".
        /// </summary>
        public static List<string> listOcorrenciaQuitacaoItau()
        {
            return new List<string>
            {
                CodigoOcorrenciaRetornoItau.LiquidacaoNormal.toStringDescription(),
                CodigoOcorrenciaRetornoItau.LiquidacaoParcial.toStringDescription(),
                CodigoOcorrenciaRetornoItau.LiquidacaoCartorio.toStringDescription(),
                CodigoOcorrenciaRetornoItau.BaixaSimples.toStringDescription(),
                CodigoOcorrenciaRetornoItau.BaixaLiquidado.toStringDescription(),
                CodigoOcorrenciaRetornoItau.BaixaProtestado.toStringDescription(),
                CodigoOcorrenciaRetornoItau.BaixaTransfDesconto.toStringDescription(),
                CodigoOcorrenciaRetornoItau.BaixaSispag.toStringDescription(),
                CodigoOcorrenciaRetornoItau.BaixaSispagSemTitulo.toStringDescription()
            };

        }
    }


}
