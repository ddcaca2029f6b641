using System;

namespace Entity.SpedBelvevik
{
    /// <summary>
    /// One line per invoice item. It uses the same convention: the suffix is the starting column
    /// and the width is the next start minus this one. CnpjEmitente, DataEntrada, NumeroDocumento
    /// and SerieSubserie come first and together identify the parent incoming document, so they
    /// must carry the same values as the matching SpedBelvevikEntrada. Worked widths: Quantidade,
    /// PrecoUnitario, Desconto and ValorItem are each 14 wide (0079−0065, 0093−0079, 0107−0093,
    /// 0121−0107). ReservaDadosProduto is 96 wide (0552−0456). DataEscrituracao is 8 wide
    /// (0779−0771). The PIS and COFINS rates are 8 wide each (1300−1292, 1308−1300), and the PIS
    /// and COFINS values are 14 wide. The two accounting accounts are 60 wide each (1198−1138,
    /// 1258−1198). Blank fields still take up their full width, so every later field keeps its
    /// column. The separate Serie/Subserie pairs at 0648, 0789 and 1021 are distinct columns, and
    /// each one must be filled on its own.
    /// </summary>
    public class SpedBelvevikEntradaProduto
    {
        //CNPJ do Emitente 14
        public string CnpjEmitente_0001 { get; set; }
        //Data de Entrada 
        public DateTime DataEntrada_0015 { get; set; }
        //Numero do Documento (NF ou CT-e) 8
        public string NumeroDocumento_0023 { get; set; }
        //Serie + SubSerie 4
        public string SerieSubserie_0029 { get; set; }
        //Item do Desdobramento da Nota (1-9) 1
        public int ItemDesdobramentoNota_0032 { get; set; }
        //Numero item da Nota 4
        public string NumeroItem_0033 { get; set; }
        //Código do Produto 10
        public string CodProduto_0035 {get; set;}
        //Natureza da Operação código
        public string NaturezaOperacao_0055 { get; set; }
        //Item do Desdobramento da N.O. (Branco)
        public string ItemDesdobNatOperacao_0058 { get; set; }
        //Unidade de Medida 2 (Branco)
        public string UnidadeMedida_0059 { get; set; }
        //Situação Tributária
        public string SituacaoTributaria_0062 { get; set; }
        //Quantidade
        public decimal Quantidade_0065 { get; set; }
        //Preço Unitário
        public decimal PrecoUnitario_0079 { get; set; }
        //Desconto / Cancelamento
        public decimal Desconto_0093 { get; set; }
        //Valor do item
        public decimal ValorItem_0107 { get; set; }
        //Alicota IPI
        public string AliquotaIpi_0121 { get; set; }
        //Valor IPI
        public string ValorIpi_0126 { get; set; }
        //Base de Cálculo real
        public decimal BaseCalculoIcms_0140 { get; set; }
        //520 - Base Cálculo Substituição Tributária
        public decimal IcmsSTBaseCalculoST_0154 { get; set; }
        //Descrição do Produto 50
        public string ProdutoDescricaoProduto_0168 { get; set; }
        //Grupo do Produto (branco) 3
        public string ProdutoGrupoProduto_0248 { get; set; }
        //Cód. Classificação Fiscal 4
        public string ProdutoCodClassificacaoFiscal_0250 {get; set;}
        //Item Desdob. Cód. Classific., Fisc. 2 (TableIPIExceção)
        public string ProdutoItemDesdobramentoCCF_0260 { get; set; }
        //Alíquota ICMS Op. Internas 2
        public string ProdutoAliquotaIcmsOpInternas_0262 { get; set; }
        //% Redução Base ICMS (0)
        public string ProdutoPercReducaoBaseICMS_0267 { get; set; }
        //Base Cálc. Sub. Tributária (FALSE)
        public string ProdutoBaseCalcSubTributaria_0272 { get; set; }
        //Alíquota IPI 5
        public string ProdutoAliquotaIPI_0286 { get; set; }
        //Espécie Produto IN6301
        public string ProdutoEspecieProdutoIN5999_0291 { get; set; }
        //Situação Tributária 2
        public string ProdutoSituacaoTributaria_0293 { get; set; }
        //Reservado (Branco)
        public string Reservado_0296 { get; set; }
        //Número do item na Nota Fiscal Arquivo 4
        public int NumeroItem3digitos_0326 {get; set;}
        //Movimentou Mercadoria (S)
        public string MovimentouMercadoria_0329 { get; set; }
        //Base de Calculo IPI
        public string BaseCalculoIPI_0330 { get; set; }
        //Indicador Tributação da IPI 1
        public string IndicadorTributacaoIPI_0344 { get; set; }
        //Aliquota do ICMS 4
        public decimal AliquotaICMS_0345 {get; set;}
        //Valor do ICMS (Branco)
        public decimal ValorICMS_0350 { get; set; }
        //Indicador de tributação do ICMS 1
        public string IndicadorTributacaoICMS_0364 { get; set; }
        //Valor da parcela ICMS ST (Branco)
        public decimal ICMSst_0365 { get; set; }
        //Base de Calculo ICMSST Interstadual (Branco)
        public string BaseCalcSTinterstadual_0379 { get; set; }
        //ICMSST Interstadual (Branco)
        public string ICMSstInterstadual_0393 { get; set; }
        //ICMSST Interstadual a completar (Branco)
        public string ICMSstInterACompletar_0407 { get; set; }
        //Base de Retenção (Branco)
        public string BaseCalculoRetencao_0421 { get; set; }
        //Parcela do Imposto retido na fonte (Branco)
        public string ParcelaImpRetido_0435 { get; set; }
        //Grupo de produtos DOS 14 "00.00.000 000.0"
        public string ProdutoGrupoProduto3digitosDOS_0449 { get; set; }
        //PE PRODEPE - Código apuração 2
        public string ProdutoProdepeCodigoApuracao_0452 { get; set; }
        //PE PRODEPE - Incentivo entrada 2 "01-cotas transf. outras empresas, 02-Total ou Parcial indústria pernambucana, 03-Redução Tributação efetiva"
        public string ProdutoProdepeIndicIncentivoEntr_0454 { get; set; }
        //Reserva Dados do ICMS ST sobre produto combustível 32
        //"ITEM:BC=10:.0000........VL_UNIT=10:.0000........%:=04:.00W-MVA=08:......W-BC:ICMS=10:........VL:ICMS=10:........AL:ICMS=04:.00BC:ICMS=10:........"
        public string ReservaDadosProduto_0456 {get; set;}
        //Número DI (Branco)
        public string NumeroDI_0552 { get; set; }
        //Data de Registro da DI (Branco)
        public string DataDI_0562 { get; set; }
        //Código para indentificar a informação no registro tipo 88 (Branco)
        public string CodInfReg88GT_0570 { get; set; }
        //Utilizar o ICMS Deferido como Dilatado (N)
        public string ICMSdeferidoDilatado_0571 { get; set; }
        //Cód Apuracao PRODEPE - Produtos Industrializados em Pernambuco (Branco)
        public string ProdepeCodApuracao_0585 {get; set;}
        //Gerar Registro 88 (Branco)
        public string GeraRegistro88_0587 { get; set; }
        //ICMS Isentas Não Tributadas (Branco)
        public string IsentasNtributICMS_0588 { get; set; }
        //ICMS Outras (Branco)
        public decimal OutrasICMS_0602 { get; set; }
        //IPI Isentas Não Tributadas (Branco)
        public string IsentasNtributIPI_0616 { get; set; }
        //IPI Outras (Branco)
        public string OutrasIPI_0630 { get; set; }
        //Grupo de produtos DOS Novo
        public string ProdutosGrupoProdutos_0644 { get; set; }
        //Serie vigente
        public int Serie_0648 { get; set; }
        //Subserie vigente
        public string Subserie_0651 { get; set; }
        //Nímero do documento com 10 digitos completando com zeros a esquerda 10
        public int NumeroDocumento10digitos_0653 {get; set;}
        //Despesas Acessorias
        public decimal ValorDespesasAcessorias_0663 { get; set; }
        //Inscrição Estadual do Emitente da Nota - para NF propria
        public string InscricaoEstadualEmitente_0677 { get; set; }
        //UF do Emitente da NFP
        public string UFemitente_0695 { get; set; }
        //Código de Situação Tributária do IPI
        public string CodigoSituacaoTributariaIPI_0697 { get; set; }
        //Código de Situação Tributária do PIS
        public string CodigoSituacaoTributariaPIS_0699 { get; set; }
        //Código de Situação Tributária do COFINS
        public string CodigoSituacaoTributariaCOFINS_0701 { get; set; }
        //Medicamentos Número do Lote de Fabricação
        public string MedicamentoNumeroLoteFabricacao_0703 { get; set; }
        //Medicamentos Quantidade do Item por Lote
        public string MedicamentoQuantidadeItemPLote_0724 { get; set; }
        //Medicamentos Data de Fabricação
        public string MedicamentoDataFabricacao_0740 { get; set; }
        //Medicamentos Data de Validade
        public string MedicamentoDataValidade_0748 { get; set; }
        //Medicamentos Preço da Tabela ou Valor do Preço Maximo
        public string MedicamentoPrecoTabelaOuValorPrecoMaximo_0756 { get; set; }
        //Veículos Indicador do Tipo de Operação
        public string VeiculoIndicadorTipoOperacao_0770 { get; set; }
        //Data da Escrituração Fiscal (dd/mm/aaaa)
        public string DataEscrituracao_0771 { get; set; }//D00/00/0000
        //Numero da Nota (Arquivo TXT)
        public int NumeroNota_0779 { get; set; }
        //Serie vigente
        public int Serie_0789 { get; set; }
        //Subserie vigente
        public string Subserie_0795 { get; set; }
        //Numero do Item Desdobramento Doc. Fiscal
        public int NumeroItemDesdobramentoNota_0801 {get; set;}
        //CNPJ do Fornecedor do Ultimo Documento
        public string CnpjFornecedor_0804 { get; set; }
        //Inscrição Estadual do Fornecedor do Ultimo Documento
        public string InscricaoEstadualFornecedor_0818 { get; set; }
        //Ressarciemnto Substituição Tributária - Ano NF Ultima Entrada (Branco)
        public string RessarcimentoSubstTributariaAnoNFultimaEntrada_0836 { get; set; }
        //Ressarciemnto Substituição Tributária - Quantidade do Item da Ultima Entrada (Branco)
        public string RessarcimentoSubstTributariaQuantItemUltimaEntrada_0840 { get; set; }
        //Ressarciemnto Substituição Tributária - Valor Unitário da Mercadoria da Nota de Saída (Branco)
        public string RessarcimentoSubstTributariaValorUnitMercadoriaNfUltimaEntrada_0855 { get; set; }
        //Ressarciemnto Substituição Tributária - Valor Unitário Base de Cálculo do Imposto (Branco)
        public string RessarcimentoSubstTributariaValorUnitBaseCalcImposto_0869 { get; set; }
        //Valor Reduçaõ Base de Cálculo (Branco) 14
        public string ValorReducaoBaseCalculo_0883 { get; set; }
        //Produto Sped Tipo do Item (Branco)
        public int ProdutoSpedTipoItem_0897 { get; set; }
        //Código do Selo do Controle do IPI (Branco)
        public string ProdutoCodSeloControleIPI_0899 { get; set; }
        //Classe de Enquadramento do IPI (Branco)
        public string ProdutoClasseEnquadramentoIPI_0905 { get; set; }
        //Medicamento - Referência da Base Cálculo (Branco)
        public string ProdutoMedicamentoReferenciaBaseCalculo_0910 { get; set; }
        //Medicamento - Tipo de Produto (Branco)
        public string ProdutoMedicamentoTipoProduto_0911 { get; set; }
        //Medicamento - Tabela de Preço ou Preço Máximo (Branco)
        public string ProdutoMedicamentoTabelaPrecoOuPrecoMaximo_0912 { get; set; }
        //Comunicação - Código Classificação do Item (Branco)
        public string ProdutoComunicacaoCodClassificacaoItem_0926 { get; set; }
        //Comunicação - Tipo de Receita (Branco)
        public string ProdutoComunicacaoTipoReceita_0930 { get; set; }
        //Energia Elétrica - Código Classificação do Item (Branco)
        public string ProdutoEnergiaEletricaCodClassificacaoItem_0931 { get; set; }
        //Energia Elétrica - Tipo de Receita (Branco)
        public string ProdutoEnergiaEletricaTipoReceita_0935 { get; set; }
        //Veículo - Número do Chassi (Branco)
        public string ProdutoVeiculoNumeroChassi_0936 { get; set; }
        //IPI - Valor p/ Unidade Padrão de Tributação (Branco)
        public string ProdutoIpiValorUnidadePadraoTributacao_0953 { get; set; }
        //Código do Enquadramento Legal do IPI (Branco)
        public string CodEnquadramentoLegalIPI_0967 { get; set; }
        //Código do Movimento (Branco)
        public string CodMovimento_0970 { get; set; }
        //Tipo do produto - 0-Mercadoria p/ revenda,1-Matéria-prima,2-Embalagem,3-Produto em processo,4-Produto acabado,5-Subproduto,6-Produto intermediário,7-Material de uso e consumo, 8-Ativo Imobilizado, 9-Outros insumos, 10-Outras
        public int ProdutoTipoProduto_0971 { get; set; }
        //Cod. Produtos Relevantes (Branco)
        public string ProdutoCodProdutoRelevantes_0972 { get; set; }
        //Cod. SEFAZ Ref. Reg. 88 SP (Branco)
        public string ProdutoCodSefazReg88SP_0979 { get; set; }
        //Preço Unitário c/ 6 casa decimal 12
        public decimal PrecoUnit6CasaDecimais_0983 {get; set;}
        //Tipo de Prod./Serv. (Branco)
        public string ProdutoTipoProdutoServicoDiefCE_0999 { get; set; }
        //ANP - Cód. Produto Tabela 12 SIMP (Branco) 9
        public string ProdutoANPcodProdutoTabela12SIMP_1000 { get; set; }
        //Alíquota do ICMS ST (Branco) 4
        public string ICMSaliquotaST_1010 { get; set; }
        //Classe de Recolhimento de PIS/COFINS 10
        public string ProdutoClasseRecolhimentoPisCofins_1015 { get; set; }
        //Subserie vigente
        public string Subserie_1021 { get; set; }
        //Código Recolhimento de Pis/Cofins 10
        public string CodRecolhimentoPisCofinsItem_1024 { get; set; }
        //Valor do Frete
        public string ValorFrete_1030 { get; set; }
        //Valor do Seguro
        public string ValorSeguro_1044 { get; set; }
        //Registro 170 - Comunicação - 04 - Tipo de Receita
        public string ProdutoComunicacaoTipoReceitaSpedPisCofins_1058 { get; set; }
        //06-Sujeito a Subst. Trib. Pis/Cofins
        public string ProdutoSujeitoSubstTributPisCofins_1059 { get; set; }
        //07-Sempre Sujeito ao Regime Cumulativo
        public string ProdutoSujeitoRegimeCumulativo_1060 { get; set; }
        //08-Embalagem p/Direito Credito Aquisição/Venda
        public string ProdutoEmbalagemDireitoCreditoAquisicaoVenda_1061 { get; set; }
        //09-CST.PIS
        public string ProdutoCstPis_1062 { get; set; }
        //10-CST.COFINS
        public string ProdutoCstCofins_1064 { get; set; }
        //11-Natureza da Receita
        public string ProdutoNaturezaReceita_1066 { get; set; }
        //12-CFOP Saída Cupom Fiscal - Manual de Orientação do CIAT/UF
        public string ProdutoCFOPsaidaCupomFiscal_1070 { get; set; }
        //13-Bebidas Frias - Tabela (1,2,3)
        public string ProdutoBebidasFriasTabela_1074 { get; set; }
        //14-Bebidas Frias - Grupo (1-19)
        public string ProdutoBebidasFriasGrupo_1076 {get; set;}
        //15-Bebidas Frias - Marca
        public string ProdutoBebidasFriasMarca_1078 { get; set; }
        //16-Conta CTB Vendas
        public string ProdutoContaCTBvendas_1138 { get; set; }
        //17-Conta CTB Compras
        public string ProdutoContaCTBcompras_1198 { get; set; }
        //18-DI / Declaração Importação Simplificada
        public string DIsimplificada_1258 { get; set; }
        //19-Indicador Tipo de Crédito
        public int IndicatorTipoCredito_1259 { get; set; }
        //20-Cod Base Cálculo Crédito
        public int CodBaseCalculoCredito_1261 { get; set; }
        //21-PIS/COFINS Natureza do Frete Contratado
        public string PisCofinsNaturezaFreteContratado_1263 { get; set; }
        //22-PIS/COFINS-Receita
        public decimal PisCofinsReceita_1264 {get; set;}
        //23-PIS/COFINS-BC Valor
        public decimal PisCofinsBCvalor_1278 {get; set;}
        //24-Pis/Cofins -Aliquota PIS (%)
        public decimal PisCofinsAlqPisPerc_1292 { get; set; }
        //25-PIS/COFINS -Aliquota Cofins (%)
        public decimal PisCofinsAlqCofinsPerc_1300 { get; set; }
        //26-PIS/COFINS BC Quantidade (Branco)
        public string PisCofinsBCquantidade_1308 { get; set; }
        //27-Aliquota PIS -Valor (Branco) mantem o mesmo espaço em branco
        public string PisCofinsAlqPisValor_1322 { get; set; }
        //28-Aliquota COFINS-Valor (Branco)
        public string PisCofinsAlqCofinsValor_1330 { get; set; }
        //29-Valor PIS 14
        public decimal PisCofinsValorPIS_1338 {get; set;}
        //30-Valor COFINS 14
        public decimal PisCofinsValorCOFINS_1352 { get; set; }
        //31-PIS/COFINS Importação - PIS pago (Branco)
        public string PisCofinsImportacaoPISpago_1366 { get; set; }
        //32-PIS/COFINS Importação - Cofins pago (Branco)
        public string PisCofinsImportacaoCofinspaga_1380 { get; set; }
        //33-PIS/COFINS Importação - NAT / Regime Drawback (Branco)
        public string PisCofinsImportacaoNatoRegimeDrawback_1394 { get; set; }
        //Conta Contábil
        public string CodigoCTB_1414 { get; set; }
    }

