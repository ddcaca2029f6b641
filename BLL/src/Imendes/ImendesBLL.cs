/*
 * Synchronises product tax data with the IMendes service and records the results locally.
 * runSyncImendes validates the setup and builds the state list from a bitmask. It then loops: load
 * a batch of products, mark them as sent, post a request built from them, and apply each returned
 * group to the matching products. Applying a group resolves or creates a tax class, a CEST record,
 * and operation and per-state rows. State is shared through static fields (the log counter and
 * text, the progress worker, the state list and the current batch), so runs must not overlap. The
 * loop ends when a batch comes back empty or a call throws.
 */
using ApiImendes.Responses.Tributos;
using BLL.Configs;
using Entity;
using Entity.Enumerators.EstoqueEnumerators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection.Emit;
using System.Resources;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Imendes
{
    public class ImendesBLL
    {
        #region Atributos
        /// <summary>
        /// Number prefixed to each log line; reset per run and incremented by insertLog unless
        /// addStep is false.
        /// </summary>
        public static int step = 0;
        /// <summary>
        /// Accumulated log text; its contents decide at the end of a run whether the last-sync
        /// marker is saved.
        /// </summary>
        public static string logHistory = String.Empty;
        public static string errorHistory = String.Empty;
        /// <summary>
        /// Receives ReportProgress on every log line, so the worker assigned here must have
        /// WorkerReportsProgress enabled or BackgroundWorker throws InvalidOperationException.
        /// </summary>
        public static BackgroundWorker worker = new BackgroundWorker();
        private static string ImendesClasseImpostoName = "IMendes";
        /// <summary>
        /// Descriptions of the states selected in the branch's bitmask; sent in every request and
        /// iterated when tax class operations are built.
        /// </summary>
        private static List<string> Ufs = new List<string>();
        /// <summary>
        /// Current batch; evalGroupReponse searches it for returned codes, so it must be the same
        /// list the request was built from.
        /// </summary>
        private static List<Produto> produtos = new List<Produto>();
        public static DateTime DateToSync = new DateTime();
        #endregion Atributos

        #region Methods

        /// <summary>
        /// Throws ExceptionFP with a user message when IMendes is switched off for the bridge, when
        /// no serial exists for the branch, or when validImendes rejects the bridge settings.
        /// </summary>
        public static void isValidRunImendes()
        {
            if (!Login.get.Bridge.isImendes)
                throw new ExceptionFP("A sincronia do IMendes está desativada.");

            if (KeysBLL.getSerial(Keys.TIPO.SerialIMendes, Login.get.Filial).Serie.isEmpty())
                throw new ExceptionFP("Não foi encontrado serial para o módulo do Imendes, verifique!");

            Bridge_ConfigBLL.validImendes(Login.get.Bridge);
        }

        /// <summary>
        /// Faz o consumo dos produtos e adiciona a classe de imposto correta.
        /// </summary>
        /// <param name="operacaoCompra">Operação de compra para inserir os tributos do Imendes para a entrada de produtos.</param>
        /// <param name="operacaoVenda">Operação de venda para inserir os tributos do Imendes para a saída de produtos.</param>
        public static void runSyncImendes(BackgroundWorker workerImendes, DateTime initialDateToSync, Operacao operacaoCompra, Operacao operacaoVenda, string appVersion)
        {
            // Runs before any read or save below.
            Connection.Instance.changeToLocal();
            step = 0;
            // Clearing both histories keeps the "Erro" check at the end limited to this run's
            // lines.
            logHistory = errorHistory = string.Empty;
            DateToSync = initialDateToSync;
            // Must be assigned before the first insertLog, which reports progress through this
            // worker.
            worker = workerImendes;
            insertLog("> Iniciando sincronia do IMendes ");

            // Runs after the first log line, so a failure leaves "1> Iniciando..." in the log; the
            // exception leaves the method and the last-sync marker is not saved.
            isValidRunImendes();

            // Computed once per run; every batch uses the same state list.
            fillUfs();

            do
            {
                // Each pass asks for at most LimiteItensImendes products using the original start
                // date and replaces the shared batch.
                produtos = ProdutoBLL.listForImendes(Login.get.Bridge.LimiteItensImendes, initialDateToSync);

                if (produtos.isEmpty())
                    break;

                insertLog("> Preparando novo bloco de registros do IMendes.");

                // Stamps the send date on each product before the request goes out.
                setProdutoImentesDataEnvio(produtos);

                // Building the request also sets CodigoEnvioImendes on each product, which the
                // matching step relies on; it throws when no product passes validation, ending the
                // run.
                var tributosResponse = new ApiIMendes.Providers.TributosProvider().postTributos(createTributosRequestImendes(produtos, Ufs));

                insertLog($"> IMendes retornou: {tributosResponse.cabecalho.prodRet} de {tributosResponse.cabecalho.prodEnv} produtos");

                evalReponse(tributosResponse, operacaoCompra, operacaoVenda);

                // Each batch's response header is stored as a JSON log entry.
                LogBLL.save(new Log(Login.get.Filial, Login.get.User, Tipo.Gravar.ToString(),
                                "IMendes", Newtonsoft.Json.JsonConvert.SerializeObject(tributosResponse.cabecalho), appVersion));

            } while (true);

            // Case-sensitive text search over the whole run's log; any line containing "Erro"
            // blocks saving the last-sync marker.
            if (!logHistory.Contains("Erro"))
                Bridge_ConfigBLL.saveLastSyncImendes();

            insertLog("> Finalizada sincronia dos registros do IMendes.");
        }

        /// <summary>
        /// Groups are applied one by one in response order; an exception in one group stops the
        /// rest.
        /// </summary>
        private static void evalReponse(ApiImendes.Responses.TributosResponse tributosResponse, Operacao operacaoCompra, Operacao operacaoVenda)
        {
            foreach (var grupoResponse in tributosResponse.grupo)
                evalGroupReponse(grupoResponse, operacaoCompra, operacaoVenda);
        }

        /// <summary>
        /// Groups without product codes are skipped. The tax class and CEST are resolved once per
        /// group and shared by all its products. A class created for the first product stays in
        /// classeImposto and is reused for the others.
        /// </summary>
        private static void evalGroupReponse(GrupoResponse grupoResponse, Operacao operacaoCompra, Operacao operacaoVenda)
        {
            if (grupoResponse.produto.isNotEmpty())
            {
                var classeImposto = ClasseImpostoBLL.findByImendes(grupoResponse, operacaoCompra, operacaoVenda, Ufs);
                // Rule for the branch's own state; null when the response has none, and the
                // benefit code then compares as an empty string.
                var regraResponseCurrentUf = grupoResponse.regra.Where(i => i.uf.Equals(Login.get.Filial.UF)).FirstOrDefault();
                // The state rule's CEST wins; the group CEST is used when the rule is missing or
                // its CEST has no digits. Example: "28.038.00" becomes "2803800".
                var cestFromResponse = regraResponseCurrentUf?.cest?.removeCaracteresExcetoOnlyNumero();
                if (cestFromResponse.isEmpty())
                    cestFromResponse = grupoResponse?.cest?.removeCaracteresExcetoOnlyNumero();
                // Looked up once per group; an empty id triggers creation below the first time a
                // product needs it.
                var cestIde = CESTBLL.getByCodigo(cestFromResponse ?? String.Empty).Ide;

                foreach (var codProduto in grupoResponse.produto)
                {
                    // The returned code is passed through trimStartUntil with '0' and the sent
                    // code's length, then compared with CodigoEnvioImendes; the first match is
                    // used.
                    var produto = produtos.Where(i => i.CodigoEnvioImendes == codProduto.trimStartUntil('0', i.CodigoEnvioImendes.Length)).FirstOrDefault();

                    // Unmatched codes are logged and skipped; their ProdutoImendes rows are not
                    // touched.
                    if (produto == null)
                    {
                        insertLog($"> Código do produto não encontrado no envio:{codProduto}");
                        continue;
                    }

                    // A new class is built only when the lookup found nothing and the group
                    // carries rules; it is derived from the current product's class.
                    if ((classeImposto == null || classeImposto.Ide.isEmpty()) && grupoResponse.regra.Any())
                        classeImposto = createClasseImposto(grupoResponse, operacaoCompra, operacaoVenda, produto.ClasseImposto);

                    // Fields are compared in digit-only form, so product NCM "2202.10.00" equals
                    // response "22021000". The NCM counts only when the response supplies one. The
                    // product is saved only if some field differs.
                    if (produto.ClasseImposto__Ide.isNotEquals(classeImposto.Ide) ||
                        (grupoResponse.ncm.removeCaracteresExcetoOnlyNumero().isNotEmpty() && !produto.NCM.removeCaracteresExcetoOnlyNumero().Equals(grupoResponse.ncm.removeCaracteresExcetoOnlyNumero())) ||
                        !produto.CEST__Codigo.removeCaracteresExcetoOnlyNumero().Equals(cestFromResponse) ||
                        !produto.CProdANP.removeCaracteresExcetoOnlyNumero().Equals(grupoResponse.codANP.removeCaracteresExcetoOnlyNumero()) ||
                        !produto.Beneficio_UF.Equals(regraResponseCurrentUf?.codBenef ?? String.Empty))
                    {
                        // Once any field differs, the class and the benefit code are overwritten;
                        // the benefit becomes empty when the branch's state rule is missing.
                        produto.ClasseImposto__Ide = classeImposto.Ide;
                        produto.Beneficio_UF = regraResponseCurrentUf?.codBenef ?? String.Empty;

                        // An empty response NCM keeps the product's current NCM.
                        if (grupoResponse.ncm.removeCaracteresExcetoOnlyNumero().isNotEmpty())
                            produto.NCM = grupoResponse.ncm.removeCaracteresExcetoOnlyNumero();
                        // This tests cestFromResponse, so a CEST from either the state rule or the
                        // group is applied to the product.
                        if (cestFromResponse.isNotEmpty())
                        {
                            // The new CEST takes the product NCM just updated above, and its id is
                            // kept in cestIde for the remaining products of the group.
                            if (cestIde.isEmpty())
                                cestIde = createCEST(cestFromResponse, produto.NCM);

                            produto.CEST = cestIde;
                        }
                        // ANP code is overwritten only with a non-empty value.
                        if (grupoResponse.codANP.removeCaracteresExcetoOnlyNumero().isNotEmpty())
                            produto.CProdANP = grupoResponse.codANP.removeCaracteresExcetoOnlyNumero();

                        ProdutoBLL.saveLight(produto);
                    }

                    // Runs for every matched product, changed or not: the id is generated if
                    // missing, DataDevolucao is set back to the default date, and the send date is
                    // refreshed.
                    produto.ProdutoImendes.Ide = produto.ProdutoImendes.Ide.genGuidIfEmpty();
                    produto.ProdutoImendes.Produto__Ide = produto.Ide;
                    produto.ProdutoImendes.DataDevolucao = Tool.getDefaultDateTime();
                    produto.ProdutoImendes.DataEnvio = DateTime.Now;
                    ProdutoImendesBLL.save(produto.ProdutoImendes);
                }
            }
        }

        /// <summary>
        /// Creates a CEST with a new Guid and the given code and NCM, saves it through saveToBridge
        /// and returns its id.
        /// </summary>
        private static Guid createCEST(string cest, string ncm)
        {
            var cestInsert = new CEST();
            cestInsert.Ide = cestInsert.Ide.genGuidIfEmpty();
            cestInsert.Codigo = cest;
            cestInsert.NCM = ncm;

            CESTBLL.saveToBridge(cestInsert);

            return cestInsert.Ide;
        }

        private static void fillUfs()
        {
            // Each enum member whose int value is contained in the UfsImendes mask adds its
            // description, in the value order Enum.GetValues returns.
            Ufs = Enum.GetValues(typeof(UfForBitwise)).Cast<UfForBitwise>()
                .Where(i => i.toInt().containsBitwise(Login.get.Bridge.UfsImendes)).Select(i => i.toStringDescription()).ToList();
        }

        /// <summary>
        /// Records the pre-send state: links ProdutoImendes to the product, sets the send date and
        /// saves each row.
        /// </summary>
        private static void setProdutoImentesDataEnvio(List<Produto> produtos)
        {
            foreach (var produto in produtos)
            {
                produto.ProdutoImendes.Produto__Ide = produto.Ide;
                produto.ProdutoImendes.DataEnvio = DateTime.Now;

                // Fills DataDevolucao only when it still holds the default date; evalGroupReponse
                // resets it later for matched products.
                if (produto.ProdutoImendes.DataDevolucao.isDefaultDate())
                    produto.ProdutoImendes.DataDevolucao = DateTime.Now;

                ProdutoImendesBLL.save(produto.ProdutoImendes);
            }
        }

        /// <summary>
        /// Faz a atribuição da classe de imposto.
        /// </summary>
        /// <param name="classeImpostoAtual">Classe de imposto encontrada na tabela de produtos.</param>
        private static ClasseImposto createClasseImposto(GrupoResponse grupoResponse, Operacao operacaoCompra, Operacao operacaoVenda, ClasseImposto classeImpostoAtual)
        {
            // Loads the product's current class, renames it from the group, the sale operation
            // code and the branch state, then works on a transaction clone. The clone is returned
            // as the group's class.
            var classeImposto = ClasseImpostoBLL.get(classeImpostoAtual.Ide);
            classeImposto.Nome = grupoResponse.createNomeForClasseImposto(operacaoVenda.Codigo, Login.get.Filial.UF);
            var classeImpostoTransaction = ClasseImpostoBLL.cloneClasseImpostoTransaction(classeImposto);

            // For each state, the sale operation is updated before the purchase one; an operation
            // whose code is zero is skipped.
            foreach (var uf in Ufs)
            {
                var regra = grupoResponse.getRegra(uf);

                if (operacaoVenda.Codigo.isNotZero())
                {
                    // Existing operation row is matched by operation code; when none exists,
                    // updateClasseImpostoOperacao creates a new one.
                    var classeImpostoOperacao = classeImpostoTransaction.Operacoes.Where(i => i.Operacao__Codigo.Equals(operacaoVenda.Codigo)).FirstOrDefault();
                    updateClasseImpostoOperacao(classeImpostoTransaction, classeImpostoOperacao, grupoResponse, regra, operacaoVenda, uf);
                }

                if (operacaoCompra.Codigo.isNotZero())
                {
                    var classeImpostoOperacao = classeImpostoTransaction.Operacoes.Where(i => i.Operacao__Codigo.Equals(operacaoCompra.Codigo)).FirstOrDefault();
                    updateClasseImpostoOperacao(classeImpostoTransaction, classeImpostoOperacao, grupoResponse, regra, operacaoCompra, uf);
                }
            }

            return classeImpostoTransaction;
        }

        /// <summary>
        /// Atualiza a operação pertencente a classe de imposto.
        /// </summary>
        /// <param name="classeImposto">Classe de imposto para identificar a sua operação pelo IDE.</param>
        /// <param name="classeImpostoOperacao">Operação a ser atualizada com os dados da regra do Imendes.</param>
        /// <param name="grupoResponse">Grupo com a regra principal dos impostos.</param>
        /// <param name="regra">Regras do Imendes.</param>
        /// <param name="operacao">Operação com a CFOP geral.</param>
        /// <param name="uf">UF para pesquisar a CFOP da operação específica.</param>
        private static void updateClasseImpostoOperacao(ClasseImposto classeImposto, ClasseImpostoOperacao classeImpostoOperacao, GrupoResponse grupoResponse, RegraResponse regra, Operacao operacao, string uf)
        {
            // Fills an operation row from the state rule and the group's PIS/COFINS and IPI data,
            // makes sure a row exists for the state, and saves it with the class.
            if (classeImpostoOperacao == null)
                classeImpostoOperacao = new ClasseImpostoOperacao();

            classeImpostoOperacao.Ide = classeImpostoOperacao.Ide.genGuidIfEmpty();
            classeImpostoOperacao.ClasseImposto__Ide = classeImposto.Ide;
            classeImpostoOperacao.DataAlteracao = DateTime.Now;

            // Sale operations take the PDV rate minus FCP; purchase operations take the ICMS rate
            // minus FCP.
            classeImpostoOperacao.IcmsPerc = operacao.isSaida() ? regra.getIcmsPdvMenosFcp() : regra.getAliqIcmsMenosFcp();
            // Rates arrive as strings and are converted with toDecimal using the comma and dot
            // arguments.
            classeImpostoOperacao.IcmsPercRedBc = regra.reducaobcicms.toDecimal(",", ".");
            classeImpostoOperacao.IcmsBcstMva = regra.iva.toDecimal(",", ".");
            classeImpostoOperacao.IcmsPercSt = regra.aliqicmsst.toDecimal(",", ".");
            classeImpostoOperacao.IcmsPercRedBcSt = regra.reducaobcicmsst.toDecimal(",", ".");
            classeImpostoOperacao.FcpPerc = regra.fcp.toDecimal(",", ".");
            classeImpostoOperacao.IcmsPercDiferido = regra.pDifer.toDecimal(",", ".");
            classeImpostoOperacao.IcmsPercDeson = regra.icmsdeson.toDecimal(",", ".");

            // The exemption reason is set only when the exempt percentage is above zero; otherwise
            // the previous value stays.
            if (classeImpostoOperacao.IcmsPercDeson.isGreaterThanZero())
                classeImpostoOperacao.MotivoDesonerado = Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.MotivoDesoneracao.Imendes.toInt();

            classeImpostoOperacao.Cfop__Codigo = operacao.isSaida() ? regra.cfopVenda : regra.cfopCompra;
            // Simples branches get the CSOSN, other branches get the CST.
            classeImpostoOperacao.IcmsCst = Login.get.Filial.OptanteSimples ? regra.getCsosn() : regra.getCst();
            classeImpostoOperacao.PisCofinsTipo = operacao.isSaida() ? grupoResponse.piscofins.cstSai : grupoResponse.piscofins.cstEnt;
            classeImpostoOperacao.PisPerc = grupoResponse.piscofins.aliqPIS.toDecimal(",", ".");
            classeImpostoOperacao.CofinsPerc = grupoResponse.piscofins.aliqCOFINS.toDecimal(",", ".");
            classeImpostoOperacao.IpiCst = operacao.isSaida() ? grupoResponse.ipi.cstSai : grupoResponse.ipi.cstEnt;
            classeImpostoOperacao.IpiPerc = grupoResponse.ipi.aliqIPI.toDecimal(",", ".");
            classeImpostoOperacao.CodEnq = grupoResponse.ipi.codenq.toInt();
            classeImpostoOperacao.Operacao__Codigo = operacao.Codigo;

            // A missing state row, or one with an empty Ide, is replaced by a new row holding only
            // ids, date and state, which is appended to Ufs.
            var classeImpostoOperacaoUf = classeImpostoOperacao.Ufs.Where(i => i.Uf.Equals(uf)).FirstOrDefault();

            if (classeImpostoOperacaoUf == null || classeImpostoOperacaoUf.Ide.isEmpty())
            {
                classeImpostoOperacaoUf = new ClasseImpostoOperacaoUf();
                classeImpostoOperacaoUf.Ide = classeImpostoOperacaoUf.Ide.genGuidIfEmpty();
                classeImpostoOperacaoUf.ClasseImpostoOperacao__Ide = classeImpostoOperacao.Ide;
                classeImpostoOperacaoUf.DataAlteracao = DateTime.Now;
                classeImpostoOperacaoUf.Uf = uf;

                classeImpostoOperacao.Ufs.Add(classeImpostoOperacaoUf);
            }

            ClasseImpostoOperacaoBLL.saveTransaction(classeImposto, classeImpostoOperacao);
        }

        /// <summary>
        /// Cria o request do post do IMendes com: CNPJ, CNAE, CRT(Enquadramento), UF e Produtos.
        /// </summary>
        /// <param name="produtos">Produtos que serão enviados para o IMendes.</param>
        /// <param name="UFs">Lista de estados que terão os impostos editados.</param>
        public static ApiImendes.Requests.TributosRequest createTributosRequestImendes(List<Produto> produtos, List<string> UFs)
        {
            // Builds the request header from the logged-in branch and the product list from the
            // batch. Products that fail validation are left out. The whole request is then checked
            // and may throw.
            var tributosRequest = new ApiImendes.Requests.TributosRequest();
            tributosRequest.cabecalho = new ApiImendes.Requests.Tributos.CabecalhoRequest()
            {
                cnpj = Login.get.Filial.CNPJ.removeCaracteresExcetoOnlyNumero().formatMaxLenght(14),
                cnae = Login.get.Filial.Cnae.removeCaracteresExcetoOnlyNumero().formatMaxLenght(7),
                crt = Login.get.Filial.RegimeTributario,
                regimeEspecial = Login.get.Filial.RegimeEspecial,
                codFaixa = Login.get.Filial.Faixa,
                regimeTrib = Login.get.Filial.OptanteSimples ? "S" : Login.get.Filial.Faixa.Equals(99) ? "R" : "P",
                amb = Login.get.DebugMode ? 1 : 2,
                contribuinte = 0
            };
            tributosRequest.Uf = UFs;

            foreach (var produto in produtos)
            {
                var produtosRequest = new ApiImendes.Requests.Tributos.ProdutosRequest();

                #region CodigoEnvioImendes
                // An EAN of length 8, 12, 13 or 14 is sent as type 0. Otherwise a non-empty
                // internal code, cut to 20 characters, is sent as type 1. If neither applies,
                // CodigoEnvioImendes keeps its earlier value.
                if (produto.Codigo_EAN.Length.Equals(8) || produto.Codigo_EAN.Length.Equals(12) || produto.Codigo_EAN.Length.Equals(13) || produto.Codigo_EAN.Length.Equals(14))
                {
                    produto.CodigoEnvioImendes = produtosRequest.codigo = produto.Codigo_EAN;
                    produtosRequest.tipoCodigo = 0;
                }
                else if (produto.Codigo.isNotEmpty())
                {
                    produto.CodigoEnvioImendes = produtosRequest.codigo = produto.Codigo.formatMaxLenght(20);
                    produtosRequest.tipoCodigo = 1;
                }

                // A known IMendes id switches the type to 2 and is sent alongside any code already
                // set.
                if (produto.ProdutoImendes.IdImendes.isNotZero())
                {
                    produtosRequest.codIMendes = produto.ProdutoImendes.IdImendes;
                    produtosRequest.tipoCodigo = 2;
                }
                #endregion PrimCodigoEnvioImendes

                // Description has special characters removed and is cut to 60 characters.
                produtosRequest.descricao = produto.Nome.removeCaracteresEspeciais().formatMaxLenght(60);
                produtosRequest.refeicao = produto.ProdutoImendes.TipoRefeicao ? "S" : "N";

                // A product left out here can still carry the CodigoEnvioImendes assigned above.
                if (isValidProdutosRequest(produtosRequest))
                    tributosRequest.produto.Add(produtosRequest);
            }

            // Runs after the loop, so a batch where every product was rejected throws at the
            // product check.
            isValidTributosRequest(tributosRequest);

            return tributosRequest;
        }

        /// <summary>
        /// Valid when the description is non-empty and either the type is 2 with an IMendes id
        /// present, or the code has 1 to 20 characters. Example: a 13-digit EAN passes.
        /// </summary>
        public static bool isValidProdutosRequest(ApiImendes.Requests.Tributos.ProdutosRequest produtosRequest)
        {
            return produtosRequest.descricao.isNotEmpty() &&
                    ((produtosRequest.tipoCodigo.Equals(2) && produtosRequest.codIMendes.HasValue) ||
                    (produtosRequest.codigo.Length <= 20 && produtosRequest.codigo.Length > 0));
        }

        /// <summary>
        /// Checks run in order and the first failing one throws ExceptionFP.
        /// </summary>
        public static void isValidTributosRequest(ApiImendes.Requests.TributosRequest tributosRequest)
        {
            if (tributosRequest.cabecalho.cnpj.isEmpty())
                throw new ExceptionFP("CNPJ inválido para a sincronia do IMendes.");

            if (tributosRequest.cabecalho.cnae.isEmpty())
                throw new ExceptionFP("CNAE para a sincronia do IMendes.");

            if (tributosRequest.cabecalho.crt.isZero())
                throw new ExceptionFP("CRT inválido para a sincronia do IMendes.");

            if (tributosRequest.cabecalho.codFaixa.isZero())
                throw new ExceptionFP("Faixa inválido para a sincronia do IMendes.");

            if (tributosRequest.cabecalho.regimeTrib.isEmpty())
                throw new ExceptionFP("Regime tributário inválido para a sincronia do IMendes.");

            if (tributosRequest.Uf.isEmpty())
                throw new ExceptionFP("Nenhuma UF informada para a sincronia do IMendes.");

            if (tributosRequest.produto.isEmpty())
                throw new ExceptionFP("Nenhum produto para a sincronia do IMendes.");
        }

        /// <summary>
        /// The counter is incremented before writing, so a run's first line reads "1&gt; ...";
        /// addStep false reuses the current number. Each call reports progress 10, where the
        /// worker's handler can read logHistory.
        /// </summary>
        public static void insertLog(string log, bool addStep = true)
        {
            if (addStep)
                step++;

            logHistory += $"{step}{log}{Environment.NewLine}";
            worker.ReportProgress(10);
        }
        #endregion Methods
    }
}
