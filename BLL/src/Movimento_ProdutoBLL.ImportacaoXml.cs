/*
 * Turns the items of an XML invoice document into Movimento_Produto lines, one per "det" element
 * and in document order, and tries to link each line to a registered product. A first pass over
 * the items collects the cEANTrib and cProd values. Those values are used to load every candidate
 * product in one call. Grade records for those products are then fetched in one batch query. A
 * second pass builds each line and tries four matching strategies in turn: supplier code, EAN,
 * internal/manufacturer code, and finally the field chosen by strField. It then copies quantities,
 * values and the ICMS, IPI, PIS and COFINS fields from the XML, and computes the cost with
 * ajustePrecos_ImportXML and getValor_Unit_Final.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Entity;
using Util.Extensions;
using TIPO = Entity.Movimento_Produto.TIPO;

namespace BLL
{
    public partial class Movimento_ProdutoBLL
    {
        /// <summary>
        /// selMov.Cli_For.Ide is used both to load candidates and to keep only supplier links of
        /// that partner. The two flags are passed on unchanged to getValor_Unit_Final when
        /// ProdutoXML.Custo1 is computed.
        /// </summary>
        public static List<Movimento_Produto> XMLToMov_Prod
            (XmlDocument xm, string strField, Movimento selMov, TIPO tipoMovimentoProduto, bool ignorarDescontoCusto = false, bool adicionarDifalAntecipacaoIcmsCusto = false)
        {
            try
            {
                const string nomeEan = "cEANTrib";
                const string nomeCodProdFornecedor = "cProd";
                const string SEM_GTIN = "SEM GTIN";
                // strField is converted to a TIPO_CODIGO_PRODUTO through its description, and that
                // value drives the load and the last-resort switch. The raw string is also
                // compared directly further down, when the supplier code is copied to ProdutoXML.
                var typeSearch = Util.Tool.GetValueFromDescription<Produto.TIPO_CODIGO_PRODUTO>(strField);
                var listEanForImport = new List<string>();
                var listCodProdFornecedorForImport = new List<string>();
                var listMov_Prod = new List<Movimento_Produto>();
                // The same node list is walked twice, so key collection and line building see the
                // items in the same order.
                var listDets = xm.GetElementsByTagName("det");

                // This pass only gathers search keys so that products can be loaded in a single
                // query instead of one query per item. Duplicate keys are not removed here.
                foreach (XmlElement itemProdutoXML in listDets)
                {
                    var strEan = itemProdutoXML.GetElementsByTagName(nomeEan)[0].InnerText;
                    var strCodProdFornecedor = itemProdutoXML.GetElementsByTagName(nomeCodProdFornecedor)[0].InnerText;

                    // Empty values and the literal "SEM GTIN" are kept out of the EAN keys.
                    if (!string.IsNullOrEmpty(strEan) && !strEan.Equals(SEM_GTIN))
                        listEanForImport.Add(strEan);

                    if (!string.IsNullOrEmpty(strCodProdFornecedor))
                        listCodProdFornecedorForImport.Add(strCodProdFornecedor);
                }

                var grades = new List<string>();
                var tamanhos = new List<int>();
                var cores = new List<int>();

                // Grouping by Ide and getCodigo and taking the first of each group drops repeated
                // rows for the same product and code pair.
                var listProdutos = ProdutoBLL.listToImportXML(typeSearch, listCodProdFornecedorForImport, listEanForImport, selMov.Cli_For.Ide)
                    .GroupBy(i => new { i.Ide, i.getCodigo })
                    .Select(i => i.FirstOrDefault()).ToList();

                // grades, tamanhos and cores are parallel lists: position k in all three describes
                // one grade key. Both sources append to them in lockstep before they are passed to
                // ProdutoGradeBLL.listSQL.
                listProdutos.Where(i => i.SelectedGrade.Ide.isNotEmpty()).ToList().ForEach(i =>
				{
					grades.Add(i.SelectedGrade.Codigo);
					tamanhos.Add(i.SelectedGrade.Tamanho__Codigo);
					cores.Add(i.SelectedGrade.Cor__Codigo);
				});

                // Only links to the movement's supplier contribute grade keys.
                var listProduto_Fornecedor = listProdutos.SelectMany(i => i.Fornecedores).ToList()
                    .Where(i => i.Cli_For__Ide.Equals(selMov.Cli_For.Ide)).ToList();

                listProduto_Fornecedor.Where(i => i.ProdutoGrade__Ide.isNotEmpty()).ToList().ForEach(i =>
				{
					grades.Add(i.Produto__Codigo_Grade);
					tamanhos.Add(i.Produto__Tamanho);
					cores.Add(i.Produto__Cor);
				});

                var listGradesDB = new List<ProdutoGrade>();

                // When no product has a grade, the query is skipped and listGradesDB stays empty.
                // The lookups below then fall back to an empty ProdutoGrade.
                if (grades.Any())
                    listGradesDB = ProdutoGradeBLL.listSQL(grades, tamanhos, cores);

                listProdutos.Where(i => i.SelectedGrade.Ide.isNotEmpty()).ToList().ForEach(i =>
                {
                    // Replaces the preloaded SelectedGrade with the full record whose Ide matches.
                    // If no record is found, an empty ProdutoGrade is used, and its empty Codigo
                    // later stops a grade product from being accepted by the supplier-code match.
                    i.SelectedGrade = listGradesDB.Where(j => j.Ide.Equals(i.SelectedGrade.Ide)).FirstOrDefault() ?? new ProdutoGrade();
				});

                // Runs after the step above, so it overwrites SelectedGrade for products with
                // exactly one supplier entry that has a non-empty Ide. Here the grade must match
                // the grade Ide, colour and size of Fornecedores[0], which is the first entry of
                // the whole Fornecedores list.
                listProdutos.Where(i => i.Fornecedores.Where(j => j.Ide.isNotEmpty()).ToList().Count.Equals(1)).ToList().ForEach(i =>
				{
                    i.SelectedGrade = listGradesDB.Where(j => j.Ide.Equals(i.Fornecedores[0].ProdutoGrade__Ide) && j.Cor__Codigo.Equals(i.Fornecedores[0].Produto__Cor) && j.Tamanho__Codigo.Equals(i.Fornecedores[0].Produto__Tamanho)).FirstOrDefault() ?? new ProdutoGrade();
                });

                var listCsts = getCstOrCsosnFromXml(xm);
                // A single instance is shared by every line that ends up without a match. Because
                // Fracionado is true, quantities on unmatched lines are not reduced to whole
                // numbers at the end of the loop.
                var produtoForEmpty = new Produto { Fracionado = true, Qtde_Decimal = 4 };

                foreach (XmlElement itemProdutoXML in listDets)
                {
                    // Linha is 1-based in item order; for example, the third det element gets
                    // Linha 3.
                    var movProd = new Movimento_Produto
                    {
                        Ide = Guid.NewGuid(),
                        Tipo = tipoMovimentoProduto.toStringDescription(),
                        Filial = Login.get.copyFilial,
                        Linha = listMov_Prod.Count + 1,
                        Produto = produtoForEmpty
                    };

                    var CodProduto_XML = itemProdutoXML.GetElementsByTagName("cProd")[0].InnerText;
                    var EAN = itemProdutoXML.GetElementsByTagName(nomeEan)[0].InnerText;

                    //Por Código
                    var obProdutos = listProdutos.Where(i => i.Fornecedores.Select(j => j.Codigo_Fornecedor).Contains(CodProduto_XML) && i.Fornecedores.Select(j => j.Cli_For__Ide).Contains(selMov.Cli_For.Ide)).ToList();
                    // Candidates are stored in listProdutosXML, skipping any Codigo already
                    // present. Candidates are kept even when no product is chosen.
                    movProd.listProdutosXML.AddRange(obProdutos.Where(i => !movProd.listProdutosXML.Select(j => j.Codigo).Contains(i.Codigo)).ToList());
                    // Only a single candidate is assigned. With zero or two or more candidates,
                    // the else branch runs the EAN strategies.
                    if (obProdutos.Count.Equals(1))
                    {
                        var produtoXml = movProd.listProdutosXML.FirstOrDefault() ?? new Produto();
                        // A grade product is accepted only when its resolved SelectedGrade has a
                        // code. If it has none, the line keeps produtoForEmpty.
                        if (produtoXml.isNotGrade() || produtoXml.isGrade() && produtoXml.SelectedGrade.Codigo.isNotEmpty())
                            movProd.Produto = produtoXml;
                    }

                    else
                    {
                        //Por EAN
                        if (EAN.isNotEmpty())
                        {
                            var obProdutosEan = new List<Produto>();
                            // Matches either the product's own EAN or the EAN of its selected
                            // grade.
                            obProdutosEan = listProdutos.Where(i => i.Codigo_EAN.Equals(EAN) || i.SelectedGrade.CodigoEan.Equals(EAN)).ToList();

                            if (obProdutosEan.Any())
                            {
                                movProd.listProdutosXML.AddRange(obProdutosEan.Where(i => !movProd.listProdutosXML.Select(j => j.Codigo).Contains(i.Codigo)).ToList());

                                // With one EAN candidate, a non-grade product is always taken. A
                                // grade product is taken only if its grade's EAN equals the XML
                                // EAN. The test reads the first entry of listProdutosXML, which is
                                // a supplier-code candidate when strategy 1 found several.
                                if (obProdutosEan.Count.Equals(1))
                                {
                                    var produtoXml = movProd.listProdutosXML.FirstOrDefault() ?? new Produto();
                                    if (produtoXml.isNotGrade()) movProd.Produto = obProdutosEan.FirstOrDefault() ?? produtoForEmpty;
                                    else if (produtoXml.SelectedGrade.CodigoEan.Equals(EAN)) movProd.Produto = obProdutosEan.FirstOrDefault() ?? produtoForEmpty;
                                }
                                // Set only when some product matched the EAN. The EAN copy after
                                // the tax blocks assigns this field again for any value other than
                                // "SEM GTIN".
                                movProd.ProdutoXML.Codigo_EAN = EAN;
                            }

                            else
                            {
                                //Por Fabricante 1 e 2
                                var obProdutosFab = new List<Produto>();
                                // Strategy 3 compares the XML EAN with the internal code and both
                                // manufacturer codes.
                                obProdutosFab = listProdutos.Where(i => i.Codigo.Equals(EAN) || i.Codigo_Fabricante1.Equals(EAN) || i.Codigo_Fabricante2.Equals(EAN)).ToList();

                                if (obProdutosFab.Any())
                                {
                                    movProd.listProdutosXML.AddRange(obProdutosFab.Where(i => !movProd.listProdutosXML.Select(j => j.Codigo).Contains(i.Codigo)).ToList());
                                    // Only a single candidate that is not a grade product is
                                    // assigned. Grade products stay as candidates only.
                                    if (obProdutosFab.Count.Equals(1) && (movProd.listProdutosXML.FirstOrDefault() ?? new Produto()).isNotGrade()) movProd.Produto = obProdutosFab.FirstOrDefault() ?? produtoForEmpty;
                                }

                                else
                                {
                                    var listProdutosFilter = new List<Produto>();
                                    // Strategy 4 is reached only when the item has a non-empty EAN
                                    // and strategies 2 and 3 found nothing. An item with an empty
                                    // EAN that failed strategy 1 gets no further matching. Here
                                    // cProd is compared with the field selected by strField, and
                                    // Outro compares it with all four fields.
                                    switch (typeSearch)
                                    {
                                        case Produto.TIPO_CODIGO_PRODUTO.Codigo:
                                            listProdutosFilter = listProdutos.Where(i => i.Codigo.Equals(CodProduto_XML)).ToList();
                                            break;

                                        case Produto.TIPO_CODIGO_PRODUTO.Fabricante1:
                                            listProdutosFilter = listProdutos.Where(i => i.Codigo_Fabricante1.Equals(CodProduto_XML)).ToList();
                                            break;

                                        case Produto.TIPO_CODIGO_PRODUTO.Fabricante2:
                                            listProdutosFilter = listProdutos.Where(i => i.Codigo_Fabricante2.Equals(CodProduto_XML)).ToList();
                                            break;

                                        case Produto.TIPO_CODIGO_PRODUTO.EAN:
                                            listProdutosFilter = listProdutos.Where(i => i.Codigo_EAN.Equals(CodProduto_XML)).ToList();
                                            break;

                                        case Produto.TIPO_CODIGO_PRODUTO.Outro:
                                            listProdutosFilter = listProdutos.Where(i => i.Codigo.Equals(CodProduto_XML) || i.Codigo_Fabricante1.Equals(CodProduto_XML) || i.Codigo_Fabricante2.Equals(CodProduto_XML) || i.Codigo_EAN.Equals(CodProduto_XML)).ToList();
                                            break;
                                    }

                                    if (listProdutosFilter.Any())
                                    {
                                        // As in strategy 3, only a single candidate that is not a
                                        // grade product is assigned.
                                        if (listProdutosFilter.Count.Equals(1) && (listProdutosFilter.FirstOrDefault() ?? new Produto()).isNotGrade()) movProd.Produto = listProdutosFilter.FirstOrDefault() ?? produtoForEmpty;
                                        // Candidates are also grouped by Codigo, so several rows
                                        // with the same code add only one entry.
                                        movProd.listProdutosXML.AddRange(listProdutosFilter.Where(i => !movProd.listProdutosXML.Select(j => j.Codigo).Contains(i.Codigo)).GroupBy(i => i.Codigo).Select(i => i.FirstOrDefault()).ToList());
                                    }
                                }
                            }
                        }
                    }

                    // The XML code and name are kept on the line regardless of whether a product
                    // was matched.
                    movProd.Produto__Codigo_XML = CodProduto_XML;
                    movProd.Produto__Nome_XML = itemProdutoXML.GetElementsByTagName("xProd")[0].InnerText;
                    movProd.Qtde_XML = itemProdutoXML.GetElementsByTagName("qCom").toDecimal();
                    // Qtde starts as the invoice quantity, while Qtde_XML keeps the original
                    // value.
                    movProd.Qtde = movProd.Qtde_XML;
                    // int.Parse throws FormatException on non-numeric text. The exception reaches
                    // the catch block and is rethrown to the caller.
                    movProd.CFOP = int.Parse(itemProdutoXML.GetElementsByTagName("CFOP")[0].InnerText);
                    movProd.CFOP_Original = int.Parse(itemProdutoXML.GetElementsByTagName("CFOP")[0].InnerText);
                    movProd.Valor_Unit = itemProdutoXML.GetElementsByTagName("vUnCom").toDecimal();
                    movProd.Valor_Total = itemProdutoXML.GetElementsByTagName("vProd").toDecimal();

                    movProd.Desc_Valor = itemProdutoXML.GetElementsByTagName("vDesc").toDecimal();
                    movProd.Valor_Seguro = itemProdutoXML.GetElementsByTagName("vSeg").toDecimal();
                    movProd.Valor_Outro = itemProdutoXML.GetElementsByTagName("vOutro").toDecimal();
                    movProd.Valor_Frete = itemProdutoXML.GetElementsByTagName("vFrete").toDecimal();

                    var listImposto = itemProdutoXML.GetElementsByTagName("imposto");
                    if (listImposto.Count.isNotZero())
                    {
                        // Only the first imposto element is read.
                        var taxElement = (XmlElement)listImposto[0];
                        movProd.Valor_Aprox_Trib = taxElement.GetElementsByTagName("vTotTrib").toDecimal();
                    }

                    //Monta o objeto com os valores para poder gerar o ICMS
                    var listIcms = itemProdutoXML.GetElementsByTagName("ICMS");
                    if (listIcms.Count > 0)
                    {
                        // Tags are looked up among all descendants of the ICMS element, so the
                        // same reads apply to whichever ICMS group the item carries.
                        var taxElement = (XmlElement)listIcms[0];
                        movProd.Perc_Cred_ICMS = taxElement.GetElementsByTagName("pCredSN").toDecimal();
                        movProd.Valor_Cred_ICMS = taxElement.GetElementsByTagName("vCredICMSSN").toDecimal();
                        movProd.Base_ICMS_ST_Ret = taxElement.GetElementsByTagName("vBCSTRet").toDecimal();
                        movProd.Valor_ICMS_ST_Ret = taxElement.GetElementsByTagName("vICMSSTRet").toDecimal();
                        movProd.IcmsEfetivoPercRedBc = taxElement.GetElementsByTagName("pRedBCEfet").toDecimal();
                        movProd.IcmsEfetivoBc = taxElement.GetElementsByTagName("vBCEfet").toDecimal();
                        movProd.IcmsEfetivoPerc = taxElement.GetElementsByTagName("pICMSEfet").toDecimal();
                        movProd.IcmsEfetivoValor = taxElement.GetElementsByTagName("vICMSEfet").toDecimal();
                        movProd.Base_ICMS_ST_Ret_UF_Dest = taxElement.GetElementsByTagName("vBCSTDest").toDecimal();
                        movProd.Valor_ICMS_ST_Ret_UF_Dest = taxElement.GetElementsByTagName("vICMSSTDest").toDecimal();

                        movProd.Origem_Mercadoria = taxElement.GetElementsByTagName("orig").toInt();
                        movProd.ICMS_CST = taxElement.GetElementsByTagName("CST").toString();
                        movProd.CSOSN = taxElement.GetElementsByTagName("CSOSN").toString();
                        movProd.modBC = taxElement.GetElementsByTagName("modBC").toInt();
                        movProd.modBCST = taxElement.GetElementsByTagName("modBCST").toInt();
                        movProd.ICMS_BCST_MVA = taxElement.GetElementsByTagName("pMVAST").toDecimal();
                        movProd.pRedBC = taxElement.GetElementsByTagName("pRedBC").toDecimal();
                        movProd.pRedBCST = taxElement.GetElementsByTagName("pRedBCST").toDecimal();

                        // This flag comes from the movement, not from the XML.
                        movProd.DiminuirIcmsDesonerado = selMov.isIcmsDesoneradoDiminuir();
                        movProd.vICMSDeson = taxElement.GetElementsByTagName("vICMSDeson").toDecimal();
                        movProd.motDesICMS = taxElement.GetElementsByTagName("motDesICMS").toInt();
                        movProd.vICMSOp = taxElement.GetElementsByTagName("vICMSOp").toDecimal();
                        movProd.pDif = taxElement.GetElementsByTagName("pDif").toDecimal();
                        movProd.vICMSDif = taxElement.GetElementsByTagName("vICMSDif").toDecimal();

                        movProd.Base_ICMS = taxElement.GetElementsByTagName("vBC").toDecimal();
                        movProd.ICMS_Perc = taxElement.GetElementsByTagName("pICMS").toDecimal();
                        movProd.Valor_ICMS = taxElement.GetElementsByTagName("vICMS").toDecimal();

                        // Like the desonerated flag, this comes from the movement.
                        movProd.IcmsStSomaTotal = selMov.isIcmsStSomarTotalNota();
                        movProd.Base_ICMS_ST = taxElement.GetElementsByTagName("vBCST").toDecimal();
                        movProd.ICMS_Perc_ST = taxElement.GetElementsByTagName("pICMSST").toDecimal();
                        movProd.Valor_ICMS_ST = taxElement.GetElementsByTagName("vICMSST").toDecimal();

                        movProd.vBCFCP = taxElement.GetElementsByTagName("vBCFCP").toDecimal();
                        movProd.pFCP = taxElement.GetElementsByTagName("pFCP").toDecimal();
                        movProd.vFCP = taxElement.GetElementsByTagName("vFCP").toDecimal();

                        movProd.vBCFCPST = taxElement.GetElementsByTagName("vBCFCPST").toDecimal();
                        movProd.pFCPST = taxElement.GetElementsByTagName("pFCPST").toDecimal();
                        movProd.vFCPST = taxElement.GetElementsByTagName("vFCPST").toDecimal();

                        movProd.vBCFCPSTRet = taxElement.GetElementsByTagName("vBCFCPSTRet").toDecimal();
                        movProd.pFCPSTRet = taxElement.GetElementsByTagName("pFCPSTRet").toDecimal();
                        movProd.vFCPSTRet = taxElement.GetElementsByTagName("vFCPSTRet").toDecimal();

                        movProd.Perc_Cred_ICMS = taxElement.GetElementsByTagName("pCredSN").toDecimal();
                        movProd.Valor_Cred_ICMS = taxElement.GetElementsByTagName("vCredICMSSN").toDecimal();
                    }

                    var listIcmsUfDest = itemProdutoXML.GetElementsByTagName("ICMSUFDest");
                    if (listIcmsUfDest.Count.isNotZero())
                    {
                        var taxElement = (XmlElement)listIcmsUfDest[0];
                        movProd.pICMSUFDest = taxElement.GetElementsByTagName("pICMSUFDest").toDecimal();
                        movProd.vBCUFDest = taxElement.GetElementsByTagName("vBCUFDest").toDecimal();
                        movProd.vBCFCPUFDest = taxElement.GetElementsByTagName("vBCFCPUFDest").toDecimal();
                        movProd.pFCPUFDest = taxElement.GetElementsByTagName("pFCPUFDest").toDecimal();
                        movProd.pICMSInter = taxElement.GetElementsByTagName("pICMSInter").toDecimal();
                        movProd.pICMSInterPart = taxElement.GetElementsByTagName("pICMSInterPart").toDecimal();
                        movProd.vFCPUFDest = taxElement.GetElementsByTagName("vFCPUFDest").toDecimal();
                        movProd.vICMSUFDest = taxElement.GetElementsByTagName("vICMSUFDest").toDecimal();
                        movProd.vICMSUFRemet = taxElement.GetElementsByTagName("vICMSUFRemet").toDecimal();
                    }

                    // Only the IPITrib group is read, so the IPI fields are filled only when the
                    // item carries that group.
                    var listIPI = itemProdutoXML.GetElementsByTagName("IPITrib");
                    if (listIPI.Count > 0)
                    {
                        var taxElement = (XmlElement)listIPI[0];
                        movProd.CodEnqIPI = taxElement.GetElementsByTagName("cEnq").toInt();
                        // The search is limited to taxElement, so this CST is the IPI one and not
                        // the ICMS CST read earlier.
                        movProd.IPI_CST = taxElement.GetElementsByTagName("CST").toString();
                        movProd.Base_IPI = taxElement.GetElementsByTagName("vBC").toDecimal();
                        movProd.Perc_IPI = taxElement.GetElementsByTagName("pIPI").toDecimal();
                        movProd.Valor_IPI = taxElement.GetElementsByTagName("vIPI").toDecimal();
                    }

                    //Monta o objeto com os valores para poder gerar o PIS
                    var listPis = itemProdutoXML.GetElementsByTagName("PIS");
                    if (listPis.Count > 0)
                    {
                        // The lookup covers the descendants of the first PIS element, so CST and
                        // the values come from whichever PIS group the item carries.
                        var taxElement = (XmlElement)listPis[0];
                        movProd.PIS_CST = taxElement.GetElementsByTagName("CST").toString();
                        movProd.Base_PIS = taxElement.GetElementsByTagName("vBC").toDecimal();
                        movProd.PIS_Perc = taxElement.GetElementsByTagName("pPIS").toDecimal();
                        movProd.Valor_PIS = taxElement.GetElementsByTagName("vPIS").toDecimal();
                    }

                    //Monta o objeto com os valores para poder gerar o COFINS
                    var listCofins = itemProdutoXML.GetElementsByTagName("COFINS");
                    if (listCofins.Count.isNotZero())
                    {
                        // As with PIS, only the first COFINS element is read.
                        var taxElement = (XmlElement)listCofins[0];
                        movProd.COFINS_CST = taxElement.GetElementsByTagName("CST").toString();
                        movProd.Base_COFINS = taxElement.GetElementsByTagName("vBC").toDecimal();
                        movProd.COFINS_Perc = taxElement.GetElementsByTagName("pCOFINS").toDecimal();
                        movProd.Valor_COFINS = taxElement.GetElementsByTagName("vCOFINS").toDecimal();
                    }

                    // Must run after every value and tax field above is set and before Custo1 is
                    // computed, because Custo1 is taken from the final unit value on the next
                    // lines.
                    movProd.ajustePrecos_ImportXML();
                    movProd.ProdutoXML.Nome = itemProdutoXML.GetElementsByTagName("xProd")[0].InnerText;
                    movProd.ProdutoXML.NCM = itemProdutoXML.GetElementsByTagName("NCM")[0].InnerText;
                    // Example: with ignorarDescontoCusto true, the two flags are passed unchanged
                    // to getValor_Unit_Final, which yields the cost stored on ProdutoXML.
                    movProd.ProdutoXML.Custo1 = movProd.getValor_Unit_Final(ignorarDescontoCusto, adicionarDifalAntecipacaoIcmsCusto);

                    var codigo = itemProdutoXML.GetElementsByTagName("cProd")[0].InnerText;
                    // Codes longer than 30 characters are not copied to ProdutoXML. The literal
                    // "Codigo_Fabricante2" selects the second manufacturer field, and any other
                    // strField selects the first.
                    if (codigo.Length <= 30)
                    {
                        if (strField == "Codigo_Fabricante2") movProd.ProdutoXML.Codigo_Fabricante2 = codigo;
                        else movProd.ProdutoXML.Codigo_Fabricante1 = codigo;
                    }

                    // The XmlNodeList indexer returns null when the tag is absent, so this is true
                    // only when the tag exists and its text is not "SEM GTIN".
                    if (itemProdutoXML.GetElementsByTagName(nomeEan)[0]?.InnerText.Equals(SEM_GTIN) == false)
                        movProd.ProdutoXML.Codigo_EAN = itemProdutoXML.GetElementsByTagName(nomeEan)[0].InnerText;

                    // infAdProd and CEST are optional. The indexer yields null when they are
                    // absent, and those fields are then left unset.
                    if (itemProdutoXML.GetElementsByTagName("infAdProd")[0] != null)
                        movProd.Complemento = itemProdutoXML.GetElementsByTagName("infAdProd")[0].InnerText;

                    if (itemProdutoXML.GetElementsByTagName("CEST")[0] != null)
                    {
                        var CEST_XML = itemProdutoXML.GetElementsByTagName("CEST")[0].InnerText;
                        movProd.ProdutoXML.CEST_XML = CEST_XML;
                    }

                    // The unit of measure is copied to Unidade_XML.
                    movProd.ProdutoXML.Unidade_XML = itemProdutoXML.GetElementsByTagName("uCom")[0].InnerText;
                    // The box quantity comes from the matched product's link to this supplier. It
                    // defaults to 1 when there is no such link.
                    movProd.getQtde_Caixas_Com = movProd.Produto.Fornecedores.Where(i => i.Cli_For__Ide.Equals(selMov.Cli_For.Ide)).FirstOrDefault()?.Caixa_Com ?? decimal.One;
                    // For non-fractional products, the box quantity is converted to a whole number
                    // through toInt.
                    if (!movProd.Produto.Fracionado) movProd.getQtde_Caixas_Com = movProd.getQtde_Caixas_Com.toInt();
                    listMov_Prod.Add(movProd);
                }

                // The returned list follows det order and includes every item, matched or not.
                return listMov_Prod;
            }
            catch (Exception e)
            {
                // Every exception from parsing or lookups is passed back to the caller.
                throw e;
            }
        }
	}
}
