using System;

namespace Entity.SpedBelvevik
{
    /// <summary>
    /// Third-party register line, where the suffix is the starting column. TipoRegistro spans
    /// 0001−0003 (3 columns) before Ordem at 0004.
    /// </summary>
    public class SpedBelvevikTerceiro
    {
        //Sempre "PDVA"
        public string TipoRegistro_0001 { get; set; }
        //Codigo utilizado na ordenação do arquivo
        public string Ordem_0004 { get; set; }
        /// <summary>
        /// 2 wide (0011−0009); it keeps Personalidade at column 0011.
        /// </summary>
        public string Filler_0009 { get; set; }
        //0 = Pessoa Fisica, 1 = Pessoa Jurídica
        public int Personalidade_0011 { get; set; }
        /// <summary>
        /// 14 wide, which is enough for a CNPJ. The same field also holds a CPF, per Personalidade.
        /// </summary>
        public string CnpjCpf_0012 { get; set; }
        /// <summary>
        /// 60 wide (0086−0026).
        /// </summary>
        public string Nome_0026 { get; set; }
        public string Apelido_0086 { get; set; }
        public string EndTipoLogradouro_0106 { get; set; }
        public string EndLogradouro_0116 { get; set; }
        public string EndNumero_0176 { get; set; }
        public string EndComplemento_0186 { get; set; }
        /// <summary>
        /// 9 wide (0215−0206).
        /// </summary>
        public string EndCEP_0206 { get; set; }
        public string EndBairro_0215 { get; set; }
        public string EndMunicipio_0245 { get; set; }
        public string EndUF_0275 { get; set; }
        //Aniversáiro do Cliente (dt.Nascimento)
        public DateTime DataNasc_0277 { get; set; }
        public string TelDDD_0285 { get; set; }
        public string TelNUmero_0290 { get; set; }
        public string TelFaxDDD_0300 { get; set; }
        public string TelFaxNumero_0305 { get; set; }
        //Email de contato
        public string Email_0315 { get; set; }
        //Site de Evereço eletrônico do cliente
        public string Homepage_0365 { get; set; }
        public string InscricaoEstadual_0425 { get; set; }
        public string InscricaoMunicipal_0445 { get; set; }
        //Codigo de Atividade Economica do cliente
        public string CNAE_0465 { get; set; }
        public string RGNumero_0475 { get; set; }
        public string RGOrgao_0493 { get; set; }
        public string RGEstadoEmissor_0498 { get; set; }
        public string RGDataEmissao_0500 { get; set; }
        //0-Desconhecido, 1-Masculino, 2-Feminino
        public string Sexo_0508 { get; set; }
        public string CodPais_0509 { get; set; }
        public string CodIBGE_0513 { get; set; }
        /// <summary>
        /// 86 wide (0604−0518).
        /// </summary>
        public string Filler_0518 { get; set; }
        public string CodMunicipioEstadual_0604 { get; set; }
        public string EnderecoTipoBairro_0614 { get; set; }
        public string EnderecoPrincipal_0624 { get; set; }

    }

    /// <summary>
    /// Bill/payable line tied to a note by third-party key and note serie, number and split item.
    /// </summary>
    public class SpedBelvevikFatura
    {
        //Origem da Fatura
        public string OrigemFatura_0001 { get; set; }
        //Tipo Origem da Fatura
        public string TipoOrigemFatura_0002 { get; set; }
        /// <summary>
        /// Third-party key: 14 for CNPJ/CPF, 2 for state, 20 for state registration (0039−0019).
        /// </summary>
        public string TerceiroCnpjCpf_0003 { get; set; }
        public string TerceiroUf_0017 { get; set; }
        public string TerceiroInscricaoEstadual_0019 { get; set; }
        //nota.Serie
        public int NotaFiscalSerie_0039 { get; set; }
        //nota.Subserie
        public string NotaFiscalSubSerie_0045 { get; set; }
        public int NotaFiscalNumeroNota_0051 {get; set;}
        public int NotaFiscalItemDesdobramento_0061 { get; set; }
        /// <summary>
        /// 8 wide (0072−0064).
        /// </summary>
        public DateTime NotaFiscalFaturaDataEscrituracao_0064 {get; set;}
        public string NumeroFaturaDuplicata_0072 { get; set; }
        //Data de Vencimento da Fatura/Contas a Pagar
        public DateTime DataVencimentoFatura_0092 { get; set; }
        //Valor Bruto da Fatura/Contas a Pagar
        public decimal ValorBrutoFaturaOriginal_0100 { get; set; }
        //Valor do Imposto de Renda Retido na Fonte
        public decimal ValorIrrf_0114 { get; set; }
        //Valor do Pie Retido na Fonte
        public decimal ValorPis_0128 { get; set; }
        //Valor da Cofins Retida na Fonte
        public decimal ValorCofins_0142 { get; set; }
        //Valor da Contribuição Social Illíquida Retida na Fonte
        public decimal ValorCsll_0156 { get; set; }
        public decimal ValorLiquidoFatura_0170 { get; set; }
        public string DataCompensacao_0184 { get; set; }
        /// <summary>
        /// Accounting code fields are 11 wide (0203−0192, 0244−0233).
        /// </summary>
        public decimal CodContabilValorLiquido_0192 { get; set; }
        public DateTime DataPagamento_0203 { get; set; }
        public string DataRazao_0211 { get; set; }
        public decimal ValorPago_0219 { get; set; }
        //Código Contabil do Valor Pago/CT/CP
        public decimal CodContabilValorPago_0233 { get; set; }
        public decimal ValorMultaJuros_0244 { get; set; }
        //Código Contabil da Multa/Juros
        public decimal CodContabilMultaJuros_0258 {get; set;}
        public decimal ValorDesconto_0269 { get; set; }
        public decimal CodContabilDesconto_0283 { get; set; }
        /// <summary>
        /// 6 wide (0300−0294).
        /// </summary>
        public decimal PercJurosMes_0294 { get; set; }
        public string IntegraContabilidade_0300 { get; set; }
    }
}
