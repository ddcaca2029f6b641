/*
 * Manages label records: it validates and saves them, re-points their foreign keys, creates them
 * from movements, transfers or product lists, loads them for printing and prints them with
 * DevExpress reports. Saving goes through save, which inserts or updates depending on whether the
 * Ide already exists, and the transactional entry points wrap that work in DbHelper.get's
 * Begin/Commit and roll back on any exception. The print queries join product data and then pass
 * through fillListEtiqueta, which attaches promotions, prices and main photos using three batched
 * queries. The print methods rebuild a report layout from the bytes in EtiquetaReport, fill a list
 * data source with blank entries followed by repeated items, and send it to a printer or a preview
 * dialog. Login.get supplies the current user and the sync-bridge flag, and DbHelper.get holds the
 * shared transaction.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using Entity;
using Entity.Enumerators;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Stateless static service; each method creates its own EtiquetaDAL, so nothing is shared
    /// between calls except Login.get and DbHelper.get.
    /// </summary>
    public class EtiquetaBLL
    {
        /// <summary>
        /// Throws ExceptionFP with a user-facing message when the product code or the quantity is
        /// zero; save calls it before the existence check, so invalid labels never reach insert or
        /// update.
        /// </summary>
        private static void isValid(Etiqueta o)
        {
            if (o.Produto.Codigo.Equals(0))
                throw new ExceptionFP("É necessário informar um produto para a etiqueta");
            if (o.Produto.Codigo.Equals(0))
                throw new ExceptionFP("É necessário informar um funcionário para a etiqueta");
            if (o.Qtde.Equals(0))
                throw new ExceptionFP("É necessário informar a quantidade para a etiqueta");
        }
        /// <summary>
        /// An empty Guid means the movement has not been saved yet, so there is nothing to link the
        /// labels to.
        /// </summary>
        public static void isMovValidParaGerarEtiqueta(Guid ide)
        {
            if (ide.isEmpty())
                throw new ExceptionFP("Grave a sequência antes");
        }
        /// <summary>
        /// Checks the carnê preconditions in order: the movement's financial part is effective, its
        /// operation has a carnê layout Ide, and at least one active financial entry is an
        /// installment plan.
        /// </summary>
        public static void isValidMovimentoCarne(Movimento movimento)
        {
            if (!movimento.isEfetivadoFinanceiro())
                throw new ExceptionFP("O movimento precisa ter financeiro efetivado para imprimir o carnê");
            if (movimento.Operacao.LayoutCarne__Ide.isEmpty())
                throw new ExceptionFP("Sem modelo de etiqueta configurado");
            if (!movimento.FinanceiroOnlyAtivos.Any(i => i.isParcelado()))
                throw new ExceptionFP("Não tem Parcelado no movimento para impressão do carnê.");
        }
        /// <summary>
        /// Returns true when no label row has obj.Ide; the filter is one parameterized equality on
        /// Ide, and save uses the result to choose between insert and update.
        /// </summary>
        public static bool valNotExists(Etiqueta obj)
        {
            var db = new EtiquetaDAL();
            db.where = "("
                + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Ide, System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }
        /// <summary>
        /// The sequence must be saved, and unsaved edits block scheduling only while the movement
        /// is not effective; an effective movement passes even with alterado true.
        /// </summary>
        public static void isValidAgendarImpressao(Movimento movimento, string sequencia, bool alterado)
        {
            if (sequencia.isEmpty())
                throw new ExceptionFP("Grave a sequência antes");
            if (alterado && movimento.isNotEfetivado())
                throw new ExceptionFP("Sequência teve alterações, grave antes de prosseguir");
        }
        /// <summary>
        /// Upserts without its own transaction, permission check or log entry, so callers that need
        /// atomicity use saveTransaction or hold a transaction themselves.
        /// </summary>
        public static void save(Etiqueta obj)
        {
            EtiquetaDAL db = new EtiquetaDAL();
            isValid(obj);
            // Under the sync bridge the incoming Data_Alteracao is kept as is; otherwise it is
            // stamped with the local clock.
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }
        public static void saveTransaction(Etiqueta obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                // The permission check and the log entry are skipped for the sync bridge; an
                // exception from them or from save rolls back and is rethrown unchanged by the
                // bare throw.
                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.Etiqueta, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.Etiqueta.logGravou(obj.Ide.ToString()), Tela.Etiqueta);
                }
                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        /// <summary>
        /// Moves every label from the old product Ide to the new one in a single UPDATE: field
        /// becomes the SET part and the where clause matches the old value. The "old" suffix gives
        /// the second parameter a distinct name so both values of the same column can be bound,
        /// e.g. rows with Produto__Ide A become B.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            EtiquetaDAL db = new EtiquetaDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide);
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Produto__Ide, System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(() => db.tbl.Produto__Ide, "old", System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }
        /// <summary>
        /// Same SET/WHERE pattern as updateProdutoIde, applied to the grade column
        /// ProdutoGrade__Ide.
        /// </summary>
        public static void updateProdutoGradeIde(Guid ideAntigo, Guid ideNovo)
        {
            EtiquetaDAL db = new EtiquetaDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.ProdutoGrade__Ide);
            db.where = SqlFilter.equalOnlyField(() => db.tbl.ProdutoGrade__Ide, "old");
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.ProdutoGrade__Ide, System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(() => db.tbl.ProdutoGrade__Ide, "old", System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        /// <summary>
        /// Builds a label from the product's SelectedGrade (grade Ide and code, size and color
        /// codes), so SelectedGrade must be set. It saves the label and then recurses into each
        /// related product with the same qtde, owner and movement. Only the top-level label is
        /// returned, e.g. a product with two related products saves three rows and returns one.
        /// </summary>
        public static Etiqueta criaEtiqueta(Produto produto, int qtde, Funcionario funcionario, Guid movimentoIde)
        {
            var obj = new Etiqueta()
            {
                Ide = Guid.NewGuid(),
                Produto__Codigo = produto.Codigo,
                Produto__Ide = produto.Ide,
                Qtde = qtde,
                Produto__Tipo = produto.Tipo,
                ProdutoGrade__Ide = produto.SelectedGrade.Ide,
                Produto__Codigo_Grade = produto.SelectedGrade.Codigo,
                Produto__Tamanho = produto.SelectedGrade.Tamanho__Codigo,
                Produto__Cor = produto.SelectedGrade.Cor__Codigo,
                Funcionario = funcionario,
                Funcionario__Ide = funcionario.Ide,
                Movimento__Ide = movimentoIde
            };
            // Validation happens inside save, so a zero qtde throws before anything is written. If
            // a related product fails after this point, the parent row stays saved unless the
            // caller holds a transaction.
            save(obj);
            if (produto.Relacionados.Any())
            {
                foreach (var item in produto.Relacionados)
                {
                    criaEtiqueta(item, qtde, funcionario, movimentoIde);
                }
            }
            return obj;
        }

        /// <summary>
        /// Creates one label per entry/exit product line of the movement, owned by the logged-in
        /// user, with the line quantity passed through getArredondaBaixo().toInt().
        /// </summary>
        public static List<Etiqueta> createAgendamentoImpressao(Movimento mov, bool DesabilitarGeracaoEtiquetaRelacionado)
        {
            var etiquetas = new List<Etiqueta>();
            foreach (var item in mov.ProdutosOnlyEntradaSaida)
            {
                // Related products are loaded only when the flag allows it and the product has a
                // Relacionado_Ide; otherwise criaEtiqueta uses whatever Relacionados already
                // holds.
                if (!DesabilitarGeracaoEtiquetaRelacionado && item.Produto.Relacionado_Ide.isNotEmpty())
                    item.Produto.Relacionados = ProdutoBLL.listRelacionadosForEtiquetas(item.Produto);
                criaEtiqueta(item.Produto, item.Qtde.getArredondaBaixo().toInt(), Login.get.User, mov.Ide);
            }
            return etiquetas;
        }
        /// <summary>
        /// Works like the movement overload but only on the lines the caller selected, and it first
        /// requires a saved movement Ide.
        /// </summary>
        public static List<Etiqueta> createAgendamentoImpressaoSelected(Guid movimentoIde, List<Movimento_Produto> selectedMovProdutos, bool DesabilitarGeracaoEtiquetaRelacionado)
        {
            isMovValidParaGerarEtiqueta(movimentoIde);
            var etiquetas = new List<Etiqueta>();
            foreach (var item in selectedMovProdutos)
            {
                if (!DesabilitarGeracaoEtiquetaRelacionado && item.Produto.Relacionado_Ide.isNotEmpty())
                    item.Produto.Relacionados = ProdutoBLL.listRelacionadosForEtiquetas(item.Produto);
                criaEtiqueta(item.Produto, item.Qtde.getArredondaBaixo().toInt(), Login.get.User, movimentoIde);
            }
            return etiquetas;
        }
        /// <summary>
        /// Requires a saved transfer with at least one non-cancelled product, and stores the
        /// transfer Ide in the labels' Movimento__Ide.
        /// </summary>
        public static List<Etiqueta> createAgendamentoImpressao(Transferencia transferencia, bool DesabilitarGeracaoEtiquetaRelacionado)
        {
            var etiquetas = new List<Etiqueta>();
            if (transferencia.Ide.isEmpty())
                throw new ExceptionFP("Salve a transferência.");
            if (transferencia.TransferenciaProdutoOnlyNaoCancelado.Count.isZero())
                throw new ExceptionFP("A transferência não possui produtos associados.");
            foreach (var item in transferencia.TransferenciaProdutoOnlyNaoCancelado)
            {
                if (!DesabilitarGeracaoEtiquetaRelacionado && item.Produto.Relacionado_Ide.isNotEmpty())
                    item.Produto.Relacionados = ProdutoBLL.listRelacionadosForEtiquetas(item.Produto);
                // Tipo is a string here, so it is compared with the description text of
                // ENTR_DEV_TROC; lines of that type get no label.
                if (!item.Tipo.Equals(Movimento_Produto.TIPO.ENTR_DEV_TROC.toStringDescription()))
                    criaEtiqueta(item.Produto, item.Qtde.getArredondaBaixo().toInt(), Login.get.User, transferencia.Ide);
            }
            return etiquetas;
        }

        /// <summary>
        /// After validation the layout bytes are loaded on demand: if the operation's layout holds
        /// an empty report array, it is replaced by the full record fetched by its Ide. The method
        /// returns the movement's financial accounts for the carnê.
        /// </summary>
        public static List<Financeiro_Conta> preparaParaImpressaoCarne(Movimento movimento)
        {
            isValidMovimentoCarne(movimento);
            if (!movimento.Operacao.LayoutCarne.Report.Length.isGreaterThanZero())
                movimento.Operacao.LayoutCarne = EtiquetaReportBLL.get(movimento.Operacao.LayoutCarne.Ide);
            return Financeiro_ContaBLL.listByMovimentoCarne(movimento.Ide);
        }

        /// <summary>
        /// Employee foreign-key maintenance; the target method rewrites the Funcionario__Ide column
        /// using the same SET/WHERE "old" parameter pattern as updateProdutoIde.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo) => updateUsuario_Envio__Ide(ideAntigo, ideNovo);
        public static void updateUsuario_Envio__Ide(Guid ideAntigo, Guid ideNovo)
        {
            var db = new EtiquetaDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Funcionario__Ide);
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Funcionario__Ide, "old") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Funcionario__Ide, System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(() => db.tbl.Funcionario__Ide, "old", System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        /// <summary>
        /// Deletes, in one statement, the labels whose Ide is in the list, using an IN filter on
        /// Ide and setting no SqlParameter list.
        /// </summary>
        public static void delList(List<Etiqueta> lo)
        {
            var db = new EtiquetaDAL();
            db.where = SqlFilter.inForGuidOnlyField(() => db.tbl.Ide, lo.Select(i => i.Ide).ToList());
            db.del();
        }
        /// <summary>
        /// Filters on the joined FuncionarioDR.Ide and uses the print-oriented select and join,
        /// then enriches the result.
        /// </summary>
        public static List<Etiqueta> listByFuncionario(Funcionario func)
        {
            var db = new EtiquetaDAL();
            db.select = db.tbl.selectEtiquetaParaImpressao();
            db.join = db.tbl.joinEtiquetaParaImpressao();
            db.where = SqlFilter.equal(() => db.tbl.FuncionarioDR.Ide);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.FuncionarioDR.Ide ,System.Data.SqlDbType.UniqueIdentifier, func.Ide)
            };
            return fillListEtiqueta(db.listJoinGerenciarEtiquetas());
        }
        /// <summary>
        /// Paged query: it keeps the employee's labels, excludes products whose Status is
        /// ExclusaoPedente and inactive products, and sorts by product name before skip/take are
        /// applied.
        /// </summary>
        public static async Task<List<Etiqueta>> listByFuncionarioIde(Guid funcionario, int skip = 0, int take = 0)
        {
            var db = new EtiquetaDAL();
            db.select = db.tbl.selectEtiquetaParaImpressao();
            db.join = db.tbl.joinEtiquetaParaImpressao();
            db.where = SqlFilter.equal(() => db.tbl.Funcionario__Ide) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.ProdutoDR.Inativo);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Funcionario__Ide ,System.Data.SqlDbType.UniqueIdentifier, funcionario),
                SqlDbParameter.create(() => db.tbl.ProdutoDR.Status, System.Data.SqlDbType.Int, Registro.Status.ExclusaoPedente.toInt()),
                SqlDbParameter.create(() => db.tbl.ProdutoDR.Inativo, System.Data.SqlDbType.Bit, false)
            };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.ProdutoDR.Nome);
            db.skip = skip;
            db.take = take;
            return fillListEtiqueta(db.listJoinOrderByPagination());
        }
        /// <summary>
        /// Sums Qtde under the same filter as listByFuncionarioIde. The inner join on product code
        /// drops labels whose code matches no product; the local ProdutoDR only supplies the alias
        /// and the join column.
        /// </summary>
        public static int sumQtdeEtiquetaByFuncionarioIde(Guid funcionario)
        {
            var db = new EtiquetaDAL();
            var ProdutoDR = new ProdutoDR();
            db.field = SqlFunction.getSum(() => db.tbl.Qtde, () => db.tbl.Qtde);
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, ProdutoDR.TABLE_ALIAS, () => db.tbl.Produto__Codigo, () => ProdutoDR.Codigo, db.tbl.TABLE_ALIAS);
            db.where = SqlFilter.equal(() => db.tbl.Funcionario__Ide) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.ProdutoDR.Inativo);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Funcionario__Ide ,System.Data.SqlDbType.UniqueIdentifier, funcionario),
                SqlDbParameter.create(() => db.tbl.ProdutoDR.Status, System.Data.SqlDbType.Int, Registro.Status.ExclusaoPedente.toInt()),
                SqlDbParameter.create(() => db.tbl.ProdutoDR.Inativo, System.Data.SqlDbType.Bit, false)
            };
            return db.execScalarIntJoin();
        }
        /// <summary>
        /// An empty input returns at once, so no queries run with empty key lists. Otherwise there
        /// are three batched lookups: promotions by product Ide, prices by product code, and main
        /// photos only for products with a Foto__RelacionadoIde. Each label then gets in-memory
        /// subsets; promotions and prices are matched by product code and photos by the related id.
        /// </summary>
        private static List<Etiqueta> fillListEtiqueta(List<Etiqueta> etiquetas)
        {
            if (etiquetas.Any())
            {
                List<ProdutoPromocao> prodPromocao = ProdutoPromocaoBLL.listJoinTabelaByListProdutoIde(etiquetas.Select(i => i.Produto.Ide).ToList());
                var loProdutoPrecos = ProdutoPrecoBLL.list(etiquetas.Select(i => i.Produto.Codigo).ToList());
                var prodFotos = FotoBLL.listFotoPrincipal(etiquetas.Where(i => i.Produto.Foto__RelacionadoIde.isNotEmpty()).Select(i => i.Produto.Foto__RelacionadoIde).ToList());
                foreach (Etiqueta etiqueta in etiquetas)
                {
                    etiqueta.Produto.Promocao = prodPromocao.Where(i => i.Produto__Codigo.Equals(etiqueta.Produto.Codigo)).ToList();
                    etiqueta.Produto.Precos = loProdutoPrecos.Where(i => i.Produto__Codigo.Equals(etiqueta.Produto.Codigo)).ToList();
                    etiqueta.Produto.Fotos = prodFotos.Where(j => j.RelacionadoIde.Equals(etiqueta.Produto.Foto__RelacionadoIde)).ToList();
                }
            }
            return etiquetas;
        }
        /// <summary>
        /// An empty id list returns a new empty list without querying; the Ide filter carries the
        /// values itself, so the parameter list stays empty.
        /// </summary>
        public static List<Etiqueta> listParaImpressaoByIdeWithPrecos(List<Guid> ideEtiquetas)
        {
            if (ideEtiquetas.isEmpty())
                return new List<Etiqueta>();
            var db = new EtiquetaDAL();
            db.select = db.tbl.selectEtiquetaParaImpressao();
            db.join = db.tbl.joinEtiquetaParaImpressao();
            db.where = SqlFilter.inForGuid(() => db.tbl.Ide, ideEtiquetas);
            db.param = new List<SqlParameter>();
            return fillListEtiqueta(db.listJoinGerenciarEtiquetas());
        }
        /// <summary>
        /// Same query and enrichment as listByFuncionario.
        /// </summary>
        public static List<Etiqueta> listParaImpressaoByFuncionarioWithPrecos(Funcionario func)
        {
            var db = new EtiquetaDAL();
            db.select = db.tbl.selectEtiquetaParaImpressao();
            db.join = db.tbl.joinEtiquetaParaImpressao();
            db.where = SqlFilter.equal(() => db.tbl.FuncionarioDR.Ide);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.FuncionarioDR.Ide ,System.Data.SqlDbType.UniqueIdentifier, func.Ide)
            };
            return fillListEtiqueta(db.listJoinGerenciarEtiquetas());
        }
        /// <summary>
        /// Sets tp1 as the selected table. A top-level product takes SelectedPreco and Preco1..6
        /// from its own tables, while a related product copies all seven values from its parent, so
        /// its label shows the parent's prices. When multiplosProdutos is false the same instance
        /// is appended qtde times, e.g. qtde 3 adds three references to p; otherwise it is added
        /// once.
        /// </summary>
        static void setupProduto(Produto p, TabelaPreco tp1, TabelaPreco tp2, TabelaPreco tp3, TabelaPreco tp4, TabelaPreco tp5, TabelaPreco tp6, List<Produto> lt, bool multiplosProdutos, int qtde, Produto prodRelacionado = null)
        {
            p.SelectedTabela_Preco = tp1;
            if (prodRelacionado == null)
            {
                p.SelectedPreco = p.getPrecoTabela();
                p.Preco1 = p.getPrecoTabela(tp1);
                p.Preco2 = p.getPrecoTabela(tp2);
                p.Preco3 = p.getPrecoTabela(tp3);
                p.Preco4 = p.getPrecoTabela(tp4);
                p.Preco5 = p.getPrecoTabela(tp5);
                p.Preco6 = p.getPrecoTabela(tp6);
            }
            else
            {
                p.SelectedPreco = prodRelacionado.SelectedPreco;
                p.Preco1 = prodRelacionado.Preco1;
                p.Preco2 = prodRelacionado.Preco2;
                p.Preco3 = prodRelacionado.Preco3;
                p.Preco4 = prodRelacionado.Preco4;
                p.Preco5 = prodRelacionado.Preco5;
                p.Preco6 = prodRelacionado.Preco6;
            }
            ProdutoBLL.setValoresPromocaoAtacarejoDeMaiorQtde(p, tp1, tp2, tp3, tp4, tp5, tp6);
            if (multiplosProdutos == false)
            {
                for (int i = 0; i < qtde; i++)
                {
                    lt.Add(p);
                }
            }
            else
            {
                lt.Add(p);
            }
        }
        /// <summary>
        /// Each product gets a label with quantity 1, no movement (Guid.Empty) and the logged-in
        /// user as owner, plus a log row carrying the label Ide. All of it commits together, and
        /// any exception rolls back and is rethrown.
        /// </summary>
        public static void criarEtiquetas(List<Produto> listProdutos, int qtde, Funcionario funcionario, Guid movimentoIde)
        {
            try
            {
                CommonBLL.valPermissao(Tela.Etiqueta, Tipo.Gravar);
                DbHelper.get.BeginTransaction();
                listProdutos.ForEach(prod =>
                {
                    var etiq = criaEtiqueta(prod, 1, Login.get.User, System.Guid.Empty);
                    LogBLL.save(Tipo.Gravar, Tela.Etiqueta.logGravou(prod.Codigo), Tela.Etiqueta, etiq.Ide);
                });
                DbHelper.get.Commit();
            }
            catch (Exception e)
            {
                DbHelper.get.Rollback();
                throw e;
            }
        }
        /// <summary>
        /// Same transactional loop as criarEtiquetas, but each label gets the given qtde and no log
        /// rows are written.
        /// </summary>
        public static void criarEtiquetasClassificao(List<Produto> listProdutos, int qtde, Funcionario funcionario, Guid movimentoIde)
        {
            try
            {
                CommonBLL.valPermissao(Tela.Etiqueta, Tipo.Gravar);
                DbHelper.get.BeginTransaction();
                listProdutos.ForEach(prod =>
                {
                    criaEtiqueta(prod, qtde, Login.get.User, System.Guid.Empty);
                });
                DbHelper.get.Commit();
            }
            catch (Exception e)
            {
                DbHelper.get.Rollback();
                throw e;
            }
        }
        /// <summary>
        /// Validates, rebuilds the layout from etiqueta.Report, and appends to lt, so entries the
        /// caller passed come first. Next come branco empty products with null name and code, then
        /// each product and its related products via setupProduto.
        /// </summary>
        public static void printEtiquetaProdutos(List<Produto> loProdutos, int qtde, int branco, TabelaPreco tp1, TabelaPreco tp2, TabelaPreco tp3, TabelaPreco tp4, TabelaPreco tp5, TabelaPreco tp6, bool multiplosProdutos, EtiquetaReport etiqueta, List<Produto> lt = null, int ordem = 0, string nomeImpressora = null)
        {
            validPrintEtiquetas(qtde, etiqueta);
            var xpoReport = new XtraReport();
            xpoReport.fromByteArray(etiqueta.Report);
            if (lt == null)
                lt = new List<Produto>();
            if (branco.isGreaterThanZero())
            {
                for (var i = 0; i < branco; i++)
                {
                    var p = new Produto();
                    p.Nome = null;
                    p.Codigo = null;
                    lt.Add(p);
                }
            }
            foreach (var p in loProdutos)
            {
                setupProduto(p, tp1, tp2, tp3, tp4, tp5, tp6, lt, multiplosProdutos, qtde);
                if (p.Relacionados.Any())
                {
                    foreach (var p2 in p.Relacionados)
                        setupProduto(p2, tp1, tp2, tp3, tp4, tp5, tp6, lt, multiplosProdutos, qtde, p);
                }
            }
            // Ordering by code or name uses OrderBy's default comparer, which sorts null keys
            // first, so the blank entries stay at the start. Any other ordem keeps insertion
            // order.
            if (ordem.Equals(EtiquetaReport.ORDEM_ETIQUETA.ORDEM_CODIGO.toInt()))
                lt = lt.OrderBy(i => i.Codigo).ToList();
            else if (ordem.Equals(EtiquetaReport.ORDEM_ETIQUETA.ORDEM_NOME.toInt()))
                lt = lt.OrderBy(i => i.Nome).ToList();
            xpoReport.DataSource = lt;
            var report = new ReportPrintTool(xpoReport);
            xpoReport.ShowPrintMarginsWarning = false;
            // An empty printer name falls back to the configured label printer.
            if (nomeImpressora.isEmpty())
                nomeImpressora = Impressoras.printLabel;
            report.Print(nomeImpressora);
        }
        /// <summary>
        /// Blank Movimento objects come first, then each movement repeated qtde times, e.g. 2
        /// blanks, qtde 3 and two movements give 8 rows. PreVisualizar shows a preview; otherwise
        /// the report prints straight to the label printer.
        /// </summary>
        public static void printEtiquetaMovimentos(List<Movimento> lo, int qtde, int branco, EtiquetaReport etiqueta)
        {
            validPrintEtiquetas(qtde, etiqueta);
            var xtraRpt = new XtraReport();
            xtraRpt.fromByteArray(etiqueta.Report);
            var listaMovimento = new List<Movimento>();
            if (branco.isGreaterThanZero())
            {
                for (int i = 0; i < branco; i++)
                    listaMovimento.Add(new Movimento());
            }
            foreach (var item in lo)
            {
                for (int i = 0; i < qtde; i++)
                    listaMovimento.Add(item);
            }
            xtraRpt.DataSource = listaMovimento;
            var report = new ReportPrintTool(xtraRpt);
            if (etiqueta.PreVisualizar)
                report.ShowPreviewDialog();
            else
            {
                xtraRpt.ShowPrintMarginsWarning = false;
                report.Print(Impressoras.printLabel);
            }
        }
        /// <summary>
        /// Attaches the branch logo and uses a one-movement data source. When the NF-e is neither
        /// authorized nor in contingency, Report_AfterPrint is hooked so every page gets the
        /// preview watermark.
        /// </summary>
        public static void printLayoutNFe(Movimento lo, EtiquetaReport etiqueta)
        {
            var xtraRpt = new XtraReport();
            xtraRpt.fromByteArray(etiqueta.Report);
            lo.Filial.Logo = Filial_FotoBLL.getLogo(lo.Filial.Codigo);
            xtraRpt.DataSource = new List<Movimento>() { lo };
            if (!lo.Dados_NFe.isAutorizada() && !lo.Dados_NFe.isContingencia())
                xtraRpt.AfterPrint += Report_AfterPrint;
            var report = new ReportPrintTool(xtraRpt);
            if (etiqueta.PreVisualizar)
                report.ShowPreviewDialog();
            else
            {
                xtraRpt.ShowPrintMarginsWarning = false;
                report.Print(Impressoras.printLabel);
            }
        }
        /// <summary>
        /// Returns the built report without showing or printing it. Logos for all branch codes come
        /// from one query and are matched per account by branch code; an account with no match gets
        /// a null Logo through FirstOrDefault.
        /// </summary>
        public static XtraReport printLayoutCarne(List<Financeiro_Conta> listaFinanceiroConta, EtiquetaReport etiqueta)
        {
            if (etiqueta.Ide.isEmpty())
                throw new ExceptionFP("Sem modelo de etiqueta configurado");
            var xtraRpt = new XtraReport();
            xtraRpt.fromByteArray(etiqueta.Report);
            var logos = Filial_FotoBLL.listLogoFilialByCodigo(listaFinanceiroConta.Select(filial => filial.Filial.Codigo).ToList());
            foreach (var financeiroConta in listaFinanceiroConta)
            {
                financeiroConta.Filial.Logo = logos.Where(filial => filial.Filial.Equals(financeiroConta.Filial.Codigo))
                                                    .Select(campo => campo.Foto).FirstOrDefault();
            }
            xtraRpt.DataSource = listaFinanceiroConta;
            return xtraRpt;
        }
        /// <summary>
        /// Creates a new diagonal watermark on each call: 60pt bold black text, TextTransparency
        /// 180 on DevExpress's 0–255 scale, drawn behind the page content.
        /// </summary>
        public static Watermark CriarMarcaDagua()
        {
            var m = new Watermark();
            m.Text = "Pré-visualização " + Environment.NewLine + " Sem valor fiscal";
            m.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
            m.Font = new Font(m.Font.FontFamily, 60, FontStyle.Bold);
            m.ForeColor = Color.Black;
            m.TextTransparency = 180;
            m.ShowBehind = true;
            return m;
        }
        /// <summary>
        /// sender must be an XtraReport; one watermark instance is assigned to every page in
        /// report.Pages.
        /// </summary>
        public static void Report_AfterPrint(object sender, System.EventArgs e)
        {
            var report = (XtraReport)sender;
            var waterMarkObject = CriarMarcaDagua();
            for (int i = 0; i < report.Pages.Count; i++)
                report.Pages[i].AssignWatermark(waterMarkObject);
        }
        /// <summary>
        /// Shared guard for the two label print methods: qtde ≤ 0 or a null layout throws before
        /// any report work. The NF-e and carnê methods do not call it.
        /// </summary>
        public static void validPrintEtiquetas(int qtde, EtiquetaReport etiqueta)
        {
            if (qtde.isLessThanEqualToZero())
                throw new ExceptionFP("A quantidade deve ser superior a zero.");
            if (etiqueta == null)
                throw new ExceptionFP("Sem modelo de etiqueta configurado");
        }

        /// <summary>
        /// Checks permission once, then saves and logs each product's label one by one with no
        /// transaction, so a failure midway leaves earlier labels saved unless the caller opened
        /// one. The owner defaults to a copy of the logged-in user.
        /// </summary>
        public static void agendarImpressoes(List<Produto> loProdutos, int qtde, Funcionario funcionario = null)
        {
            if (funcionario == null)
                funcionario = Login.get.copyUser;
            CommonBLL.valPermissao(Tela.Etiqueta, Tipo.Gravar);
            foreach (var item in loProdutos)
            {
                var etiq = criaEtiqueta(item, qtde, funcionario, System.Guid.Empty);
                LogBLL.save(Tipo.Gravar, Tela.Etiqueta.logGravou(item.Codigo), Tela.Etiqueta, etiq.Ide);
            }

        }
    }
}
