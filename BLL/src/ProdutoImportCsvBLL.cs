/*
 * Imports a delimited product file in steps that share static state. setCaracters reads and checks
 * the two separators. importProdutoDataTable loads and splits the file into allLines and builds a
 * preview table whose columns are named coluna0, coluna1 and so on, and the grid helpers give each
 * column a combo box header listing the importable fields. importProdutoTransaction then takes the
 * parallel lists of chosen fields and columns and resolves each field to a column index through
 * getIndexCampo. It creates or updates one product per line, with its lookups, prices and stock
 * counts. saveCampoSelecionado and fillCampoSalvo store and restore the field mapping by matching
 * column names to config property names, and since each step reads fields an earlier one wrote,
 * the calls must run in that order.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using Entity;
using DAL;
using Util.Extensions;
using Util.Exceptions;
using Entity.Enumerators.EstoqueEnumerators;
using Entity.Enumerators.EstoqueEnumerators.ProdutoEnumerators;
using Entity.Configs;
using BLL.Configs;
using Util;

namespace BLL
{
	/// <summary>
	/// Every member is static, so one import session at a time uses these fields, and each new file
	/// load replaces allLines, totalLinhas and header.
	/// </summary>
	public static class ProdutoImportCsvBLL
	{
        /// <summary>
        /// Lazy sequence of split lines set by importProdutoDataTable. It is enumerated again by
        /// each Count, First, Any and foreach, and importProdutoTransaction may replace it with a
        /// version that skips the first line.
        /// </summary>
        private static IEnumerable<string[]> allLines = new List<string[]>();

        /// <summary>
        /// Preview column names in file order, such as "coluna0" and "coluna1";
        /// importProdutoGridAddColuna builds one grid column for each entry.
        /// </summary>
        private static List<string> header = new List<string>();

        /// <summary>
        /// Count of all loaded lines, used as the "de N" total in the per-line status text.
        /// </summary>
        public static int totalLinhas = 0;

        /// <summary>
        /// Scratch wrapper that is reassigned for every combo box option built in
        /// importProdutoPopularCombobox.
        /// </summary>
        private static ProdutoImportWrapper importWrapper = new ProdutoImportWrapper();

        /// <summary>
        /// Field separator. It must hold exactly one character because char.Parse converts it when
        /// each line is split.
        /// </summary>
        private static string strCaracter = string.Empty;

        /// <summary>
        /// Separator used inside the additional codes cell, also passed through char.Parse.
        /// setCaracters rejects it when it is empty or equal to the field separator.
        /// </summary>
        private static string strCaracterCodigoAdicional = string.Empty;

        #region Variáveis do thread

        /// <summary>
        /// Parallel lists set at the start of importProdutoTransaction: campos[i] is the field
        /// label chosen for the grid column named colunas[i].
        /// </summary>
        private static List<string> campos = new List<string>();
        private static List<string> colunas = new List<string>();

        /// <summary>
        /// Função que retorna o indice do campo, caso esteja selecionado.
        /// </summary>
        /// <param name="nomeCampo"></param>
        /// <returns></returns>
        private static int getIndexCampo(string nomeCampo)
        {
            // Scans every pair and takes the digits of the column name as the index. For example,
            // if campos[1] equals nomeCampo and colunas[1] is "coluna2", the result is 2. If the
            // field was chosen more than once the last match wins, and -1 means it was not chosen
            // at all.
            int retorno = -1;
            // An empty selection throws instead of returning -1, so the import stops before any
            // line is read.
            if (campos.Any())
            {
                for (int i = 0; i < campos.Count; i++)
                {
                    var indexPai = colunas[i].removeCaracteresExcetoOnlyNumero().toInt();
                    if (campos[i].Equals(nomeCampo)) retorno = indexPai;
                }
                return retorno;
            }
            else
                throw new ExceptionFP("Selecione os campos antes de importar.");
        }
        #endregion

        /// <summary>
        /// Inicio da importação do produto.
        /// </summary>
        public static void importProdutoTransaction(IProgress<int> progress, ref string status, ref List<string> erros, List<string> camposSelecionados, List<string> colunasSelecionadas, List<TabelaPreco> tabelasPrecos, List<Filial> filiaisSelecionadas)
        {
            // The selections go into the static lists because getIndexCampo reads them, both here
            // and inside the per-line loops for price tables and branches.
            campos = camposSelecionados;
            colunas = colunasSelecionadas;

            var lstClasseImposto = new List<ClasseImposto>();

            // Each index is resolved once before the loop. A value of -1 marks a field mapped to
            // no column, and every later assignment checks for it, so unmapped fields keep the
            // product's current value.
            var codigoProduto = getIndexCampo(ProdutoImportCampos.CodigoProduto.toStringDescription());
            var descricao = getIndexCampo(ProdutoImportCampos.Descricao.toStringDescription());
            var tipoItem = getIndexCampo(ProdutoImportCampos.TipoProduto.toStringDescription());
            var idxClasseImposto = getIndexCampo(ProdutoImportCampos.ClasseImposto.toStringDescription());
            var ncm = getIndexCampo(ProdutoImportCampos.NCM.toStringDescription());
            var cest = getIndexCampo(ProdutoImportCampos.CEST.toStringDescription());
            var unidade = getIndexCampo(ProdutoImportCampos.Unidade.toStringDescription());
            var codigoFabricante1 = getIndexCampo(ProdutoImportCampos.CodigoFabricante1.toStringDescription());
            var codigoFabricante2 = getIndexCampo(ProdutoImportCampos.CodigoFabricante2.toStringDescription());
            var codigosAdicionais = getIndexCampo(ProdutoImportCampos.CodigosAdicionais.toStringDescription());
            var classe = getIndexCampo(ProdutoImportCampos.Classe.toStringDescription());
            var subclasse = getIndexCampo(ProdutoImportCampos.Subclasse.toStringDescription());
            var marca = getIndexCampo(ProdutoImportCampos.Marca.toStringDescription());
            var familia = getIndexCampo(ProdutoImportCampos.Familia.toStringDescription());
            var grupo = getIndexCampo(ProdutoImportCampos.Grupo.toStringDescription());
            var localizacao = getIndexCampo(ProdutoImportCampos.Localizacao.toStringDescription());
            var idxOrigem = getIndexCampo(ProdutoImportCampos.Origem_Mercadoria.toStringDescription());
            var ean = getIndexCampo(ProdutoImportCampos.EAN.toStringDescription());
            var indiceExportarBalanca = getIndexCampo(ProdutoImportCampos.ExportarBalanca.toStringDescription());
            var idxDepartamento = getIndexCampo(ProdutoImportCampos.Departamento.toStringDescription());
            var idxNegPos = getIndexCampo(ProdutoImportCampos.MedNegPos.toStringDescription());
            var idxCodigoAnvisa = getIndexCampo(ProdutoImportCampos.MedCodigoAnvisa.toStringDescription());
            var idxAbc = getIndexCampo(ProdutoImportCampos.MedABC.toStringDescription());
            var idxPrincipioAtivo = getIndexCampo(ProdutoImportCampos.MedPrincipioAtivo.toStringDescription());
            var idxPrecoMaximoConsumidor = getIndexCampo(ProdutoImportCampos.MedPrecoMaximoConsumidor.toStringDescription());
            var idxInativo = getIndexCampo(ProdutoImportCampos.Inativo.toStringDescription());


            // The first line counts as a header and is dropped when any of its cells matches the
            // product code label or "cod", ignoring case and accents; otherwise it is imported as
            // data. First() throws when the file has no lines.
            string[] headerFirstLine = allLines.First();
            foreach (string item in headerFirstLine)
            {
                if (item.equalsIgnoreCaseAccents(ProdutoImportCampos.CodigoProduto.toStringDescription()) || item.equalsIgnoreCaseAccents("cod"))
                {
                    allLines = allLines.Skip(1);
                    break;
                }
            }

            status = "Processando...";
            progress.Report(1);

            // One-based counter for status and error messages, counting lines after any header
            // skip.
            int numeroLinha = 1;

            // Tax classes are loaded once for the whole file, and only when that field is mapped,
            // so each line matches against the list in memory.
            if (idxClasseImposto.isGreaterThanEqualToZero())
                lstClasseImposto = ClasseImpostoBLL.listAll();

            // Each line runs in its own try block. An exception is recorded as "Linha N: message"
            // and the loop moves on to the next line.
            foreach (string[] line in allLines)
            {
                try
                {
                    status = string.Format("{0} {1} de {2}.", "Importando linha", numeroLinha, totalLinhas);

                    // The code column decides the whole run: when it is unmapped, the else branch
                    // adds one error and breaks out, so no line is imported.
                    if (line.Length >= codigoProduto && codigoProduto.isGreaterThanEqualToZero())
                    {
                        string codigo = line[codigoProduto];
                        // Looks the product up by its code and fills it for editing. An empty
                        // Codigo afterwards marks a product not yet stored, which gets an Ide and
                        // the file's code.
                        Produto obj = ProdutoBLL.get(codigo);
                        ProdutoBLL.fillForEdit(obj);

                        if (obj.Codigo.isEmpty())
                        {
                            // gera o IDE caso esteja vazio
                            obj.Ide = obj.Ide.genGuidIfEmpty();
                            obj.Codigo = codigo;
                        }

                        if (line.Length >= descricao && descricao.isGreaterThanEqualToZero())
                            obj.Nome = line[descricao].formatMaxLenght(120);

                        if (line.Length >= tipoItem && tipoItem.isGreaterThanEqualToZero())
                            obj.Tipo = line[tipoItem].formatMaxLenght(1);

                        if (line.Length >= idxClasseImposto && idxClasseImposto.isGreaterThanEqualToZero())
                            obj.ClasseImposto = lstClasseImposto.Where(i => i.Codigo.Equals(line[idxClasseImposto].toInt())).FirstOrDefault() ?? new ClasseImposto();


                        // NCM is assigned before CEST because a newly created CEST copies obj.NCM.
                        if (line.Length >= ncm && ncm.isGreaterThanEqualToZero())
                            obj.NCM = line[ncm].formatMaxLenght(10);

                        if (line.Length >= cest && cest.isGreaterThanEqualToZero())
                        {
                            // An empty CEST cell leaves the product's CEST unchanged. An unknown
                            // code is first saved as a new CEST record, and in either case the
                            // product stores the record's Ide.
                            string valorCest = line[cest].formatMaxLenght(50);

                            if (valorCest.isNotEmpty())
                            {
                                var cestExistente = CESTBLL.get(valorCest, false);

                                if (cestExistente.Codigo.isEmpty())
                                {
                                    cestExistente.Codigo = valorCest;
                                    cestExistente.NCM = obj.NCM;
                                    CESTBLL.SaveAndValidPermissao(cestExistente);
                                }

                                obj.CEST = cestExistente.Ide;
                            }
                        }

                        if (line.Length >= unidade && unidade.isGreaterThanEqualToZero())
                        {
                            // The unit text is matched to a unit record and the fractional flag
                            // follows that unit. A fractional product with zero decimal places
                            // gets 3, while a nonzero setting is kept.
                            obj.Unidade = UnidadeBLL.checkPossibilidadesUNs(line[unidade]);
                            obj.Fracionado = obj.Unidade.QtdeFracionada;
                            if (obj.Fracionado)
                                obj.Qtde_Decimal = obj.Qtde_Decimal.isZero() ? 3 : obj.Qtde_Decimal;
                        }

                        // For each selected price table, the price column is found by the label
                        // "Tabela " plus the table name, and the optional margin column by "Lucro
                        // tabela " plus the name.
                        if (tabelasPrecos.Any())
                        {
                            foreach (TabelaPreco tabela in tabelasPrecos)
                            {
                                var campoTabela = getIndexCampo("Tabela " + tabela.Nome);
                                var campoLucroTabela = getIndexCampo("Lucro tabela " + tabela.Nome);
                                // This skips when the table is unmapped (-1) or the line is too
                                // short.
                                if (line.Length < campoTabela || campoTabela < 0) continue;

                                // An existing price for the same table is updated in place. Only a
                                // new price, whose Ide is still empty, is added to the list, which
                                // keeps one price per table.
                                var novoPreco = obj.Precos.Where(i => i.TabelaPreco.Ide.Equals(tabela.Ide)).FirstOrDefault() ?? new ProdutoPreco();

                                novoPreco.Preco = line[campoTabela].toDecimal();
                                novoPreco.TabelaPreco = tabela;                                
                                novoPreco.Produto__Codigo = obj.Codigo;
                                novoPreco.Produto__Ide = obj.Ide;

                                if (novoPreco.Ide.isEmpty())
                                    obj.Precos.Add(novoPreco);

                                // Margins are read only for tables that are not cost tables, and
                                // only when a margin column is mapped.
                                if (!tabela.Custo && campoLucroTabela.isGreaterThanEqualToZero())
                                    novoPreco.Margem = line[campoLucroTabela].toDecimal();
                            }
                            // Sets PrecoAlterado from whether each price's table is in the
                            // selected list, so prices of other tables are marked unchanged.
                            foreach (var preco in obj.Precos)
                                preco.PrecoAlterado = tabelasPrecos.Contains(preco.TabelaPreco);
                        }
                        if (line.Length >= codigoFabricante1 && codigoFabricante1.isGreaterThanEqualToZero())
                            obj.Codigo_Fabricante1 = line[codigoFabricante1].formatMaxLenght(30);

                        if (line.Length >= codigoFabricante2 && codigoFabricante2.isGreaterThanEqualToZero())
                            obj.Codigo_Fabricante2 = line[codigoFabricante2].formatMaxLenght(30);

                        if (line.Length >= codigosAdicionais && codigosAdicionais.isGreaterThanEqualToZero())
                        {
                            // Splits the cell on the additional code separator and trims each
                            // part. Only non-empty codes not already among the active additional
                            // codes are appended. For example, "111;222; " with ";" as separator
                            // and 222 already active adds only 111.
                            var lstCodigosAdicionais = line[codigosAdicionais].Split(char.Parse(strCaracterCodigoAdicional))
                                .Where(i => !obj.CodigoAdicionalOnlyAtivo.Select(j => j.CodigoAdicional).Contains(i.Trim()) && i.Trim().isNotEmpty()).ToList();

                            if (lstCodigosAdicionais.Any())
                                obj.CodigoAdicional.AddRange(lstCodigosAdicionais.Select(i => new ProdutoCodigoAdicional(obj.Ide, i.Trim())));
                        }

                        if (line.Length >= classe && classe.isGreaterThanEqualToZero())
                        {
                            // The same rule holds for classe, subclasse, marca, familia and grupo.
                            // A positive integer cell is taken as a code and looked up directly.
                            // Other text is looked up by name and, if not found and
                            // isNotMatchNumber holds, saved as a new record with the next code.
                            // For example, "Bebidas" with no class of that name creates one, and
                            // "12" fetches class 12 and creates nothing.
                            var descrClasse = line[classe].formatMaxLenght(30);
                            if (descrClasse.isNotEmpty())
                            {
                                Classe objClasse;
                                if (descrClasse.toInt().isGreaterThanZero())
                                    objClasse = ClasseBLL.get(descrClasse.toInt());
                                else
                                {
                                    objClasse = ClasseBLL.get(descrClasse);
                                    if (objClasse.Codigo.isZero() && descrClasse.isNotMatchNumber())
                                    {
                                        // The new record is saved before it is linked, so the
                                        // product points to a stored entry.
                                        objClasse.Codigo = ClasseBLL.nextCodigo();
                                        objClasse.Nome = descrClasse;
                                        ClasseBLL.save(objClasse);
                                    }
                                }
                                obj.objClasse = objClasse;

                            }
                        }

                        // Uses the same lookup-or-create rule as classe, with a 30 character
                        // limit.
                        if (line.Length >= subclasse && subclasse.isGreaterThanEqualToZero())
                        {
                            var descrSubclasse = line[subclasse].formatMaxLenght(30);

                            if (descrSubclasse.isNotEmpty())
                            {
                                Subclasse objSubclasse;
                                if (descrSubclasse.toInt().isGreaterThanZero())
                                    objSubclasse = SubclasseBLL.get(descrSubclasse.toInt());
                                else
                                {
                                    objSubclasse = SubclasseBLL.get(descrSubclasse);
                                    if (objSubclasse.Codigo.isZero() && descrSubclasse.isNotMatchNumber())
                                    {
                                        objSubclasse.Codigo = SubclasseBLL.nextCodigo();
                                        objSubclasse.Nome = descrSubclasse;
                                        SubclasseBLL.save(objSubclasse);
                                    }
                                }

                                obj.objSubclasse = objSubclasse;

                            }
                        }

                        // Brand text is cut to 50 characters before the lookup, while the other
                        // groupings use 30.
                        if (line.Length >= marca && marca.isGreaterThanEqualToZero())
                        {
                            var descrMarca = line[marca].formatMaxLenght(50);
                            if (descrMarca.isNotEmpty())
                            {
                                Marca objMarca;
                                if (descrMarca.toInt().isGreaterThanZero())
                                    objMarca = MarcaBLL.get(descrMarca.toInt());
                                else
                                {
                                    objMarca = MarcaBLL.get(descrMarca);
                                    if (objMarca.Codigo.isZero() && descrMarca.isNotMatchNumber())
                                    {
                                        objMarca.Codigo = MarcaBLL.nextCodigo();
                                        objMarca.Nome = descrMarca;
                                        MarcaBLL.save(objMarca);
                                    }
                                }

                                obj.objMarca = objMarca;
                            }
                        }

                        if (line.Length >= familia && familia.isGreaterThanEqualToZero())
                        {
                            var descrFamilia = line[familia].formatMaxLenght(30);
                            if (descrFamilia.isNotEmpty())
                            {
                                Familia objFamilia;
                                if (descrFamilia.toInt().isGreaterThanZero())
                                    objFamilia = FamiliaBLL.get(descrFamilia.toInt());
                                else
                                {
                                    objFamilia = FamiliaBLL.get(descrFamilia);
                                    if (objFamilia.Codigo.isZero() && descrFamilia.isNotMatchNumber())
                                    {
                                        objFamilia.Codigo = FamiliaBLL.nextCodigo();
                                        objFamilia.Nome = descrFamilia;
                                        FamiliaBLL.save(objFamilia);
                                    }
                                }
                                obj.objFamilia = objFamilia;
                            }
                        }

                        if (line.Length >= grupo && grupo.isGreaterThanEqualToZero())
                        {
                            var descrGrupo = line[grupo].formatMaxLenght(30);
                            if (descrGrupo.isNotEmpty())
                            {
                                Grupo objGrupo;
                                if (descrGrupo.toInt().isGreaterThanZero())
                                    objGrupo = GrupoBLL.get(descrGrupo.toInt());
                                else
                                {
                                    objGrupo = GrupoBLL.get(descrGrupo);
                                    if (objGrupo.Codigo.isZero() && descrGrupo.isNotMatchNumber())
                                    {
                                        objGrupo.Codigo = GrupoBLL.nextCodigo();
                                        objGrupo.Nome = descrGrupo;
                                        GrupoBLL.save(objGrupo);
                                    }
                                }

                                obj.objGrupo = objGrupo;
                            }
                        }

                        if (line.Length >= localizacao && localizacao.isGreaterThanEqualToZero())
                            obj.Localizacao = line[localizacao].formatMaxLenght(15);

                        // Any nonzero integer turns these flags on: "1" gives true and "0" gives
                        // false.
                        if (line.Length >= indiceExportarBalanca && indiceExportarBalanca.isGreaterThanEqualToZero())
                            obj.Exportar_Balanca = line[indiceExportarBalanca].toInt().isNotZero();

                        if (line.Length >= idxInativo && idxInativo.isGreaterThanEqualToZero())
                            obj.Inativo = line[idxInativo].toInt().isNotZero();

                        // Department and goods origin are stored as the integer value of the cell.
                        if (line.Length >= idxDepartamento && idxDepartamento.isGreaterThanEqualToZero())
                            obj.Departamento = line[idxDepartamento].toInt();

                        if (line.Length >= idxOrigem && idxOrigem.isGreaterThanEqualToZero())
                            obj.Origem_Mercadoria = line[idxOrigem].toInt();

                        if (line.Length >= ean && ean.isGreaterThanEqualToZero())
                            obj.Codigo_EAN = line[ean].formatMaxLenght(20);

                        #region Medicamento
                        // Medicine text fields are cut to their column limits, and the maximum
                        // consumer price is parsed as a decimal.
                        if (line.Length >= idxAbc && idxAbc.isGreaterThanEqualToZero())
                            obj.MedAbc = line[idxAbc].formatMaxLenght(9);

                        if (line.Length >= idxNegPos && idxNegPos.isGreaterThanEqualToZero())
                            obj.MedNegPos = line[idxNegPos].formatMaxLenght(3);

                        if (line.Length >= idxCodigoAnvisa && idxCodigoAnvisa.isGreaterThanEqualToZero())
                            obj.MedCodigoAnvisa = line[idxCodigoAnvisa].formatMaxLenght(3);

                        if (line.Length >= idxPrincipioAtivo && idxPrincipioAtivo.isGreaterThanEqualToZero())
                            obj.MedPrincipioAtivo = line[idxPrincipioAtivo].formatMaxLenght(130);

                        if (line.Length >= idxPrecoMaximoConsumidor && idxPrecoMaximoConsumidor.isGreaterThanEqualToZero())
                            obj.MedPrecoMaximoConsumidor = line[idxPrecoMaximoConsumidor].toDecimal();
                        #endregion

                        // The product is saved before the stock step, so the counting movements
                        // below work with the saved product.
                        ProdutoBLL.saveTransaction(obj, false, false, false, false);

                        //Atualização de estoque
                        if (filiaisSelecionadas.Any())
                        {
                            // Stock is handled per branch through the column labelled "Estoque
                            // filial " plus the branch code; a branch whose column is unmapped is
                            // skipped.
                            Movimento objMovimento = new Movimento();

                            foreach (var filial in filiaisSelecionadas)
                            {
                                var campoEstoque = getIndexCampo("Estoque filial " + filial.Codigo);
                                if (line.Length < campoEstoque || campoEstoque < 0) continue;
                                var estoqueLinha = line[campoEstoque].toDecimal();

                                var estoqueAcutal = Estoque_AtualBLL.getEstoque__Qtde(filial.Codigo, obj);
                                // When the file quantity equals the current stock, nothing is
                                // posted. Otherwise a counting movement holding this single item
                                // is created and made effective, giving one movement per branch
                                // that differs.
                                if (estoqueLinha.Equals(estoqueAcutal)) continue;

                                objMovimento = MovimentoBLL.newContagem(filial, Movimento.TIPO_ATUALIZACAO_ITEM.CSV_PRODUTO.toStringDescription());
                                MovimentoBLL.addInventoryItem(objMovimento, obj, estoqueLinha, Movimento.TIPO_ATUALIZACAO_ITEM.CSV_PRODUTO);
                                Movimento_ProdutoBLL.listByMovimentoForContagem(objMovimento.Ide, 0, 0);
                                MovimentoBLL.efetivarContagem(objMovimento);
                            }
                        }
                    }
                    else
                    {
                        erros.Add("Código do produto é obrigatorio para realizar a importação dos dados.");
                        break;
                    }
                }
                catch (Exception e)
                {
                    erros.Add(string.Format("Linha {0}: {1}", numeroLinha, e.getExceptionMessage()));
                }

                // Each line reports 10 to progress whether it failed or not. The start reports 1,
                // and only an error-free run reports 100.
                progress.Report(10);

                numeroLinha++;
            }

            // Any recorded error from any line sets the final error status and leaves progress
            // without the report of 100.
            if (erros.Any())
                status = "Erro na importação dos dados.";
            else
            {
                status = "Importação concluída.";
                progress.Report(100);
            }
        }


        /// <summary>
        /// Importa o csv pro datatable na tela de importação do satélite
        /// </summary>
        /// <param name="caminhoArquivo"></param>
        /// <returns></returns>
        public static DataTable importProdutoDataTable(string caminhoArquivo)
        {
            // The path is checked first. The file is then loaded and each line split on the field
            // separator, so setCaracters must already have run.
            Tool.validImportManual(caminhoArquivo);
            
            DataTable dataTable = new DataTable();
            allLines = Tool.downloadCsvOrCarregaArquivo(string.Empty, caminhoArquivo).Select(i => i.Split(char.Parse(strCaracter)));
            // Count enumerates the lazy sequence once, and each later call enumerates it again.
            totalLinhas = allLines.Count();
            // header is cleared so that a second load does not keep the columns of the previous
            // file.
            header.Clear();
            
            // The first line fixes the number of columns, named coluna0, coluna1 and so on;
            // getIndexCampo later reads the number back from these names.
            for (int i = 0; i < allLines.First().Count(); i++) 
            {
                DataColumn headerColumn = new DataColumn();
                headerColumn.ColumnName = string.Format("coluna{0}", i);
                dataTable.Columns.Add(headerColumn);
                header.Add(headerColumn.ColumnName);
            }

            var totalColunasPrimeiraLinha = allLines.First().Count();
            // A line with more cells than the first is rejected with its one-based line number, so
            // an extra cell on the third line reports 3. Lines with fewer cells are not rejected
            // here.
            if (allLines.Any(i => i.Count() > totalColunasPrimeiraLinha)) 
                throw new ExceptionFP(string.Format("Arquivo contêm inconsistências nas colunas, verifique a linha: {0}", allLines.ToList().FindIndex(i => i.Count() > totalColunasPrimeiraLinha) + 1));
            
            foreach (var importedLine in allLines) 
            {
                DataRow row = dataTable.NewRow();
                // Each split line fills its row by position through ItemArray.
                row.ItemArray = importedLine;
                dataTable.Rows.Add(row);
            }

            return dataTable;
        }

        /// <summary>
        /// Cria todas as colunas do grid de preview na tela de importação do satélite
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="template"></param>
        public static void importProdutoGridAddColuna(DevExpress.Xpf.Grid.GridControl grid, DataTemplate template)
        {
            // Each header name becomes a column 140 wide, bound to the DataTable column of that
            // name, tagged with the same name, and given the shared combo box template as its
            // header.
            foreach (var colunaStr in header)
            {
                var coluna = new DevExpress.Xpf.Grid.GridColumn()
                {
                    FieldName = colunaStr,
                    Tag = colunaStr,
                    HeaderTemplate = template,
                    Width = 140
                };
                
                grid.Columns.Add(coluna);
            }
        }

        /// <summary>
        /// Cria um template com os campos de escolha na linha da coluna
        /// </summary>
        /// <param name="filiais"></param>
        /// <param name="tabelaPrecos"></param>
        /// <returns></returns>
        public static DataTemplate importProdutoGridHeaderTemplateConfig(List<Filial> filiais, List<TabelaPreco> tabelaPrecos)
        {
            // The options are sorted by display text and bound as the combo box source, which
            // shows Item and returns Valor.
            var opcoes = new Binding();
            opcoes.Source = importProdutoPopularCombobox(filiais, tabelaPrecos).OrderBy(i => i.Item);

            var cbe_factory = new FrameworkElementFactory(typeof(DevExpress.Xpf.Editors.ComboBoxEdit));
            cbe_factory.SetValue(DevExpress.Xpf.Editors.ComboBoxEdit.WidthProperty, 110d);
            cbe_factory.SetBinding(DevExpress.Xpf.Editors.ComboBoxEdit.ItemsSourceProperty, opcoes);
            cbe_factory.SetValue(DevExpress.Xpf.Editors.ComboBoxEdit.DisplayMemberProperty, "Item");
            cbe_factory.SetValue(DevExpress.Xpf.Editors.ComboBoxEdit.ValueMemberProperty, "Valor");

            // All headers share one template, and the factory builds a separate combo box for each
            // header.
            DataTemplate dataTemplate = new DataTemplate();
            dataTemplate.VisualTree = cbe_factory;

            return dataTemplate;
        }


        /// <summary>
        /// Popula o combobox com as escolhas unicas
        /// </summary>
        /// <returns></returns>
        private static List<ProdutoImportWrapper> importProdutoPopularCombobox(List<Filial> filiaisSelecionadas, List<TabelaPreco> tabelasSelecionadas)
        {
            var retorno = new List<ProdutoImportWrapper>();

            #region Dados

            // Each enum field becomes an option with its description as text and its integer value
            // as value, except Custo, PrecoVenda, Lucro and EstoqueAtualFilialDefault.
            foreach (ProdutoImportCampos item in Enum.GetValues(typeof(ProdutoImportCampos)))
            {
                if (item.Equals(ProdutoImportCampos.Custo) ||
                    item.Equals(ProdutoImportCampos.PrecoVenda) ||
                    item.Equals(ProdutoImportCampos.Lucro) ||
                    item.Equals(ProdutoImportCampos.EstoqueAtualFilialDefault))
                    continue;

                importWrapper = new ProdutoImportWrapper();
                importWrapper.Item = item.toStringDescription();
                importWrapper.Valor = item.toInt().ToString();
                retorno.Add(importWrapper);
            }
            #endregion Dados

            #region Lista filiais selecionadas
            if (filiaisSelecionadas.Any())
            {
                foreach (var filial in filiaisSelecionadas)
                {
                    // Branch options show the branch code and carry the branch, but set no Valor.
                    importWrapper = new ProdutoImportWrapper();
                    importWrapper.Filial = filial;
                    importWrapper.Item = filial.Codigo.ToString();
                    retorno.Add(importWrapper);
                }
            }
            #endregion Lista filiais selecionadas

            #region Lista tabelas de preço selecionadas
            if (tabelasSelecionadas.Any())
            {
                foreach (var tabela in tabelasSelecionadas)
                {
                    // Each table adds an option named after the table. Tables that are not cost
                    // tables also add a margin option labelled "Lucro tabela " plus the name,
                    // whose value is "LTab" plus the table Id, so Id 5 gives "LTab5".
                    importWrapper = new ProdutoImportWrapper();
                    importWrapper.TabelaPreco = tabela;
                    importWrapper.Item = tabela.Nome;
                    retorno.Add(importWrapper);
                    if (tabela.Custo)
                        continue;

                    importWrapper = new ProdutoImportWrapper();

                    importWrapper.Item = "Lucro tabela " + tabela.Nome;
                    importWrapper.Valor = string.Format("LTab{0}", tabela.Id);
                    retorno.Add(importWrapper);
                }
            }
            #endregion Lista tabelas de preço selecionadas

            return retorno;
        }

        /// <summary>
        /// Pre seleciona o campo que será combinado com a coluna.
        /// </summary>
        /// <param name="cbe"></param>
        /// <param name="index"></param>
        public static void fillCampoPadrao(DevExpress.Xpf.Editors.ComboBoxEdit cbe, int index, TabelaPreco custoPadrao, List<TabelaPreco> tabelaPrecos, List<Filial> filiais)
        {
            // The default sale price label uses the first non-cost table. When there is none, the
            // label has no table name.
            var tabelaPrecoPadrao = "Tabela " + tabelaPrecos.Where(i => !i.Custo).Select(i => i.Nome).FirstOrDefault();

            // The column index is compared with each field's integer value, so column 3 gets the
            // field whose value is 3. The first match with a description sets the combo text and
            // ends the search.
            foreach (ProdutoImportCampos enumItem in Enum.GetValues(typeof(ProdutoImportCampos)))
            {
                if (index.Equals(enumItem.toInt()))
                {
                    if (enumItem.toStringDescription().isEmpty())
                        continue;

                    // Cost, sale price, margin and default stock get labels built from the tables
                    // and branches. With "Varejo" as the first table that is not a cost table,
                    // Lucro takes "Tabela Varejo" minus "Tabela" and gives "Lucro tabela Varejo".
                    // The default stock label uses branch code 1, and has no code when that branch
                    // is not in the list.
                    if (enumItem.Equals(ProdutoImportCampos.Custo))
                        cbe.SelectedText = "Tabela " + custoPadrao.Nome;
                    else if (enumItem.Equals(ProdutoImportCampos.PrecoVenda))
                        cbe.SelectedText = tabelaPrecoPadrao;
                    else if (enumItem.Equals(ProdutoImportCampos.Lucro))
                        cbe.SelectedText = "Lucro tabela" + tabelaPrecoPadrao.Substring("Tabela".Length);
                    else if (enumItem.Equals(ProdutoImportCampos.EstoqueAtualFilialDefault))
                        cbe.SelectedText = string.Format("Estoque filial {0}", filiais.Where(i => i.Codigo.Equals(1)).Select(i => i.Codigo.ToString()).FirstOrDefault());
                    else
                        cbe.SelectedText = enumItem.toStringDescription();

                    break;
                }
            }

        }

        /// <summary>
        /// Ao confirmar a importação salva os campos selecionados, no model da configuração de importação de produtos.
        /// </summary>
        /// <param name="colunasSelecionadas"></param>
        /// <param name="camposSelecionados"></param>
        public static void saveCampoSelecionado(List<string> colunasSelecionadas, List<string> camposSelecionados, ProdutoImportConfig importProdutoConfig)
        {
            // Each column's position picks its selected field. The value is written to every
            // config property whose name matches the column, ignoring case and accents, and
            // columns with no matching property are ignored.
            if (colunasSelecionadas.Any())
            {
                foreach (var itemColuna in colunasSelecionadas)
                {
                    //Pega o indice da coluna para selecionar o campo correspondente.
                    var index = colunasSelecionadas.FindIndex(i => i.Equals(itemColuna));
                    //Guarda o campo selecionado conforme o indice.
                    var itemSelecionado = camposSelecionados[index].ToString();

                    //Salva os campos da configuração de acordo com as informações dos parâmetros.
                    foreach (var property in importProdutoConfig.GetType().GetProperties())
                    {
                        if (itemColuna.equalsIgnoreCaseAccents(property.Name))
                            property.SetValue(importProdutoConfig, itemSelecionado);
                    }
                }
            }
            else
                importProdutoConfig = new ProdutoImportConfig();

            //Salva o model de configuração
            ProdutoImportConfigBLL.save(importProdutoConfig);
        }

        /// <summary>
        /// Busca o campo salvo na configuração e pré-seleciona na tela de importação
        /// </summary>
        /// <param name="cbe"></param>
        /// <param name="coluna"></param>
        public static void fillCampoSalvo(DevExpress.Xpf.Editors.ComboBoxEdit cbe, ProdutoImportConfig importProdutoConfig, string coluna)
        {

            //Atraves da coluna do grid, seleciona o campo que foi salvo na configuração
            //de acordo com o NOME da propriedade.
            foreach (var property in importProdutoConfig.GetType().GetProperties())
            {
                // Matches the column to a config property the same way saveCampoSelecionado writes
                // it, and the stored text becomes the combo selection.
                if (coluna.equalsIgnoreCaseAccents(property.Name))
                {
                    cbe.SelectedText = property.GetValue(importProdutoConfig).ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// Reads both separators from the toolbar editors, treating null as empty, and rejects
        /// empty or equal values before any file is split.
        /// </summary>
        public static void setCaracters(DevExpress.Xpf.Bars.BarEditItem eiCaracterCampos, DevExpress.Xpf.Bars.BarEditItem eiCaracterAdicionais)
        {
            strCaracter = eiCaracterCampos.EditValue == null ? string.Empty : eiCaracterCampos.EditValue.ToString();
            strCaracterCodigoAdicional = eiCaracterAdicionais.EditValue == null ? string.Empty : eiCaracterAdicionais.EditValue.ToString();

            if (strCaracter.isEmpty())
                throw new ExceptionFP("Informe o caracter usado para separar os campos.");

            if (strCaracterCodigoAdicional.isEmpty())
                throw new ExceptionFP("Informe o caracter usado para separar os códigos adicionais.");

            // With equal separators, the additional codes cell would be split into separate
            // fields, so the two must differ.
            if (strCaracter.Equals(strCaracterCodigoAdicional))
                throw new ExceptionFP("Caracter de importação de produto e código não podem ser iguais");
        }
	}
}
