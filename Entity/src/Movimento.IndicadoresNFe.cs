/*
 * Derives the fiscal indicators, totals and received amounts used when a Movimento is emitted as
 * an electronic document, computing each one on demand from the movement's products, financial
 * entries, client and active document model. Most indicators read Dados_NFe, which picks one of
 * five document records by setTipo_NFe_Emissao, so changing that selector changes what every
 * Modelo and Finalidade check sees. The indicators chain: getIndIEDest feeds getIndFinal, both
 * feed checkExigePartilhaICMS and checkExigeICMSUFDest, and getInd_Presencial feeds
 * nfeExigeDestinatario and getFrete_TipoNF. calcTotais rebuilds the header totals from item
 * values, and corrigeComissaoDeItem adjusts one item's commission against its group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Extensions;
using Util.Exceptions;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using Entity.Enumerators;

namespace Entity
{
	public partial class Movimento : ICloneable
	{
		/// <summary>
		/// Divides by Movimento_Mesa.Qtde_Pessoas: Total_Final once the movement is Efetivado,
		/// otherwise getValorRestanteVenda. Example: Total_Final 90 with Qtde_Pessoas 3 gives 30; a
		/// count that is not greater than zero returns 0 instead of dividing by zero.
		/// </summary>
		public decimal getValor_Por_Pessoa
		{
			get
			{
				return (Movimento_Mesa.Qtde_Pessoas.isGreaterThanZero()) ? ((Efetivado) ? Total_Final : getValorRestanteVenda) / Movimento_Mesa.Qtde_Pessoas : 0;
            }
		}
		/// <summary>
		/// Routes both reads and writes to one of five document records chosen by
		/// setTipo_NFe_Emissao; any value other than NFCe, MDFE, CFe or NFSe falls through to NFe.
		/// A record set under one selector value is not what this property returns after the
		/// selector changes.
		/// </summary>
		public Movimento_NFe Dados_NFe
		{
            get
            {
                if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFCe)
                    return NFCe;
                else if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.MDFE)
                    return MDFe;
                else if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.CFe)
                    return CFe;
                else if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFSe)
                    return NFSe;
                else
                    return NFe;
            }
            set
            {
                if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFCe)
                    NFCe = value;
                else if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.MDFE)
                    MDFe = value;
                else if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.CFe)
                    CFe = value;
                else if (setTipo_NFe_Emissao == Movimento_NFe.MODELO.NFSe)
                    NFSe = value;
                else NFe = value;
            }
		}
		/// <summary>
		/// Precedence matters: any Recebido_Cheques, Recebido_Parcelamento or Recebido_Cartao
		/// amount yields "1" even when cash was also received, so 50 in cash plus 50 by card gives
		/// "1"; cash alone gives "0"; none of the four gives "2".
		/// </summary>
		public string getIndPag
		{
			get
			{
                if ((Recebido_Cheques > 0 || Recebido_Parcelamento > 0) || Recebido_Cartao > 0)
                    return "1";
				else if(Recebido_Dinheiro > 0)
                    return "0";
                else
                    return "2";
			}
			private set { }
		}

		/// <summary>
		/// A non-contributor recipient yields consumer final regardless of model; otherwise the NFe
		/// model yields NORMAL and every other model yields consumer final. Because it reads
		/// getIndIEDest, it inherits that property's NFCe and "EX" rules.
		/// </summary>
		public int getIndFinal
		{
			get	
			{
				if(getIndIEDest == (int) Movimento.INDICADOR_IE.NAO_CONTRIBUINTE)
					return (int) Movimento.INDICADOR_FINAL.CONSUMIDOR_FINAL;
				else if(this.Dados_NFe.Modelo == Movimento_NFe.MODELO.NFe.toInt())
					return (int) INDICADOR_FINAL.NORMAL;
				else return (int) INDICADOR_FINAL.CONSUMIDOR_FINAL;
			}
		}

        public int getIdDest()
        {
            // Counts as intrastate when the client's UF matches the logged-in Filial's UF ignoring
            // case, when the model is NFCe, when every item in ProdutosOnlyEntradaSaida has a CFOP
            // starting with "5" (an empty list also passes All), or when UF is "EX" with
            // Codigo__Pais "1058"; && binds tighter than ||, so that last pair is its own
            // alternative.
            bool isProdutosTodosCfop5 = (Cli_For.UF.ToUpper().Equals(Login.get.Filial.UF.ToUpper()) ||
                Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt()) ||
                ProdutosOnlyEntradaSaida.All(i => i.CFOP.ToString().StartsWith("5"))) ||
                Cli_For.UF.Equals("EX") && Cli_For.Pais.Codigo__Pais.Equals("1058");

            if (isProdutosTodosCfop5)
            {
                return LOCAL_DESTINO.INTERNA.toInt();
            }
            else if (Cli_For.UF.Equals("EX") && !Cli_For.Pais.Codigo__Pais.Equals("1058"))
            {
                // Reached only when no intrastate condition held; "EX" with any other country code
                // is exterior and every remaining case is interstate. The "EX" comparisons are
                // case-sensitive, unlike the UF match above.
                return LOCAL_DESTINO.EXTERIOR.toInt();
            }
            return LOCAL_DESTINO.INTERESTADUAL.toInt();
        }

        public int getIndIEDest
        {
			get
			{
                // NFCe documents, "EX" clients and "F" clients with an empty InscricaoEstadualPf
                // are forced to non-contributor; every other case defers to
                // Cli_For.getTipo_IE__NFe.
                if ((Dados_NFe.Modelo == Movimento_NFe.MODELO.NFCe.toInt()) || Cli_For.UF.Equals("EX") ||
                (Cli_For.FisicaJuridica.Equals("F") && Cli_For.InscricaoEstadualPf.isEmpty()))
                {
                    return (int)INDICADOR_IE.NAO_CONTRIBUINTE;
                }
                else
                {
                    return Cli_For.getTipo_IE__NFe;
                }
			}
		}

		/// <summary>
		/// Only NFCe and CFe can omit the recipient; every other model returns true. The checks run
		/// in order, so a delivery without CPF returns false before the home-delivery rule is
		/// reached, and home delivery returns true even with an empty document.
		/// </summary>
		public bool nfeExigeDestinatario()
		{
			if (setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFCe) ||
                setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.CFe))
			{
                if (isDeliverySemCpf())
                    return false;
                else if (getInd_Presencial.Equals(INDICADOR_PRESENCIAL.ENTREGA_DOMICILIO.toInt()))
					return true;
				else if (string.IsNullOrEmpty(Cli_For.getFormatCNPJ)) return false;
				else
				{
					// A formatted document made only of zeros, 11 digits for "F" or 14 for "J",
					// counts as no recipient; a non-empty document with any other FisicaJuridica
					// value requires one.
					if (Cli_For.FisicaJuridica.Equals("F"))
					{
						if (Cli_For.getFormatCNPJ.Equals("00000000000")) return false;
						else return true;
					}
					else if (Cli_For.FisicaJuridica.Equals("J"))
					{
						if (Cli_For.getFormatCNPJ.Equals("00000000000000")) return false;
						else return true;
					}
					else return true;
				}
			}
			else
				return true;
        }

        /// <summary>
        /// For NFCe and CFe the name must still be non-empty after toNFeRemoveEspeciais, so a name
        /// made only of removed characters returns false; other models return true.
        /// </summary>
        public bool nfeExigeDestinatarioNome()
        {
            return
                (setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.NFCe) || setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.CFe)) ?
                !StringExtension.isEmpty(Cli_For.Nome.toNFeRemoveEspeciais()) :
                true;
        }

		/// <summary>
		/// Falls back to Ide when Sequencia is zero: Sequencia 0 with Ide 7 gives "7", Sequencia 12
		/// gives "12". The private setter discards writes.
		/// </summary>
		public string getSeqOrIde
		{
			get
			{
                return (Sequencia == 0) ? Ide.ToString() : Sequencia.ToString();
			}
			private set { }
		}

		/// <summary>
		/// Adds FormaPagamentoTotalJuros and the Comissao of items flagged SomaComissao to
		/// Valor_Outro. Example: Valor_Outro 5, juros 2 and flagged commissions of 1.50 give 8.50.
		/// </summary>
		public decimal getValorOutro
		{
			get
			{
				return Valor_Outro
                + FormaPagamentoTotalJuros
                + ProdutosOnlyEntradaSaida.Where(i => i.SomaComissao).Sum(i => i.Comissao);
            }
		}

        /// <summary>
        /// For a delivery without CPF the freight is carried inside this value, adding
        /// getValor_Frete to getValorOutro.
        /// </summary>
        public decimal getValorOutroNfe
        {
			get
			{
                return isDeliverySemCpf() ? (getValorOutro + getValor_Frete) : getValorOutro;
            }
        }

		/// <summary>
		/// Same fallback as getSeqOrIde, but converts Ide with the toString extension rather than
		/// ToString.
		/// </summary>
		public string getSeqOrIdeCompress
		{
			get
			{
                return (Sequencia == 0) ? Ide.toString() : Sequencia.ToString();
			}
			private set { }
		}

        /// <summary>
        /// Prefixes Id with an asterisk, so Id 42 gives "*42".
        /// </summary>
        public string getIdCompress
        {
            get
            {
                return String.Format("*{0}", this.Id);
            }
            private set { }
        }

        /// <summary>
        /// Returns OperacaoSemIntermediador for every movement, independent of its state.
        /// </summary>
        public int getIndIntermediador()
        {
            return Enumerators.MovimentoEnumerators.IndicadorIntermediadorDfe.OperacaoSemIntermediador.toInt();
        }

        /// <summary>
        /// ENTREGA_DOMICILIO needs all four: isNotDeliverySemCpf, a Frete_Tipo other than
        /// SEM_FRETE, a positive Valor_Frete and the NFCe model; failing any one gives PRESENCIAL.
        /// </summary>
        public int getInd_Presencial
        {
			get
			{
                return isNotDeliverySemCpf()
                && !Frete_Tipo.Equals(TIPO_FRETE.SEM_FRETE.toInt())
                && Valor_Frete > 0
                && Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt()) ?
                    (int)INDICADOR_PRESENCIAL.ENTREGA_DOMICILIO :
                    (int)INDICADOR_PRESENCIAL.PRESENCIAL;
			}
		}

		/// <summary>
		/// A new list of four presence codes is built on each call.
		/// </summary>
		public List<int> obrigaIndicadorIntemediador()
		{
			return new List<int>() {
                INDICADOR_PRESENCIAL.ENTREGA_DOMICILIO.toInt(),
                INDICADOR_PRESENCIAL.NAO_PRESENCIAL_INTERNET.toInt(),
				INDICADOR_PRESENCIAL.NAO_PRESENCIAL_TELEATENDIMENTO.toInt(),
                INDICADOR_PRESENCIAL.NAO_PRESENCIAL_OUTROS.toInt()
            };
		}

		/// <summary>
		/// An NFCe whose presence indicator is PRESENCIAL reports SEM_FRETE whatever Frete_Tipo
		/// holds; other cases pass Frete_Tipo through.
		/// </summary>
		public int getFrete_TipoNF
		{
			get
			{
                return this.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt()) && this.getInd_Presencial.Equals(INDICADOR_PRESENCIAL.PRESENCIAL.toInt()) ?
                    TIPO_FRETE.SEM_FRETE.toInt() :
					Frete_Tipo;
			}
		}

		/// <summary>
		/// Since getIndFinal already returns consumer final for every non-contributor, this is true
		/// exactly when getIdDest is interstate and getIndIEDest is non-contributor.
		/// </summary>
		public bool checkExigePartilhaICMS()
		{
            return getIdDest().Equals(LOCAL_DESTINO.INTERESTADUAL.toInt()) &&
				isConsumidorFinal() &&
				getIndIEDest.Equals(INDICADOR_IE.NAO_CONTRIBUINTE.toInt());
		}

		public bool isConsumidorFinal()
		{
			return getIndFinal.Equals(INDICADOR_FINAL.CONSUMIDOR_FINAL.toInt());
        }

		public bool checkExigeICMSUFDest()
        {
            // CProdANP values that keep a COMBUSTIVEL item from triggering the fuel condition
            // below; the list is rebuilt on each call.
            var listCodANP = new List<string>()
            {
               "820101001",
               "820101010",
               "810102001",
               "810102004",
               "810102002",
               "810102003",
               "810101002",
               "810101001",
               "810101003",
               "220101003",
               "220101004",
               "220101002",
               "220101001",
               "220101005",
               "220101006",
               "560101001"
            };

			// If any condition in the group holds (INTERNA or EXTERIOR destination, NORMAL final
			// indicator, CONTRIBUINTE_ICMS or CONTRIBUINTE_ISENTO, or a COMBUSTIVEL item whose
			// CProdANP is not listed), the flag is true only for a DEVOLUCAO with a
			// CONTRIBUINTE_ISENTO recipient; if none holds it is true. The fuel check scans
			// Produtos, while the checks below scan ProdutosOnlyEntradaSaida.
			bool exigeICMSUFDest = (getIdDest().Equals(LOCAL_DESTINO.INTERNA.toInt()) ||
				getIdDest().Equals(LOCAL_DESTINO.EXTERIOR.toInt()) ||
				getIndFinal.Equals(INDICADOR_FINAL.NORMAL.toInt()) ||
				getIndIEDest.Equals(INDICADOR_IE.CONTRIBUINTE_ICMS.toInt()) ||
				getIndIEDest.Equals(INDICADOR_IE.CONTRIBUINTE_ISENTO.toInt()) ||
                Produtos.Any(i => i.Produto.Produto_Especifico.Equals(Produto.PRODUTO_ESPECIFICO.COMBUSTIVEL.toInt())
                            && !listCodANP.Contains(i.Produto.CProdANP))) ?
                (Dados_NFe.Finalidade.Equals(Movimento_NFe.FINALIDADE.DEVOLUCAO.toInt()) &&
				getIndIEDest.Equals(INDICADOR_IE.CONTRIBUINTE_ISENTO.toInt())) :
                true;

            // When the flag is false, items marked AlteradoXml still make the result true if any
            // of the eight recipient-state fields is positive, or, with all eight zero, if any
            // vICMSUFRemet is positive; with no AlteradoXml item the result is false.
            if (!exigeICMSUFDest)
            {
                if (ProdutosOnlyEntradaSaida.Any(i => i.AlteradoXml))
                {
                    if (!ProdutosOnlyEntradaSaida.Any(i => i.vBCUFDest.isGreaterThanZero()) &&
                        !ProdutosOnlyEntradaSaida.Any(i => i.vBCFCPUFDest.isGreaterThanZero()) &&
                        !ProdutosOnlyEntradaSaida.Any(i => i.pFCPUFDest.isGreaterThanZero()) &&
                        !ProdutosOnlyEntradaSaida.Any(i => i.pICMSUFDest.isGreaterThanZero()) &&
                        !ProdutosOnlyEntradaSaida.Any(i => i.pICMSInter.isGreaterThanZero()) &&
                        !ProdutosOnlyEntradaSaida.Any(i => i.pICMSInterPart.isGreaterThanZero()) &&
                        !ProdutosOnlyEntradaSaida.Any(i => i.vFCPUFDest.isGreaterThanZero()) &&
                        !ProdutosOnlyEntradaSaida.Any(i => i.vICMSUFDest.isGreaterThanZero()))
                    {
                        return ProdutosOnlyEntradaSaida.Any(i => i.vICMSUFRemet.isGreaterThanZero());
                    }
                    return true;
                }
                return false;
			}
			return true;
		}

		public bool checkExigeImpostoDevol()
		{
			// True only for a DEVOLUCAO on the NFe model whose Valor_IPI summed over all Produtos
			// is positive.
			return Dados_NFe.Finalidade.Equals(Movimento_NFe.FINALIDADE.DEVOLUCAO.toInt()) &&
					Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFe.toInt()) &&
					Produtos.Sum(i => i.Valor_IPI) > 0;
		}

		/// <summary>
		/// For NFCe and CFe the result is whether the client's EnderecoPrincipal passes
		/// isValidaEnderecoNFe; other models return true.
		/// </summary>
		public bool nfeExigeEndereco()
		{
			return (isNfce() || isCfe()) ?
                Cli_For.EnderecoPrincipal.isValidaEnderecoNFe() :
				true;
		}

		/// <summary>
		/// Every accumulated total is zeroed first, so repeated calls do not double count.
		/// Valor_Frete is reset and summed only when Frete_Tipo is not SEM_FRETE; with SEM_FRETE
		/// its current value is kept.
		/// </summary>
		public void calcTotais()
		{
			Total_Produtos = Total_Desconto = Total_Final = Base_ICMS = Valor_ICMS =
			Base_ICMS_ST = Valor_ICMS_ST = Valor_ICMS_Desonerado = Valor_PIS = Valor_COFINS = Base_PIS =
			Base_COFINS = Valor_Outro = FormaPagamentoTotalDesconto = FormaPagamentoTotalJuros = Valor_Seguro =
            vFCP = vFCPST = vFCPSTRet = Base_IPI = Valor_IPI = Valor_Aprox_Trib = ValorAproximadoTributosEstadual = ValorAproximadoTributosMunicipal =
            Total_Comissao = Total_Promocao = 0;

			if (!Frete_Tipo.Equals(TIPO_FRETE.SEM_FRETE.toInt())) Valor_Frete = 0;

			// Most amounts are rounded per item to two places, midpoint away from zero, before
			// summing, so two items of 0.005 total 0.02 rather than 0.01; Valor_PIS, Valor_COFINS,
			// Valor_Outro, the FormaPagamento values, Valor_Seguro and the FCP values are summed
			// unrounded, while vICMSDeson, Base_IPI and Valor_IPI go through getRound.
			foreach (Movimento_Produto p in ProdutosOnlyEntradaSaida)
			{
				Total_Produtos			+= Math.Round(p.Valor_Total, 2, MidpointRounding.AwayFromZero);
				Total_Comissao			+= Math.Round(p.Comissao, 2, MidpointRounding.AwayFromZero);
				Total_Desconto			+= Math.Round(p.Desc_Valor, 2, MidpointRounding.AwayFromZero);
				Total_Promocao			+= Math.Round(p.Valor_Promocao, 2, MidpointRounding.AwayFromZero);
				Base_ICMS				+= Math.Round(p.Base_ICMS, 2, MidpointRounding.AwayFromZero);
				Valor_ICMS				+= Math.Round(p.Valor_ICMS, 2, MidpointRounding.AwayFromZero);
				Base_ICMS_ST			+= Math.Round(p.Base_ICMS_ST, 2, MidpointRounding.AwayFromZero);
				Valor_ICMS_ST			+= Math.Round(p.Valor_ICMS_ST, 2, MidpointRounding.AwayFromZero);
				Valor_ICMS_Desonerado	+= p.vICMSDeson.getRound();
				Valor_PIS				+= p.Valor_PIS;
				Valor_COFINS			+= p.Valor_COFINS;
				Base_PIS				+= Math.Round(p.Base_PIS, 2, MidpointRounding.AwayFromZero);
				Base_COFINS				+= Math.Round(p.Base_COFINS, 2, MidpointRounding.AwayFromZero);
				Valor_Outro				+= p.Valor_Outro;
				FormaPagamentoTotalDesconto += p.FormaPagamentoDesconto;
				FormaPagamentoTotalJuros += p.FormaPagamentoJuros;
				Valor_Seguro			+= p.Valor_Seguro;
                vFCP					+= p.vFCP;
				vFCPST					+= p.vFCPST;
				vFCPSTRet				+= p.vFCPSTRet;
				Base_IPI				+= p.Base_IPI.getRound();
				Valor_IPI				+= p.Valor_IPI.getRound();
				Valor_Aprox_Trib		+= Math.Round(p.Valor_Aprox_Trib, 2, MidpointRounding.AwayFromZero);
				ValorAproximadoTributosEstadual += Math.Round(p.ValorAproximadoTributosEstadual, 2, MidpointRounding.AwayFromZero);
				ValorAproximadoTributosMunicipal += Math.Round(p.ValorAproximadoTributosMunicipal, 2, MidpointRounding.AwayFromZero);
				if (!Frete_Tipo.Equals(TIPO_FRETE.SEM_FRETE.toInt()))
					Valor_Frete += Math.Round(p.Valor_Frete, 2, MidpointRounding.AwayFromZero);

                Total_Final += Math.Round(p.Valor_Final, 2, MidpointRounding.AwayFromZero);
                // Items flagged SomaComissao also add their rounded Comissao into Total_Produtos,
                // besides its inclusion in Total_Comissao.
                if (p.SomaComissao)
                    Total_Produtos += Math.Round(p.Comissao, 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Checks run in order and the first failure throws ExceptionFP with its message: Insumo
        /// unless permiteInsumo, Produto_Couvert unless forcarVendaDeCouvert, then a grade product
        /// needs a selected grade while any other product needs a Vendedor.Codigo other than zero,
        /// and finally a MESCLADA table rejects the item.
        /// </summary>
        public void isValidAddItem(Movimento_Produto item, bool forcarVendaDeCouvert, bool permiteInsumo = false)
        {
            if (!permiteInsumo && item.Produto.Insumo)
                throw new ExceptionFP("Não é permitido a venda de insumos!");
            if (!forcarVendaDeCouvert && item.Produto.Produto_Couvert)
                throw new ExceptionFP("Não é permitido a venda de produtos marcados como couvert!");

            if (item.Produto.isGrade())
            {
                if (item.Produto.SelectedGrade.Ide.isEmpty())
                    throw new ExceptionFP("Selecione uma grade para o produto, pressione SetaCima no código.");
            }
            else
            {
                if (item.Vendedor.Codigo == 0)
                    throw new ExceptionFP("Vendedor no item é obrigatório");
            }

            if (Movimento_Mesa.StatusMesa.Equals(Movimento_Mesa.STATUS_MESA.MESCLADA.toInt()))
                throw new ExceptionFP(MOVIMENTO_MESCLADO);
        }

        /// <summary>
        /// Does nothing unless Operacao.Comissao is set. For NAO_DEFINIDO and FIXA types it groups
        /// the ProdutosOnlyEntradaSaida items sharing the item's commission rule, computes the
        /// group's expected commission truncated to two places, and adds the whole difference from
        /// the group's current sum to this one item.
        /// </summary>
        public void corrigeComissaoDeItem(Movimento_Produto item)
        {
            if (Operacao.Comissao)
            {
                if (item.Produto.Tipo_Comissao.Equals(Produto.TIPO_COMISSAO.NAO_DEFINIDO.toInt()))
                {
                    decimal totalComissao = ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(item.Produto.Tipo_Comissao) &&
                                                                        i.Vendedor.ComissaoVenda.Equals(item.Vendedor.ComissaoVenda))
                                                                        .Sum(i => i.Comissao);
                    decimal valorBaseComissao = ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(item.Produto.Tipo_Comissao) &&
                                                                             i.Vendedor.ComissaoVenda.Equals(item.Vendedor.ComissaoVenda) &&
                                                                             i.Comissao > 0)
                                                                             .Sum(i => i.Valor_Total);
                    decimal valorBaseComissaoDesc = ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(item.Produto.Tipo_Comissao) &&
                                                                             i.Vendedor.ComissaoVenda.Equals(item.Vendedor.ComissaoVenda) &&
                                                                             i.Comissao > 0)
                                                                             .Sum(i => i.getValorDescontoTotal);
                    // The NAO_DEFINIDO group shares Tipo_Comissao and the Vendedor's
                    // ComissaoVenda; only items already carrying a commission form the base.
                    // Example: base 100.00, no discount, rate 3.333 gives 3.333, truncated to
                    // 3.33; if the group's commissions sum to 3.32, this item gains 0.01.
                    decimal valorFinalComissao = (valorBaseComissao - valorBaseComissaoDesc) * (item.Vendedor.ComissaoVenda / 100);

                    if (valorFinalComissao.truncaEmDuasCasas() != totalComissao)
                    {
                        item.Comissao += valorFinalComissao.truncaEmDuasCasas() - totalComissao;
                        // Valor_Final is rebuilt from getTotal_Com_Impostos so the changed
                        // commission is reflected, adding Comissao back only when SomaComissao is
                        // set.
                        item.Valor_Final = item.getTotal_Com_Impostos;
                        if (item.SomaComissao)
                            item.Valor_Final += item.Comissao;
                    }
                }
                else if (item.Produto.Tipo_Comissao.Equals(Produto.TIPO_COMISSAO.FIXA.toInt()))
                {
                    decimal totalComissao = ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(item.Produto.Tipo_Comissao) &&
                                                                            i.Produto.Comissao_Perc.Equals(item.Produto.Comissao_Perc) &&
                                                                            i.Produto.Comissao_Valor.Equals(item.Produto.Comissao_Valor))
                                                                            .Sum(i => i.Comissao);
                    decimal valorBaseComissao = ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(item.Produto.Tipo_Comissao) &&
                                                                             i.Produto.Comissao_Perc.Equals(item.Produto.Comissao_Perc) &&
                                                                             i.Produto.Comissao_Valor.Equals(item.Produto.Comissao_Valor) &&
                                                                             i.Comissao > 0)
                                                                             .Sum(i => i.Valor_Total);
                    // The FIXA group shares type, Comissao_Perc and Comissao_Valor; expected is
                    // Comissao_Perc of the base of items with commission plus Comissao_Valor times
                    // Qtde over the whole group, e.g. base 200 at 2 percent plus 3 units at 1.00
                    // gives 7.00.
                    decimal valorBaseComissao2 = (valorBaseComissao * (item.Produto.Comissao_Perc / 100)) +
                        ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo_Comissao.Equals(item.Produto.Tipo_Comissao) &&
                                                        i.Produto.Comissao_Perc.Equals(item.Produto.Comissao_Perc) &&
                                                        i.Produto.Comissao_Valor.Equals(item.Produto.Comissao_Valor))
                                                        .Sum(i => i.Produto.Comissao_Valor * i.Qtde);

                    if (valorBaseComissao2.truncaEmDuasCasas() != totalComissao)
                    {
                        item.Comissao += valorBaseComissao2.truncaEmDuasCasas() - totalComissao;
                        item.Valor_Final = item.getTotal_Com_Impostos;
                        if (item.SomaComissao)
                            item.Valor_Final += item.Comissao;
                    }
                }
            }
        }

        /// <summary>
        /// A Recebedor with a non-empty Ide takes precedence over Cli_For.
        /// </summary>
        public string getRecebedorOrClienteCnpj()
        {
            return this.Recebedor.Ide.isNotEmpty() ?
                this.Recebedor.Cnpj :
                this.Cli_For.CNPJ;
        }

        /// <summary>
        /// Uses the same Recebedor-over-Cli_For precedence as getRecebedorOrClienteCnpj.
        /// </summary>
        public bool isRecebedorOrClienteJuridica()
        {
            return this.Recebedor.Ide.isNotEmpty() ?
                this.Recebedor.isTipoJuridica() :
                this.Cli_For.isTipoJuridica();
        }

        /// <summary>
        /// Renumbers items from 1 in enumeration order, so the numbering has no gaps after items
        /// leave ProdutosOnlyEntradaSaida.
        /// </summary>
        public void recalculeLinhas_Produtos()
        {
            int index = 0;
            foreach (Movimento_Produto item in ProdutosOnlyEntradaSaida)
            {
                item.Linha = ++index;
            }
        }

        /// <summary>
        /// Same 1-based renumbering for FinanceiroOnlyAtivos.
        /// </summary>
        public void recalculeLinhas_Financeiros()
        {
            int index = 0;
            foreach (Movimento_Financeiro item in FinanceiroOnlyAtivos)
            {
                item.Linha = ++index;
            }
        }

        /// <summary>
        /// Cli_For.Frete_Valor plus Frete_Perc of the Total_Liquido of items not AlteradoXml,
        /// rounded to two places. Example: Frete_Valor 10, Total_Liquido 200 and Frete_Perc 5 give
        /// 20.00.
        /// </summary>
        public decimal calcValorFreteCliente()
        {
            return (Math.Round((Cli_For.Frete_Valor + (ProdutosOnlyEntradaSaida.Where(i => !i.AlteradoXml).Sum(i => i.Total_Liquido) * Cli_For.Frete_Perc / 100)), 2, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Leaves out entries that are troco or marked to generate credit.
        /// </summary>
        public decimal Recebido_Total
        {
            get 
            { 
                return FinanceiroOnlyAtivos.Where(i => i.isNotTroco() && i.isNotGerarCredito()).Sum(i => i.Valor); 
            }
        }

        /// <summary>
        /// Keeps credit-generating entries, excluding only entries of Tipo "R".
        /// </summary>
        public decimal Recebido_Total_Com_Geracao_Credito
        {
            get 
            { 
                return FinanceiroOnlyAtivos.Where(i => !i.Tipo.Equals("R")).Sum(i => i.Valor); 
            }
        }

        /// <summary>
        /// Excludes only entries where isCreditoTroca holds; troco entries stay counted.
        /// </summary>
        public decimal RecebidoTotalWithoutTroca
        {
            get { return FinanceiroOnlyAtivos.Where(i => !i.isCreditoTroca()).Sum(i => i.Valor); }
        }

        /// <summary>
        /// Excludes entries that are isCreditoTroca, troco, troco entrada or devolve dinheiro.
        /// </summary>
        public decimal RecebidoTotalWithoutTrocaAndTroco
        {
            get
            {
                return FinanceiroOnlyAtivos.Where(i => i.isNotCreditoTroca() &&
                    i.isNotTroco() &&
                    i.isNotTrocoEntrada() &&
                    i.isNotDevolveDinheiro())
                .Sum(i => i.Valor);
            }
        }

        /// <summary>
        /// Excludes entries whose Tipo equals the TROCO description, then adds
        /// getTroca__Total_Final.
        /// </summary>
        public decimal RecebidoTotalWithoutTroco
        {
            get { return FinanceiroOnlyAtivos.Where(i => !i.Tipo.Equals(Movimento_Financeiro.TIPO.TROCO.toStringDescription())).Sum(i => i.Valor) + getTroca__Total_Final; }
        }

        /// <summary>
        /// Sums only active entries of Tipo "D"; getIndPag reads this total for its "0" case.
        /// </summary>
        public decimal Recebido_Dinheiro
        {
            get
            {
                decimal retorno = 0;
                foreach (Movimento_Financeiro p1 in FinanceiroOnlyAtivos)
                {
                    if (p1.Tipo.Equals("D"))
                        retorno += p1.Valor;
                }
                return retorno;
            }
        }
	}
}
