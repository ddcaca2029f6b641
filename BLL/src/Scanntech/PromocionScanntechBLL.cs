/*
 * Pulls promotions in the accepted and rejected states from the Scanntech service through
 * PromocionProvider and mirrors them into local product promotion records. For accepted
 * promotions, it loads the referenced products by EAN, together with their promotions, their
 * prices from the configured Scanntech table and their related products. It then validates each
 * condition, maps the Scanntech type to a local promotion type and amount, and saves each
 * promotion in its own transaction along with the product's Tipo_Promocao. For rejected
 * promotions, a single transaction resets the product types and marks the matching promotions as
 * deleted. Failures are caught and appended to ScanntechBLL.logHistory and errorHistory instead of
 * being rethrown, so one bad item does not stop the batch.
 */
using ApiScanntech.Enums;
using ApiScanntech.Providers;
using ApiScanntech.Requests;
using ApiScanntech.Response;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Scanntech
{
    public class PromocionScanntechBLL
    {
        /// <summary>
        /// Runs before any save. It allows a new promotion only when the product has no current or
        /// future promotion of another type, and only when the product has a price in the
        /// configured table.
        /// </summary>
        private static void validCadastraPromocaoScanntech(Produto produto, ProdutoPromocao.TIPO tipoPromocao)
        {
            // Throws only when the product has a current or future promotion whose type differs
            // from the requested one; expired promotions of any type do not block it.
            if (produto.Promocao.Any(i => i.isVigenteOuFutura() && !i.Tipo.Equals(tipoPromocao.toInt() )))
                throw new ExceptionFP("Não foi possível cadastrar promoção para o EAN: " + produto.Codigo_EAN + " - Há promoções ativas de outro tipo cadastradas.");

            validPrecoCadastrado(produto);
        }

        private static void validPrecoCadastrado(Produto produto)
        {
            // A product with no row for the configured table falls back to a new ProdutoPreco, so
            // its Preco is checked instead. In that case the rejection is reported as a missing
            // price.
            if ((produto.Precos.Where(i => i.TabelaPreco__Ide.Equals(ScanntechBLL.configScanntech.TabelaPromocaoScanntech)).FirstOrDefault() ?? new ProdutoPreco()).Preco.isZero())
                throw new ExceptionFP("Não foi possível cadastrar promoção para o EAN: " + produto.Codigo_EAN + " - Não foi encontrado preço cadastrado na tabela configurada no Scanntech.");
        }

        private static void validDescontoAplicado(Produto produto, decimal percentualDesconto)
        {
            // A negative percentage means the promotion total is above the regular total. For
            // example, a price of 10, quantity 2 and promotion price 25 gives -5 against 20 and
            // throws. Zero passes.
            if (percentualDesconto.isLessThanZero())
                throw new ExceptionFP("Não foi possível cadastrar promoção para o EAN: " + produto.Codigo_EAN + " - O preço atual do produto é menor do que o da promoção.");
        }

        public static void listPromocoesAceitas()
        {
            // Only results is used. When it is null, the whole step is skipped, including the
            // final log line.
            List<InfoPromocionResponse> promocoesAceitas = new PromocionProvider().listNovas(PromocionRequest.fillForListPromocoes(ESTADO_PROMOCION.ACEPTADA)).results;
            if (promocoesAceitas != null)
            {
                // Every barcode of every article in every condition is collected, so all products
                // are loaded in one query. Barcodes with no live local product are simply absent
                // from the list.
                var produtos = listJoinPromocaoByListEan(promocoesAceitas.SelectMany(i => i.detalles.condiciones.items)
                                                             .SelectMany(i => i.articulos)
                                                             .Select(i => i.codigoBarras).ToList(),
                                                         ScanntechBLL.configScanntech.TabelaPromocaoScanntech);
                foreach (InfoPromocionResponse promocaoAceita in promocoesAceitas)
                {
                    foreach (ItemCondicioneBenficioResponse condicoes in promocaoAceita.detalles.condiciones.items)
                    {
                        // The try block wraps each condition. A failure stops only the remaining
                        // articles of that condition, and the next condition still runs.
                        try
                        {
                            // Throws for the whole condition when its products are not all related
                            // to one another.
                            validProdutosRelacionados(produtos, condicoes.articulos, promocaoAceita);

                            foreach (ArticuloResponse articulo in condicoes.articulos)
                            {
                                // Articles whose barcode has no loaded product are skipped without
                                // any log entry.
                                if (produtos.Any(i => i.Codigo_EAN.Equals(articulo.codigoBarras)))
                                {
                                    var produto = produtos.FirstOrDefault(i => i.Codigo_EAN.Equals(articulo.codigoBarras));

                                    // PRECIO_FIJO with quantity 1 becomes PARCIAL, and any other
                                    // quantity becomes ATACADO. Both carry a percentage derived
                                    // from the fixed price. DESCUENTO_VARIABLE becomes ATACADO
                                    // with the discount as a percentage. LLEVA_PAGA becomes
                                    // LEVEPAGUE with quantity and paga as the quantity to pay.
                                    // DESCUENTO_FIJO becomes ATACADO with the discount as a value.
                                    // Any other type is ignored. The percentage is computed as an
                                    // argument, so its exceptions land in the catch below rather
                                    // than in cadastraPromocao.
                                    if (promocaoAceita.tipo.Equals(TIPO_PROMOCION.PRECIO_FIJO))
                                    {
                                        if (condicoes.cantidad.Equals(1)) cadastraPromocao(produto, promocaoAceita, ProdutoPromocao.TIPO.PARCIAL, 1, 0, calcPercentualPromocaoByValor(produto, condicoes.cantidad, promocaoAceita.detalles.precio.Value));
                                        else cadastraPromocao(produto, promocaoAceita, ProdutoPromocao.TIPO.ATACADO, condicoes.cantidad, 0, calcPercentualPromocaoByValor(produto, condicoes.cantidad, promocaoAceita.detalles.precio.Value));
                                    }
                                    else if (promocaoAceita.tipo.Equals(TIPO_PROMOCION.DESCUENTO_VARIABLE)) cadastraPromocao(produto, promocaoAceita, ProdutoPromocao.TIPO.ATACADO, condicoes.cantidad, 0, promocaoAceita.detalles.descuento.Value);
                                    else if (promocaoAceita.tipo.Equals(TIPO_PROMOCION.LLEVA_PAGA)) cadastraPromocao(produto, promocaoAceita, ProdutoPromocao.TIPO.LEVEPAGUE, condicoes.cantidad, promocaoAceita.detalles.paga.Value);
                                    else if (promocaoAceita.tipo.Equals(TIPO_PROMOCION.DESCUENTO_FIJO)) cadastraPromocao(produto, promocaoAceita, ProdutoPromocao.TIPO.ATACADO, condicoes.cantidad, 0, 0, promocaoAceita.detalles.descuento.Value);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            var logErro = "Erro: " + ex.getExceptionMessage() + " " + Environment.NewLine;
                            ScanntechBLL.logHistory += $"{ScanntechBLL.step}>------ {logErro}";
                            ScanntechBLL.errorHistory += $"{logErro}";
                        }
                    }
                }

                // The count is the number of promotions returned, not the number of conditions or
                // products saved.
                ScanntechBLL.logHistory += $"{ScanntechBLL.step}{">------ Finalizado processo de verificação de promoções aceitas!"} ({promocoesAceitas.Count} {"registros processados"}) {Environment.NewLine}";
            }
        }
        /// <summary>
        /// Applies only when a condition lists more than one article and more than one of them
        /// resolves to a local product. All those products must share one non-empty
        /// Relacionado_Ide. For example, X and X pass, while X and Y, or X and empty, throw.
        /// </summary>
        private static void validProdutosRelacionados(List<Produto> produtos, List<ArticuloResponse> articulos, InfoPromocionResponse infoPromocion)
        {
            List<Produto> prodsQntRestante = produtos.Where(i => articulos.Select(j => j.codigoBarras).Contains(i.Codigo_EAN)).ToList();
            if (articulos.Count > 1 && prodsQntRestante.Count > 1)
            {
                if (prodsQntRestante.distinctBy(i => i.Relacionado_Ide).ToList().Count > 1 || prodsQntRestante.Any(i => GuidExtension.isEmpty(i.Relacionado_Ide)))
                    throw new ExceptionFP("Promoção " + infoPromocion.titulo + " não cadastrada pois os produtos " + prodsQntRestante.Select(i => i.Codigo).join(", ") + " precisam estar todos relacionados entre si.");
            }
        }

        /// <summary>
        /// Reuses the first current or future promotion of the product, or a new one. It overwrites
        /// that record only when its IdScanntech differs, so re-reading the same accepted promotion
        /// changes nothing. Validation errors are logged here; save errors are logged inside the
        /// transaction method.
        /// </summary>
        private static void cadastraPromocao(Produto produto, InfoPromocionResponse promocaoScannetech, ProdutoPromocao.TIPO tipoPromocao, decimal qtde = 0m, decimal qtdeAPagar = 0m, decimal percentual = 0m, decimal valor = 0m)
        {
            try
            {
                validCadastraPromocaoScanntech(produto, tipoPromocao);

                ProdutoPromocao promocao = produto.Promocao.Where(i => i.isVigenteOuFutura()).FirstOrDefault() ?? new ProdutoPromocao();

                if (!promocao.IdScanntech.Equals(promocaoScannetech.id))
                {
                    // Keeps the Ide of a reused record and generates one only when it is empty.
                    promocao.Ide = promocao.Ide.genGuidIfEmpty();
                    promocao.Produto__Codigo = produto.Codigo;
                    promocao.Produto__Ide = produto.Ide;
                    promocao.Tipo = tipoPromocao.toInt();
                    promocao.Tabela__Ide = ScanntechBLL.configScanntech.TabelaPromocaoScanntech;
                    // Only the date part of the validity range is stored.
                    promocao.DataIn = promocaoScannetech.vigenciaDesde.Date;
                    promocao.DataFn = promocaoScannetech.vigenciaHasta.Date;
                    promocao.DiaSemana = DiasSemana.Todos.toInt();
                    promocao.Qtde = qtde;
                    promocao.QtdeAPagar = qtdeAPagar;
                    promocao.Perc = percentual;
                    promocao.Valor = valor;
                    promocao.DataAlteracao = DateTime.Now;
                    promocao.QtdeMaxima = promocaoScannetech.limitePromocionesPorTicket;
                    promocao.IdScanntech = promocaoScannetech.id;
                    promocao.Descricao = promocaoScannetech.titulo;
                    // Set in memory so that updateTipoPromocao writes it in the same transaction.
                    produto.Tipo_Promocao = tipoPromocao.toInt();
                    // Adding the record to the in-memory list lets later conditions or promotions
                    // for the same product find it. They then compare its IdScanntech instead of
                    // creating another record.
                    if (!produto.Promocao.Contains(promocao)) produto.Promocao.Add(promocao);

                    savePromocaoAndUpdateTipoPromocaoTransaction(promocao, produto);
                }
            }
            catch (Exception ex)
            {
                var logErro = "Erro: " + ex.getExceptionMessage() + " " + Environment.NewLine;
                ScanntechBLL.logHistory += $"{ScanntechBLL.step}>------ {logErro}";
                ScanntechBLL.errorHistory += $"{logErro}";
            }
        }

        public static void listPromocoesRecusadas()
        {
            List<InfoPromocionResponse> promocoesRecusadas = new PromocionProvider().listNovas(PromocionRequest.fillForListPromocoes(ESTADO_PROMOCION.RECHAZADA)).results;
            refusePromocaoAndResetTipoPromocaoTransaction(promocoesRecusadas);
        }

        /// <summary>
        /// Turns a fixed promotion price into a percentage. For example, price 5, quantity 3 and
        /// promotion price 12 give an original of 15 and a difference of 3. That difference is
        /// passed to calcPercByValor with 15 as the base.
        /// </summary>
        private static decimal calcPercentualPromocaoByValor(Produto produto, decimal qtdePromocao, decimal valorPromocao)
        {
            // Rejects a zero price before it is used as the base of the percentage.
            validPrecoCadastrado(produto);
            decimal precoProduto = (produto.Precos.Where(i => i.TabelaPreco__Ide.Equals(ScanntechBLL.configScanntech.TabelaPromocaoScanntech)).FirstOrDefault() ?? new ProdutoPreco()).Preco;
            decimal precoOriginal = qtdePromocao * precoProduto;
            decimal percentual = (precoOriginal - valorPromocao).calcPercByValor(precoOriginal);
            validDescontoAplicado(produto, percentual);
            return percentual;
        }

        private static void savePromocaoAndUpdateTipoPromocaoTransaction(ProdutoPromocao promocao, Produto produto)
        {
            try
            {
                // The promotion save and the product type update commit together or not at all.
                DbHelper.get.BeginTransaction();
                ProdutoPromocaoBLL.save(promocao);
                updateTipoPromocao(produto);
                DbHelper.get.Commit();
            }
            catch (Exception ex)
            {
                // After rollback the error is logged and not rethrown, so processing continues
                // with the next article.
                DbHelper.get.Rollback();
                var logErro = "Erro: " + ex.getExceptionMessage() + " " + Environment.NewLine;
                ScanntechBLL.logHistory += $"{ScanntechBLL.step}>------ {logErro}";
                ScanntechBLL.errorHistory += logErro;
            }
        }

        private static void refusePromocaoAndResetTipoPromocaoTransaction(List<InfoPromocionResponse> promocoesRecusadas)
        {
            try
            {
                if (promocoesRecusadas.isNotEmpty())
                {
                    DbHelper.get.BeginTransaction();
                    // The reset must run before the promotions are marked deleted. Its join only
                    // matches promotions whose Status is not EXCLUIDO, so the opposite order would
                    // update no products.
                    resetTipoPromocao(promocoesRecusadas.Select(i => i.id).ToList());
                    recusarProdutoPromocaoByIdsScanntech(promocoesRecusadas.Select(i => i.id).ToList());
                    DbHelper.get.Commit();

                    // Logged only when there was something to process.
                    ScanntechBLL.logHistory += $"{ScanntechBLL.step}{">------ Finalizado processo de verificação de promoções rejeitadas!"} ({promocoesRecusadas.Count} {"registros processados"}) {Environment.NewLine}";
                }
            }
            catch (Exception ex)
            {
                DbHelper.get.Rollback();
                var logErro = "Erro: " + ex.getExceptionMessage() + " " + Environment.NewLine;
                ScanntechBLL.logHistory += $"{ScanntechBLL.step}>------ {logErro}";
                ScanntechBLL.errorHistory += logErro;
            }
        }

        /// <summary>
        /// Writes only Tipo_Promocao, taken from the in-memory product and matched by Codigo.
        /// </summary>
        public static void updateTipoPromocao(Produto produto)
        {
            ProdutoDAL db = new ProdutoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Tipo_Promocao) ?? "";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Codigo)})";
            db.param = new List<System.Data.SqlClient.SqlParameter>
                       {
                           SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Promocao),            System.Data.SqlDbType.Int,      produto.Tipo_Promocao),
                           SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo),                   System.Data.SqlDbType.VarChar,  produto.Codigo)
                       };

            db.updateField();
        }

        public static List<Produto> listJoinPromocaoByListEan(List<string> eans, Guid tabelaPreco__Ide)
        {
            List<Produto> produtos = new List<Produto>();
            // An empty EAN list returns an empty list without querying.
            if (eans.Any())
            {
                ProdutoDAL db = new ProdutoDAL();
                db.select = db.tbl.allFields() ?? "";
                // Products with Status EXCLUIDO are left out.
                db.where = $@"{SqlFilter.inForString(() => db.tbl.Codigo_EAN, eans)} AND {SqlFilter.notEqual(() => db.tbl.Status)}";
                db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()) };
                produtos = db.list();

                if (produtos.Any())
                {
                    List<ProdutoPromocao> prodsPromocao = ProdutoPromocaoBLL.listJoinTabelaByListProdutoIde(produtos.Select(i => i.Ide).ToList());
                    // Only prices from the given table are attached, which is what
                    // validPrecoCadastrado and calcPercentualPromocaoByValor look at.
                    List<ProdutoPreco> precosProdutos = ProdutoPrecoBLL.listPrecosForProduto(produtos.Select(i => i.Ide).ToList(), tabelaPreco__Ide);
                    List<Produto> relacionados = ProdutoBLL.listRelacionadosByListProdutos(produtos);
                    foreach (Produto i in produtos)
                    {
                        i.Promocao = prodsPromocao.Where(j => j.Produto__Ide.Equals(i.Ide)).ToList();
                        i.Precos = precosProdutos.Where(j => j.Produto__Ide.Equals(i.Ide)).ToList();
                        // Related products share this product's Relacionado_Ide, and the product
                        // itself is left out.
                        i.Relacionados = relacionados.Where(j => j.Relacionado_Ide.Equals(i.Relacionado_Ide) && !j.Ide.Equals(i.Ide)).ToList();
                    };
                }
            }
            return produtos;
        }

        /// <summary>
        /// Marks as EXCLUIDO every promotion with one of the Scanntech ids that is not already
        /// EXCLUIDO, and stamps DataAlteracao. The single Status parameter serves both the new
        /// value and the filter. An empty id list issues no update.
        /// </summary>
        private static void recusarProdutoPromocaoByIdsScanntech(List<int> ids)
        {
            if (ids.Any())
            {
                ProdutoPromocaoDAL db = new ProdutoPromocaoDAL();
                db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.Status)},
                              {SqlFilter.equalOnlyField(() => db.tbl.DataAlteracao)}";
                db.where = $@"({SqlFilter.inForIntOnlyField(() => db.tbl.IdScanntech, ids)} 
                           AND {SqlFilter.notEqualOnlyField(() => db.tbl.Status)})";
                db.param = new List<System.Data.SqlClient.SqlParameter>
                           {
                               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),                   System.Data.SqlDbType.Int,      Registro.Status.EXCLUIDO.toInt()),
                               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao),            System.Data.SqlDbType.DateTime, DateTime.Now)
                           };

                db.updateField();
            }
        }

        /**
         * Limpar as promoções que existiam nos produtos, pois foram rejeitadas
         */
        public static void resetTipoPromocao(List<int> ids)
        {
            // Only products joined to a non-deleted promotion with one of the ids are updated.
            // They get SEM_PROMOCAO and a fresh Ultima_Alteracao. Here the Status parameter is
            // used only by the filter.
            if (ids.Any())
            {
                ProdutoDAL db = new ProdutoDAL();
                db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.Tipo_Promocao)}, {SqlFilter.equalOnlyField(() => db.tbl.Ultima_Alteracao)}";
                // Although this is a LEFT join, the where clause tests promotion columns. Products
                // without a matching promotion therefore do not qualify.
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Produto_PromocaoDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.Produto_PromocaoDR.Produto__Ide, db.tbl.TABLE_ALIAS) ?? "";
                db.where = $@"{SqlFilter.inForInt(() => db.tbl.Produto_PromocaoDR.IdScanntech, ids)} AND 
                              {SqlFilter.notEqual(() => db.tbl.Produto_PromocaoDR.Status)}";
                db.param = new List<System.Data.SqlClient.SqlParameter>
                           {
                               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Promocao),            System.Data.SqlDbType.Int,      ProdutoPromocao.TIPO.SEM_PROMOCAO.toInt()),
                               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto_PromocaoDR.Status),System.Data.SqlDbType.Int,      Registro.Status.EXCLUIDO.toInt()),
                               SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ultima_Alteracao),         System.Data.SqlDbType.DateTime, DateTime.Now)
                           };

                db.updateFieldFromJoin();
            }
        }
    }
}