    /// <summary>
    /// Product register line, with the same column convention: suffix is the start and width is the
    /// next start minus this one. Fields appear in strictly increasing column order, so a new field
    /// must go between its neighbours with both suffixes checked.
    /// </summary>
    public class SpedBelvevikProduto
    {
        /// <summary>
        /// 20 wide (0021−0001).
        /// </summary>
        public string CodigoDoProduto_0001 { get; set; }
        /// <summary>
        /// 80 wide (0101−0021).
        /// </summary>
        public string DescricaoDoProduto_0021 { get; set; }
        public string GrupoDoProduto_0101 { get; set; }
        public string UnidadeDeMedida_0103 { get; set; }
        public string CodClassificacaoFiscal_0106 { get; set; }
        public string ItemDesdobramentoDoCCF_0116 { get; set; }
        /// <summary>
        /// 5 wide (0123−0118), so the rate with its decimals has to fit in five characters.
        /// </summary>
        public decimal AliquotaICMSopInterna_0118 { get; set; }
        public string PorcentagemReducaoBaseDoICMS_0123 { get; set; }
        public string BaseCalcSubTributaria_0128 { get; set; }
        /// <summary>
        /// 5 wide (0147−0142).
        /// </summary>
        public decimal AliquotaIPI_0142 { get; set; }
        public string EspecieProdutoIN6301_0147 { get; set; }
        public string SituacaoTributaria_0149 { get; set; }
        public string CodigoMedidaPadrao_0152 { get; set; }
        public string FatorDeConversao_0154 { get; set; }
        /// <summary>
        /// 14 wide (0182−0168).
        /// </summary>
        public string CodigoEAN_0168 { get; set; }
        public string CodProdutoRelevantes_0182 { get; set; }
        public string TipoDeProduto_0189 { get; set; }
        public string CodigoDescricaoProduto_0190 { get; set; }
        public string IncentivoFiscal_0195 { get; set; }
        public string SitTributCupomFiscal_0196 { get; set; }
        public string DifBebidasTipoProfutos_0200 { get; set; }
        public string DifBebidasCodigoInsumo_0202 { get; set; }
        public string DifBebidasCapacRecipie_0205 { get; set; }
        public string DifBebidasCodSRF_0210 { get; set; }
        public string DnfCodigoDoProduto_0217 { get; set; }
        public string CodigoSEFAZ_0220 { get; set; }
        public string GrupoDoProdutoNovo_0224 { get; set; }
        /// <summary>
        /// The PIS and COFINS inventory rates are 5 wide each (0232−0227, 0237−0232).
        /// </summary>
        public decimal AliqPisRecupInventario_0227 { get; set; }
        public decimal AliqCofinsRecInventario_0232 { get; set; }
        public string PeProdepeCodApuracao_0237 { get; set; }
        public string PeProdepeIncentEntrada_0239 { get; set; }
        public string CodigoRecolhimentoPisCofins_0241 { get; set; }
        public string Reservado_0247 { get; set; }
        /// <summary>
        /// 30 wide (0307−0277).
        /// </summary>
        public string DescricaoDoGrupo_0277 { get; set; }
        public string CodigoDoGrupoPai_0307 { get; set; }
        public string GrupoDoProduto_0311 { get; set; }
        public string TareItemDaPortaria_0315 { get; set; }
        public string PorcentagemReducaoOperInterna_0320 { get; set; }
        public string SujeitoSubstituicaoTributaria_0328 { get; set; }
        public string ProdutoSpedTipoDoItem_0329 { get; set; }
        public string CodigoDoSeloDeControleIPI_0331 { get; set; }
        public string ClasseEnquadramentoDoIPI_0337 { get; set; }
        public string MedicamentoReferenciaBaseCalculo_0342 { get; set; }
        public string MedicamentoTipoDeProduto_0343 { get; set; }
        public string MedicamentoPrecoTabeladoMaximo_0344 { get; set; }
        public string ComunicacaoCodigoClassificacaoDoItem_0358 { get; set; }
        public string ProdutoComunicacaoTipoReceita_0362 { get; set; }
        public string EnergiaEletricaCodigoDeClassificacaoDoItem_0363 { get; set; }
        public string EnergiaEletricaTipoDeReceita_0367 { get; set; }
        public string VeiculoNumeroDoChassi_0368 { get; set; }
        public string IpiValorporUnidadePadraoDeTributacao_0385 { get; set; }
        public string CodigoEX_0399 { get; set; }
        public string TipoProduto_0403 { get; set; }
        public string ProdutoTipoProdutoServico_0404 { get; set; }
        public string AnpCodigoDeProduto_0405 { get; set; }
        /// <summary>
        /// 60 wide (0475−0415), the same width as the sales and purchase accounts at 0555 and 0615.
        /// </summary>
        public string ContaCTB_0415 { get; set; }
        public string ComunicacaoTipoReceitaSpedPisCofins_0475 { get; set; }
        public string ProdutoSujeitoSubTribPisCofins_0476 { get; set; }
        public string ProdutoSempreSujRegimeCumulativo_0477 { get; set; }
        public string EmbalagemDireitoCreditoAquisicaoVenda_0478 { get; set; }
        public string CstPis_0479 { get; set; }
        public string CstCofins_0481 { get; set; }
        public string NaturezaDaReceita_0483 { get; set; }
        public string CfopSaidaCuponFiscal_0487 { get; set; }
        public string BebidasFriasTabela_0491 { get; set; }
        public string BebidasFriasCupon_0493 { get; set; }
        public string BabidasFriasMarca_0495 { get; set; }
        public string ContaCTBvendas_0555 { get; set; }
        public string ContaCTBcompra_0615 { get; set; }
    }
}
