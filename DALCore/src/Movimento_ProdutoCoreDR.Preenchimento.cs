/*
 * Turns the current row of a SqlDataReader into a Movimento_Produto entity for the DataRecord base
 * class. fill copies the row's own columns one property at a time through typed reader extensions.
 * fillJoin starts from fill and then has the nested record objects read their own columns from the
 * same joined row, to attach the related product, grade, seller and composition objects. Neither
 * method advances the reader, so the caller must position it on a row before either is called.
 */
using System.Data.SqlClient;
using Util;
using Entity;
using DALCore.Databases;
using Util.Extensions;

namespace DALCore.DataRecords
{
	public partial class Movimento_ProdutoCoreDR : DataRecord<Movimento_Produto>
	{

		/// <summary>
		/// Builds a new entity from the reader's current row and returns it without keeping it or
		/// changing shared state. Each property is set by passing this record's like-named member
		/// to the helper matching the property's type: toGuid, toString, toInt, toDecimal, toBool
		/// or toDateTime. Adding a column to the entity therefore needs a matching member here and
		/// a line in this method.
		/// </summary>
		override public Entity.Movimento_Produto fill(SqlDataReader dr)
		{
			// A fresh instance per call, so fillJoin and any list-building caller get a separate
			// object for each row.
			Entity.Movimento_Produto i = new Entity.Movimento_Produto();
			// The Guid identity is read first, but the order of these assignments carries no
			// meaning, since each reads its own column independently.
			i.Ide = dr.toGuid(Ide);
			i.Tipo = dr.toString(Tipo);
			i.Filial__Codigo = dr.toInt(Filial__Codigo);
			i.Sequencia = dr.toInt(Sequencia);
			i.Movimento__Ide = dr.toGuid(Movimento__Ide);
			i.Linha = dr.toInt(Linha);
			i.Produto__Codigo = dr.toString(Produto__Codigo);
			// Quantities and money go through toDecimal rather than double, which keeps exact
			// decimal cents from the database.
			i.Qtde = dr.toDecimal(Qtde);
			i.Valor_Unit = dr.toDecimal(Valor_Unit);
			i.Valor_Total = dr.toDecimal(Valor_Total);
			i.Desc_Valor = dr.toDecimal(Desc_Valor);
			// Values are copied as stored and nothing is recomputed here. A row with Valor_Total
			// 100 and Desc_Valor 10 yields whatever Valor_Final holds, not a derived 90.
			i.Valor_Final = dr.toDecimal(Valor_Final);
			i.Base_ICMS = dr.toDecimal(Base_ICMS);
			i.Valor_ICMS = dr.toDecimal(Valor_ICMS);
			i.Base_ICMS_ST = dr.toDecimal(Base_ICMS_ST);
			i.Valor_ICMS_ST = dr.toDecimal(Valor_ICMS_ST);
			i.Valor_PIS = dr.toDecimal(Valor_PIS);
			i.Valor_COFINS = dr.toDecimal(Valor_COFINS);
			i.Valor_Aprox_Trib = dr.toDecimal(Valor_Aprox_Trib);
			i.ICMS_CST = dr.toString(ICMS_CST);
			i.PIS_COFINS_ST = dr.toString(PIS_COFINS_ST);
			// CFOP and CFOP_Original are read as int, while the CST-style codes such as ICMS_CST
			// are read as strings. The helper must match the entity property's type when either
			// side changes.
			i.CFOP = dr.toInt(CFOP);
			i.CFOP_Original = dr.toInt(CFOP_Original);
			i.Total_Custo = dr.toDecimal(Total_Custo);
			i.ICMS_Perc = dr.toDecimal(ICMS_Perc);
			i.Perc_Cred_ICMS = dr.toDecimal(Perc_Cred_ICMS);
			i.Valor_Cred_ICMS = dr.toDecimal(Valor_Cred_ICMS);
			i.ICMS_BCST_MVA = dr.toDecimal(ICMS_BCST_MVA);
			i.ICMS_Perc_ST = dr.toDecimal(ICMS_Perc_ST);
			i.Valor_Frete = dr.toDecimal(Valor_Frete);
			i.Valor_Seguro = dr.toDecimal(Valor_Seguro);
			i.Valor_Outro = dr.toDecimal(Valor_Outro);
			i.Base_IPI = dr.toDecimal(Base_IPI);
			i.Valor_IPI = dr.toDecimal(Valor_IPI);
			i.Base_PIS = dr.toDecimal(Base_PIS);
			i.Base_COFINS = dr.toDecimal(Base_COFINS);
			i.Produto__Tipo = dr.toString(Produto__Tipo);
			i.Produto__Codigo_Grade = dr.toString(Produto__Codigo_Grade);
			i.Produto__Tamanho = dr.toInt(Produto__Tamanho);
			i.Produto__Cor = dr.toInt(Produto__Cor);
			i.Comissao = dr.toDecimal(Comissao);
			i.Complemento = dr.toString(Complemento);
			i.vBCUFDest = dr.toDecimal(vBCUFDest);
			i.vBCFCPUFDest = dr.toDecimal(vBCFCPUFDest);
			i.pFCPUFDest = dr.toDecimal(pFCPUFDest);
			i.pICMSUFDest = dr.toDecimal(pICMSUFDest);
			i.pICMSInter = dr.toDecimal(pICMSInter);
			i.pICMSInterPart = dr.toDecimal(pICMSInterPart);
			i.vFCPUFDest = dr.toDecimal(vFCPUFDest);
			i.vICMSUFDest = dr.toDecimal(vICMSUFDest);
			i.vICMSUFRemet = dr.toDecimal(vICMSUFRemet);
			i.Relacionado__Ide = dr.toGuid(Relacionado__Ide);
			i.Tabela_Preco__Ide = dr.toGuid(Tabela_Preco__Ide);
			i.Vendedor__Codigo = dr.toInt(Vendedor__Codigo);
			// Flag columns come through toBool, and how a database null maps is left to that
			// extension.
			i.SomaComissao = dr.toBool(SomaComissao);
			// Timestamps use toDateTime. Whether a missing date becomes null or a default value
			// depends on the entity property's type and on that helper.
			i.Cancelado_Data = dr.toDateTime(Cancelado_Data);
			i.Cancelado_Funcionario = dr.toInt(Cancelado_Funcionario);
			i.Cancelado_Comentario = dr.toString(Cancelado_Comentario);
			i.Save_Machine_Name = dr.toString(Save_Machine_Name);
			i.Save_Versao = dr.toString(Save_Versao);
			i.Impressao_Data = dr.toDateTime(Impressao_Data);
			i.Impressao_Por = dr.toInt(Impressao_Por);
			i.Adicional__Tipo = dr.toInt(Adicional__Tipo);
			i.Pedido_Filial = dr.toInt(Pedido_Filial);
			i.Valor_Promocao = dr.toDecimal(Valor_Promocao);
			i.Calcula_Comissao = dr.toBool(Calcula_Comissao);
			i.Liberar_Movimento = dr.toInt(Liberar_Movimento);
			i.Save_Machine_Mac = dr.toString(Save_Machine_Mac);
			// The missing space before the equals sign is only formatting; the assignment is the
			// same as the others.
			i.Qtde_Estoque_Atual= dr.toDecimal(Qtde_Estoque_Atual);
			i.Machine_Name_Alteracao= dr.toString(Machine_Name_Alteracao);
			i.Machine_Mac_Alteracao= dr.toString(Machine_Mac_Alteracao);
			i.vBCFCP = dr.toDecimal(vBCFCP);
			i.pFCP = dr.toDecimal(pFCP);
			i.vFCP = dr.toDecimal(vFCP);
			i.vBCFCPST = dr.toDecimal(vBCFCPST);
			i.pFCPST = dr.toDecimal(pFCPST);
			i.vFCPST = dr.toDecimal(vFCPST);
			i.vBCFCPSTRet = dr.toDecimal(vBCFCPSTRet);
			i.pFCPSTRet = dr.toDecimal(pFCPSTRet);
			i.vFCPSTRet = dr.toDecimal(vFCPSTRet);
			i.CodEnqIPI = dr.toInt(CodEnqIPI);
			i.Base_ICMS_ST_Ret = dr.toDecimal(Base_ICMS_ST_Ret);
			i.Valor_ICMS_ST_Ret = dr.toDecimal(Valor_ICMS_ST_Ret);
			i.ICMS_Perc_ST_Ret = dr.toDecimal(ICMS_Perc_ST_Ret);
			i.IPI_CST = dr.toString(IPI_CST);
			i.PIS_CST = dr.toString(PIS_CST);
			i.COFINS_CST = dr.toString(COFINS_CST);
			i.PIS_Perc = dr.toDecimal(PIS_Perc);
			i.COFINS_Perc = dr.toDecimal(COFINS_Perc);
			i.Origem_Mercadoria = dr.toInt(Origem_Mercadoria);
			i.CSOSN = dr.toString(CSOSN);
			i.modBC = dr.toInt(modBC);
			i.modBCST = dr.toInt(modBCST);
			i.pRedBC = dr.toDecimal(pRedBC);
			i.pRedBCST = dr.toDecimal(pRedBCST);
			i.vICMSDeson =dr.toDecimal(vICMSDeson);
			i.motDesICMS = dr.toInt(motDesICMS);
			i.vICMSOp = dr.toDecimal(vICMSOp);
			i.pDif = dr.toDecimal(pDif);
			i.vICMSDif = dr.toDecimal(vICMSDif);
			i.ICMS_BC_MVA = dr.toDecimal(ICMS_BC_MVA);
			i.Base_ICMS_ST_Ret_UF_Dest = dr.toDecimal(Base_ICMS_ST_Ret_UF_Dest);
			i.Valor_ICMS_ST_Ret_UF_Dest = dr.toDecimal(Valor_ICMS_ST_Ret_UF_Dest);
			i.ICMS_Perc_ST_Ret_UF_Dest = dr.toDecimal(ICMS_Perc_ST_Ret_UF_Dest);
			// This property and Qtde, QtdeConvertida and QtdeConferencia are separate decimal
			// columns, each read independently.
			i.Contagem_Digitado= dr.toDecimal(Contagem_Digitado);
			i.Delivery__Ide = dr.toGuid(Delivery__Ide);
			i.Vendedor__Ide = dr.toGuid(Vendedor__Ide);
			i.Cancelado_Funcionario__Ide = dr.toGuid(Cancelado_Funcionario__Ide);
			i.Movimento_Origem__Ide = dr.toGuid(Movimento_Origem__Ide);
			i.Data_Lancamento = dr.toDateTime(Data_Lancamento);
			i.Efetivado_Estoque = dr.toBool(Efetivado_Estoque);
			i.Efetivado_Estoque_Data = dr.toDateTime(Efetivado_Estoque_Data);
			i.Efetivado_Estoque_Por = dr.toGuid(Efetivado_Estoque_Por);
			i.Efetivado_Estoque_Machine_Mac = dr.toString(Efetivado_Estoque_Machine_Mac);
			i.Efetivado_Estoque_Machine_Name = dr.toString(Efetivado_Estoque_Machine_Name);
			i.Efetivado_Estoque_Versao = dr.toString(Efetivado_Estoque_Versao);
			i.Desefetivado_Estoque = dr.toBool(Desefetivado_Estoque);
			i.Desefetivado_Estoque_Data = dr.toDateTime(Desefetivado_Estoque_Data);
			i.Desefetivado_Estoque_Por = dr.toGuid(Desefetivado_Estoque_Por);
			i.Desefetivado_Estoque_Machine_Mac = dr.toString(Desefetivado_Estoque_Machine_Mac);
			i.Desefetivado_Estoque_Machine_Name = dr.toString(Desefetivado_Estoque_Machine_Name);
			i.Desefetivado_Estoque_Versao = dr.toString(Desefetivado_Estoque_Versao);
			i.Efetivado_Estoque_Bridge = dr.toBool(Efetivado_Estoque_Bridge);
			i.Desefetivado_Estoque_Bridge = dr.toBool(Desefetivado_Estoque_Bridge);
			i.Tipo_Baixa_Composicao = dr.toInt(Tipo_Baixa_Composicao);
			i.xPed = dr.toString(xPed);
			i.nItemPed = dr.toString(nItemPed);
			i.DctfNatRecPIS = dr.toString(DctfNatRecPIS);
			i.DctfNatRecCofins = dr.toString(DctfNatRecCofins);
			i.DiminuirIcmsDesonerado = dr.toBool(DiminuirIcmsDesonerado);
			i.IcmsEfetivoPercRedBc = dr.toDecimal(IcmsEfetivoPercRedBc);
			i.IcmsEfetivoBc = dr.toDecimal(IcmsEfetivoBc);
			i.IcmsEfetivoPerc = dr.toDecimal(IcmsEfetivoPerc);
			i.IcmsEfetivoValor = dr.toDecimal(IcmsEfetivoValor);
			i.DataAcerto = dr.toDateTime(DataAcerto);
			i.EmprestimoTotalPendente = dr.toDecimal(EmprestimoTotalPendente);
			i.QtdeConvertida = dr.toDecimal(QtdeConvertida);
			// The Guid-typed "…Por" and "…Ide" columns hold keys only. The objects they point to
			// are attached in fillJoin, if at all.
			i.TokenBridge = dr.toGuid(TokenBridge);
			i.AlteradoXml = dr.toBool(AlteradoXml);
			i.AlteradoXmlPor = dr.toGuid(AlteradoXmlPor);
			i.MotivoCancelamento__Ide = dr.toGuid(MotivoCancelamento__Ide);
			i.NatRecPisCofins = dr.toString(NatRecPisCofins);
			i.FormaPagamentoJuros = dr.toDecimal(FormaPagamentoJuros);
			i.FormaPagamentoDesconto = dr.toDecimal(FormaPagamentoDesconto);
			i.IdMercos = dr.toInt(IdMercos);
			i.Produto__Ide = dr.toGuid(Produto__Ide);
			i.ProdutoPromocao__Ide = dr.toGuid(ProdutoPromocao__Ide);
			i.IssCst = dr.toInt(IssCst);
			i.IssExigibilidade = dr.toInt(IssExigibilidade);
			i.IssRetido = dr.toBool(IssRetido);
			i.IssPerc = dr.toDecimal(IssPerc);
			i.IssValor = dr.toDecimal(IssValor);
			i.IssProcessoSuspensao = dr.toString(IssProcessoSuspensao);
			i.IssCodigoDeducao = dr.toInt(IssCodigoDeducao);
			i.IssDeducao = dr.toString(IssDeducao);
			i.IssPisPerc = dr.toDecimal(IssPisPerc);
			i.IssCofinsPerc = dr.toDecimal(IssCofinsPerc);
			i.IssInssPerc= dr.toDecimal(IssInssPerc);
			i.IssIrPerc = dr.toDecimal(IssIrPerc);
			i.IssCsllPerc = dr.toDecimal(IssCsllPerc);
			i.IssCppPerc= dr.toDecimal(IssCppPerc);
			i.IssOutrasPerc= dr.toDecimal(IssOutrasPerc);
			i.IssPisValor = dr.toDecimal(IssPisValor);
			i.IssCofinsValor = dr.toDecimal(IssCofinsValor);
			i.IssInssValor = dr.toDecimal(IssInssValor);
			i.IssIrValor = dr.toDecimal(IssIrValor);
			i.IssCsllValor = dr.toDecimal(IssCsllValor);
			i.IssCppValor = dr.toDecimal(IssCppValor);
			i.IssOutrasValor = dr.toDecimal(IssOutrasValor);
			i.CustoMedio = dr.toDecimal(CustoMedio);
			i.ValorComissaoComissionado1 = dr.toDecimal(ValorComissaoComissionado1);
			i.ValorComissaoComissionado2 = dr.toDecimal(ValorComissaoComissionado2);
			i.MovimentoRelacionado__Ide = dr.toGuid(MovimentoRelacionado__Ide);
			i.ProdutoGrade__Ide = dr.toGuid(ProdutoGrade__Ide);
			i.ValorDifal = dr.toDecimal(ValorDifal);
			i.ValorAntecipacaoIcms = dr.toDecimal(ValorAntecipacaoIcms);
			i.ValorAproximadoTributosEstadual = dr.toDecimal(ValorAproximadoTributosEstadual);
			i.ValorAproximadoTributosMunicipal = dr.toDecimal(ValorAproximadoTributosMunicipal);
			i.MotivoCancelamento = dr.toString(MotivoCancelamento);
			i.MotivoDescontoAcrescimo = dr.toString(MotivoDescontoAcrescimo);
			i.MotivoDescontoAcrescimo__Ide = dr.toGuid(MotivoDescontoAcrescimo__Ide);
			i.IcmsStSomaTotal = dr.toBool(IcmsStSomaTotal);
			i.Adicional__PermiteRemover = dr.toBool(Adicional__PermiteRemover);
			i.QtdeConferencia = dr.toDecimal(QtdeConferencia);
			i.DimensaoLargura = dr.toDecimal(DimensaoLargura);
			i.DimensaoAltura = dr.toDecimal(DimensaoAltura);
			i.DimensaoProfundidade= dr.toDecimal(DimensaoProfundidade);
			// Status is the last column mapped. The entity's navigation properties stay unset by
			// this method.
			i.Status= dr.toInt(Status);
			// Returns only the flat row data, which is enough for queries that do not join the
			// related tables.
			return i;
		}

		/// <summary>
		/// Used when the query joins the related tables into one row. Every nested fill reads from
		/// the same reader row, so the select list must expose the columns each nested record
		/// expects, and column names must not collide between tables.
		/// </summary>
		override public Entity.Movimento_Produto fillJoin(SqlDataReader dr)
		{
			// Reuses fill for the base columns, so the two methods cannot drift apart on the flat
			// mapping.
			Entity.Movimento_Produto i = fill(dr);
			// Produto must be assigned before the following lines, because each of them writes
			// into i.Produto and would fail with a null reference otherwise.
			i.Produto= ProdutoDR.fill(dr);
			// The unit, class, family, group, brand and tax objects are each filled by a record
			// object held under ProdutoDR and hung off the product just created.
			i.Produto.Unidade = ProdutoDR.Unidade_VendaDR.fill(dr);
			i.Produto.Fator_Unidade= ProdutoDR.Unidade_FatorDR.fill(dr);
			i.Produto.UnidadeTributavel= ProdutoDR.UnidadeTributavelDR.fill(dr);
			i.Produto.objClasse = ProdutoDR.ClasseDR.fill(dr);
			i.Produto.objSubclasse = ProdutoDR.SubclasseDR.fill(dr);
			i.Produto.objFamilia = ProdutoDR.FamiliaDR.fill(dr);
			i.Produto.objGrupo = ProdutoDR.GrupoDR.fill(dr);
			i.Produto.Classificacao_Mercadologica = ProdutoDR.Classificacao_MercadologicaDR.fill(dr);
			i.Produto.Combinado_Classificacao = ProdutoDR.Combinado_ClassificacaoDR.fill(dr);
			i.Produto.CESTobj = ProdutoDR.CESTDR.fill(dr);
			i.Produto.objMarca = ProdutoDR.MarcaDR.fill(dr);
			i.Produto.Area_Impressao = ProdutoDR.Area_ImpressaoDR.fill(dr);
			i.Produto.ClasseImposto = ProdutoDR.ClasseImpostoDR.fill(dr);
			// SelectedGrade is filled from ProdutoGradeDR, which sits outside ProdutoDR, and it
			// must exist before Tamanho and Cor are set on it.
			i.Produto.SelectedGrade = ProdutoGradeDR.fill(dr);
			// Size and colour are nested under the selected grade, not directly under the product.
			i.Produto.SelectedGrade.Tamanho = ProdutoGradeDR.TamanhoDR.fill(dr);
            i.Produto.SelectedGrade.Cor = ProdutoGradeDR.CorDR.fill(dr);
            // Vendedor is a separate object from the Vendedor__Codigo and Vendedor__Ide values
            // already copied by fill.
            i.Vendedor = VendedorDR.fill(dr);
            // The default cash register is attached to the seller, so it depends on the previous
            // line having set Vendedor.
            i.Vendedor.CaixaPadrao = VendedorDR.CaixaPadraoDR.fill(dr);
            // Composicao comes from the same single row, so one call yields one composition object
            // per line item.
            i.Composicao = ProdutoComposicaoDR.fill(dr);
            // Placed after the seller and composition, but it still relies only on i.Produto
            // having been set earlier in this method.
            i.Produto.InformacaoNutricional = ProdutoDR.InformacaoNutricionalDR.fill(dr);
            // Returns the line item with its related objects attached. The reader stays on the
            // same row for the caller to advance.
            return i;
		}
	}

}
