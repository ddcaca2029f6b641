/*
 * Turns the orders in a PedidoResponse into local sales movements for the logged-in branch.
 * saveMovimentoMibevio filters the orders and loads the products, clients and payment forms they
 * reference in bulk. For each order it then builds a Movimento, adds its customer, items, gifts
 * and payments, saves it as a delivery and confirms the integration. The private converters take
 * no movement argument: they read and change the static movimento and produto fields. They work
 * only after saveMovimentoMibevio has set movimento and filled the caches. Items must be converted
 * before payments, because payment amounts are compared with payments that item conversion may
 * already have registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiCcmPedido.Response;
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using Entity.Enumerators;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using static ApiCcmPedido.Entities.Pedido;
using p = ApiCcmPedido.Entities.PedidoItem;

namespace BLL.CcmPedido
{
    public class MovimentoCcmPedidoBLL
    {
        /// <summary>
        /// Products and payment forms are loaded once per batch in saveMovimentoMibevio and then
        /// looked up in memory for each order.
        /// </summary>
        static List<Produto> produtos = new List<Produto>();
        /// <summary>
        /// Product codes gathered from every order in the batch and used to load produtos; rebuilt
        /// at each call to saveMovimentoMibevio.
        /// </summary>
        static List<string> listCodigosProdutos = new List<string>();
        /// <summary>
        /// Payment forms matching the orders' payment codes, loaded once per batch and searched by
        /// convertPagamentoToMovimentoFinanceiro and getFormaPagamentoDinheiroCcm.
        /// </summary>
        static List<FormaPagamento> formaPagamentos = new List<FormaPagamento>();
        /// <summary>
        /// Product currently being converted; isValidProdutoCcm validates this field rather than a
        /// parameter, so it must be assigned before each validation call.
        /// </summary>
        static Produto produto = new Produto();
        /// <summary>
        /// Movement under construction for the current order, replaced at the start of each loop
        /// pass in saveMovimentoMibevio.
        /// </summary>
        static Movimento movimento = new Movimento();
        /// <summary>
        /// This field and the three below are read from CcmPedidoBLL.configCcm once, when the type
        /// is initialized, and are not re-read for later batches.
        /// </summary>
        static Funcionario vendedor = CcmPedidoBLL.configCcm.VendedorCcm;
        static Operacao operacao = CcmPedidoBLL.configCcm.OperacaoCcm;
        static TabelaPreco tabela = CcmPedidoBLL.configCcm.TabelaCcm;
        static Produto produtoParte = CcmPedidoBLL.configCcm.ProdutoParteCcm;

        /// <summary>
        /// Returns the clients whose CodigoCcmPedido is in the given codes and whose status is not
        /// EXCLUIDO.
        /// </summary>
        static List<Cli_For> listClientes(List<int> codigos)
        {
            // An empty code list returns at once, so no query is built with an empty IN filter.
            if (!codigos.Any()) return new List<Cli_For>();

            var db = new Cli_ForDAL();

            db.where = SqlFilter.notEqual(() => db.tbl.Status) + " AND\r\n" +
                  "                          " + SqlFilter.inForInt(() => db.tbl.CodigoCcmPedido, codigos);

            // This parameter supplies the EXCLUIDO status value that the notEqual filter above
            // compares against.
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status)
                                    , System.Data.SqlDbType.Int
                                    , Registro.Status.EXCLUIDO.toInt())
            };

            return db.list();
        }

        /// <summary>
        /// Loads the non-excluded payment forms whose Codigo is in the given codes, together with
        /// each one's card administrator fields.
        /// </summary>
        static List<FormaPagamento> listFormaPagmento(List<string> codigosCcm)
        {
            if (!codigosCcm.Any()) return new List<FormaPagamento>();

            var db = new FormaPagamentoDAL();
            db.select = db.tbl.allFields() + ",\r\n" +
                  "                           " + db.tbl.AdministradoraCartaoDR.allFields();

            // A LEFT join keeps payment forms that have no card administrator; the null-coalescing
            // operator leaves an empty join string if none is produced.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo, db.tbl.TABLE_ALIAS) ?? "";

            db.where = SqlFilter.notEqual(() => db.tbl.Status) + " AND\r\n" +
                  "                          " + SqlFilter.inForString(() => db.tbl.Codigo, codigosCcm);

            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status)
                                    , System.Data.SqlDbType.Int
                                    , Registro.Status.EXCLUIDO.toInt())
            };

            return db.listJoinCcmPedido();
        }

        public static void saveMovimentoMibevio(PedidoResponse pedidosCcm)
        {
            // Only orders whose CodigoFilial matches the current branch code are imported; other
            // orders are neither saved nor confirmed by this call.
            var pedidos = pedidosCcm.pedidos
                .Where(z => z.CodigoFilial.Equals(Login.get.Filial.Codigo.ToString())).ToList();

            // Item and gift codes are kept with duplicates, while part codes are grouped so each
            // appears once before being appended.
            listCodigosProdutos = pedidos.SelectMany(i => i.itens.Select(j => j.CodPdv)).ToList();
            listCodigosProdutos.AddRange(pedidos.SelectMany(i => i.brindes.Select(j => j.CodPdv)).ToList());
            listCodigosProdutos.AddRange(pedidos.SelectMany(i => i.itens.SelectMany(j => j.partes).GroupBy(j => j.CodPdvItem).Select(j => j.FirstOrDefault().CodPdvItem).ToList()));

            produtos = ProdutoBLL.listProdutosByCodigos(listCodigosProdutos);

            // Each client code is converted to int and taken only once, so a client with several
            // orders is queried a single time.
            var clientes = listClientes(pedidos.GroupBy(i => i.cliente.codigo.toInt()).Select(i => i.Key).ToList());
            var formaPgtoCcm = pedidos.GroupBy(i => i.CodPdvPagamento).Select(i => i.Key).ToList();
            if (formaPgtoCcm.Contains("0")) formaPgtoCcm.Add("0");

            formaPagamentos = listFormaPagmento(formaPgtoCcm);

            foreach (var pedido in pedidos)
            {
                // Assigning the static field here is what lets the converters called below work on
                // this order's movement.
                movimento = new Movimento()
                {
                    Ide = Guid.NewGuid(),
                    Ref_Interna = pedido.nroPedido.ToString(),
                    Total_Final = pedido.getValorTotal(),
                    Data = pedido.DataHoraPedido.toDateTime(),
                    Desefetivado = false,
                    Vendedor = vendedor,
                    Tipo = operacao.Entrada_Saida,
                    Tipo_Operacao = operacao.Tipo,
                    Operacao = operacao,
                    Tabela_Preco = tabela.Nome,
                    Filial = Login.get.Filial,
                    NroPedidoCcm = pedido.nroPedido.toInt(),
                    PendenteCcmPedido = true,
                    Observacao = pedido.ObsGeraisPedido,
                    Caixa = Login.get.CaixaMov.CaixaObj,
                    Caixa_MovIde = Login.get.CaixaMov.Ide,
                    RetiradaLoja = pedido.retira.Equals(RETIRAR_TIPO.RETIRAR.toInt().ToString())
                };

                // The pickup time is appended directly after the order's general notes, with no
                // separator.
                if (pedido.HorarioRetirada.isNotEmpty())
                    movimento.Observacao += "Retirada: " + pedido.HorarioRetirada;

                // When the order's lock flag matches the SIM description, the lock reason is added
                // to the notes as a warning.
                if (pedido.travaPedido.Equals(Entity.Enumerators.OutroEnumerators.TravaPedidoCcm.SIM.toStringDescription()))
                    movimento.Observacao += "ATENÇÃO: " + pedido.travaMotivo;

                ClienteCcmBLL.convertClienteCcmToCliFor(movimento, pedido, clientes);

                // Items run before payments so that gift payments and item totals exist when
                // convertPagamentoToMovimentoFinanceiro checks what is already paid.
                convertItemCcmToMovimentoProduto(pedido);

                convertPagamentoToMovimentoFinanceiro(pedido);

                DeliveryBLL.saveMovimentoForDeliveryTransaction(movimento, pedido.ValorTaxa);

                // Confirmation happens only after the save; an exception in any earlier step
                // leaves the loop, so that order and every later one stay unconfirmed, while
                // earlier orders remain confirmed.
                PedidosBLL.confirmIntegracao(pedido.nroPedido.toInt());
            }
        }

        private static void convertItemCcmToMovimentoProduto(ApiCcmPedido.Entities.Pedido pedido)
        {
            // An order with neither items nor gifts is rejected.
            if (!pedido.itens.Any() && !pedido.brindes.Any()) throw new ExceptionFP("Não foi adicionado nenhum produto no pedido: " + pedido.nroPedido);

            foreach (var item in pedido.itens)
            {
                // An item with parts is recorded as the configured parts product; otherwise the
                // code is looked up in the batch cache, and a missing product becomes an empty
                // Produto so that validation reports it as not found.
                produto = item.partes.Any() ? produtoParte : produtos.FirstOrDefault(i => i.Codigo.Equals(item.CodPdv)) ?? new Produto();

                isValidProdutoCcm(pedido, item);

                var movProd = MovimentoBLL.addOutgoingItem(movimento
                                      , produto
                                      , movimento.Vendedor
                                      , item.Quantidade
                                      , tabela
                                      , Entity.Configs.Saida_Config.TIPO_LANCA_ITEM.ADD_ITEM.toStringDescription()
                                      , Decimal.Zero
                                      , true
                                      , false
                                      , false
                                      , item.ValorUnit);

                movProd.Complemento = item.ObsItem;

                // Each part is looked up in the batch cache and attached to the main line as a
                // combined or kit product.
                foreach (var parte in item.partes)
                {
                    var parteProduto = produtos.FirstOrDefault(i => i.Codigo.Equals(parte.CodPdvItem));
                    var movProdComb = Movimento_ProdutoBLL.criaMovProdCombinadoOuKit(parteProduto, movProd, movimento, movProd.Vendedor, tabela, parte.ObsParte);

                    Movimento_ProdutoBLL.incluirCombinadoOuKit(movimento, movProd, movProdComb);
                }

                // Identical additions are merged by summing their quantities; for example, two
                // entries of the same addition at 2.00 with quantity 1 become one entry with
                // quantity 2. A null list gives no additions.
                var listaAdicionais = (item.adicionais?.GroupBy(i => new { Codigo = i.Codigo, Descricao = i.Descricao, CodPdv = i.CodPdv, ValorUnit = i.ValorUnit })
                                                       .Select(i => new ApiCcmPedido.Entities.PedidoItemAdicional()
                                                       {
                                                           Codigo = i.Key.Codigo,
                                                           Descricao = i.Key.Descricao,
                                                           CodPdv = i.Key.CodPdv,
                                                           ValorUnit = i.Key.ValorUnit,
                                                           Quantidade = i.Sum(j => j.Quantidade)
                                                       }).ToList()) ?? new List<ApiCcmPedido.Entities.PedidoItemAdicional>();

                foreach (var itemAdicional in listaAdicionais)
                {
                    // Addition products are fetched one code at a time with ProdutoBLL.get rather
                    // than from the batch cache.
                    var movProdAdicional = Movimento_MesaBLL.criaMovimentoProdutoAdicional(ProdutoBLL.get(itemAdicional.CodPdv),
                                                                                           movProd.Ide,
                                                                                           Adicional.TIPO_ADICIONAL.VALOR_FINAL.toInt(),
                                                                                           movProd.Vendedor,
                                                                                           movimento,
                                                                                           tabela,
                                                                                           itemAdicional.Quantidade,
                                                                                           itemAdicional.ValorUnit,
                                                                                           "");

                    Movimento_ProdutoBLL.incluirAdicional(movimento, movProd, movProdAdicional);
                }

                // The unit value includes the additions, but the total uses only the base unit
                // value; for example, an item at 10.00 with quantity 2 and one addition of 1.50
                // with quantity 2 gets Valor_Unit 13.00 and Valor_Total 20.00 before
                // calcularTotais runs.
                movProd.Valor_Unit = item.ValorUnit + (item.adicionais?.Sum(i => i.ValorUnit * i.Quantidade) ?? 0);
                movProd.Valor_Total = item.ValorUnit * item.Quantidade;

                new Movimento_ProdutoBLL().calcularTotais(movimento, movProd);
            }

            foreach (var brinde in pedido.brindes)
            {
                produto = produtos.FirstOrDefault(i => i.Codigo.Equals(brinde.CodPdv)) ?? new Produto();
                // Gifts are forced to one unit at 0.01, changing the order's own gift objects, so
                // the later totals in this method and in calculaDescontoAcrescimo see these
                // values.
                brinde.ValorUnit = 0.01M;
                brinde.Quantidade = 1;

                isValidProdutoCcm(pedido, brinde);

                var movProd = MovimentoBLL.addOutgoingItem(movimento
                                                             , produto
                                                             , movimento.Vendedor
                                                             , brinde.Quantidade
                                                             , tabela
                                                             , Entity.Configs.Saida_Config.TIPO_LANCA_ITEM.ADD_ITEM.toStringDescription()
                                                             , Decimal.Zero
                                                             , true
                                                             , false
                                                             , false
                                                             , brinde.ValorUnit);

                movProd.Complemento = brinde.Descricao;
                movProd.Valor_Unit = brinde.ValorUnit;
                movProd.Valor_Total = brinde.ValorUnit * brinde.Quantidade;

                new Movimento_ProdutoBLL().calcularTotais(movimento, movProd);

                // The test sums item unit values without quantities and runs once per gift; with
                // no items and two gifts, 0 is at most 0.02, so each gift gets its own 0.01
                // payment in the code "0" form.
                if (pedido.itens.Sum(i => i.ValorUnit) <= pedido.brindes.Count() * 0.01M)
                    MovimentoBLL.efetuaPagamento(movimento,
                                                 Movimento_Financeiro.TIPO.NORMAL,
                                                 false,
                                                 false,
                                                 false,
                                                 getFormaPagamentoDinheiroCcm(),
                                                 movProd.Valor_Total,
                                                 true,
                                                 0,
                                                 false,
                                                 true);
            }

            // Every entry or exit line whose final value is zero or negative gets the one-cent
            // reset, and the final values read after the reset are summed and paid as one payment
            // in the code "0" form.
            if (movimento.ProdutosOnlyEntradaSaida.Any(i => i.Valor_Final.isLessThanEqualToZero()))
            {
                decimal totalValorFinalProdutos = 0;
                foreach (var movProd in movimento.ProdutosOnlyEntradaSaida.Where(i => i.Valor_Final.isLessThanEqualToZero()))
                {
                    movProd.resetValorUnitarioParaUmCentavo();
                    totalValorFinalProdutos += movProd.Valor_Final;
                }

                MovimentoBLL.efetuaPagamento(movimento,
                                             Movimento_Financeiro.TIPO.NORMAL,
                                             false,
                                             false,
                                             false,
                                             getFormaPagamentoDinheiroCcm(),
                                             totalValorFinalProdutos,
                                             true,
                                             0,
                                             false,
                                             true);
            }

            // An order worth nothing but holding gifts takes the sum of its gift values as its
            // total; for example, three gifts give 0.03.
            if (pedido.getValorTotal().isLessThanEqualToZero() &&
                pedido.brindes.Any()) pedido.ValorTotal = pedido.brindes.Sum(i => i.ValorUnit * i.Quantidade);

            if (pedido.getValorTotal().isLessThanEqualToZero())
                throw new ExceptionFP("Valor final não pode ser menor ou igual a 0.. Pedido: " + pedido.nroPedido);
        }

        /// <summary>
        /// Validates the static produto field together with the given item; the parts check comes
        /// first so that an unconfigured parts product gets its own message.
        /// </summary>
        private static void isValidProdutoCcm(ApiCcmPedido.Entities.Pedido pedido, ApiCcmPedido.Entities.PedidoItem item)
        {
            if (item.partes.Any() && produto.Ide.isEmpty()) throw new ExceptionFP("O produto partes não foi configurado.");

            if (produto.Ide.isEmpty()) throw new ExceptionFP("Erro: produto não localizado." + Environment.NewLine + "Número do pedido " + pedido.nroPedido + "." + Environment.NewLine + "Cod id: " + item.Codigo + " Cod Item: " + item.CodPdv + " - Nome: " + item.NomeItem);

            // Rejects items whose unit value plus additions is zero or negative.
            if (item.ValorUnitarioMaisAdicionais.isLessThanEqualToZero()) throw new ExceptionFP("O valor final do produto não pode ser igual a zero." + Environment.NewLine + "Número do pedido: " + pedido.nroPedido + Environment.NewLine + "Produto: " + item.CodPdv + " - " + item.NomeItem);
        }

        /// <summary>
        /// Returns the payment form with code "0" from the batch cache. That form is in the cache
        /// only when some order used it, so otherwise it is loaded with
        /// FormaPagamentoBLL.getCodigoIntegracao.
        /// </summary>
        private static FormaPagamento getFormaPagamentoDinheiroCcm()
        {
            var formaPagamento = formaPagamentos.FirstOrDefault(i => i.Codigo.Equals("0")) ?? new FormaPagamento();

            if (formaPagamento.Ide.isEmpty()) formaPagamento = FormaPagamentoBLL.getCodigoIntegracao("0");

            return formaPagamento;
        }

        private static void convertPagamentoToMovimentoFinanceiro(ApiCcmPedido.Entities.Pedido pedido)
        {
            // Offline orders use the cached form that matches CodPdvPagamento; online orders use
            // the configured online form. A null result from either path throws below.
            var formaPagamento = pedido.PagamentoOnline.toInt().isZero() ?
                                    formaPagamentos.FirstOrDefault(i => i.Codigo.Equals(pedido.CodPdvPagamento)) :
                                    CcmPedidoBLL.configCcm.FormaPgtoOnlineCcm;

            if (formaPagamento == null)
                throw new ExceptionFP("A forma de pagamento solicitada não foi encontrada. " + Environment.NewLine +
                                      "Forma de pagamento: " + pedido.CodPdvPagamento + " - " + pedido.DescricaoPagamento);

            // Change is the TrocoPara string, parsed as a decimal, minus the order total; for
            // example, 50.00 paid on a 42.50 order gives 7.50.
            var valorTroco = pedido.TrocoPara.toDecimalUs() - pedido.getValorTotal();

            //trata os descontos e acrescimos do pedido do ccm
            if (pedido.ValorTotal > pedido.ValorTaxa)
                calculaDescontoAcrescimo(pedido);

            // Customer credit used on the order is paid first in the configured credit form, which
            // must have a code.
            if (pedido.CreditoUtilizado.isGreaterThanZero())
            {
                if (CcmPedidoBLL.configCcm.FormaPagamentoCreditoClienteCcmPedido.Codigo.isEmpty())
                    throw new ExceptionFP("Sem forma para recebimento em crédito de cliente configurada.");

                MovimentoBLL.efetuaPagamento(movimento,
                                                Movimento_Financeiro.TIPO.NORMAL,
                                                false,
                                                false,
                                                false,
                                                CcmPedidoBLL.configCcm.FormaPagamentoCreditoClienteCcmPedido,
                                                pedido.CreditoUtilizado,
                                                true,
                                                0,
                                                false,
                                                false);
            }

            // Runs only when the order total exceeds the active payments already on the movement,
            // such as gift payments and credit. It registers TrocoPara with its change when change
            // is due, and the full ValorTotal otherwise.
            if (pedido.ValorTotal > movimento.FinanceiroOnlyAtivos.Sum(i => i.Valor))
                MovimentoBLL.efetuaPagamento(movimento,
                                         Movimento_Financeiro.TIPO.NORMAL,
                                         false,
                                         false,
                                         false,
                                         formaPagamento,
                                         valorTroco.isGreaterThanZero() ? pedido.TrocoPara.toDecimalUs() : pedido.ValorTotal,
                                         true,
                                         valorTroco,
                                         false,
                                         false);
        }

        private static void calculaDescontoAcrescimo(ApiCcmPedido.Entities.Pedido pedido)
        {
            // Despite its name, this expected total includes the delivery fee: items multiplied by
            // quantity with their additions, plus ValorTaxa, plus the gifts.
            var valorTotalCPedidoSemTaxaEntrega =
                (pedido.itens.Sum(i => (i.ValorUnit + (i.adicionais?.Sum(j => j.ValorUnit * j.Quantidade) ?? 0)) * i.Quantidade) + pedido.ValorTaxa)
                + (pedido.brindes?.Sum(i => i.ValorUnit * i.Quantidade) ?? 0);

            if (valorTotalCPedidoSemTaxaEntrega.isLessThanEqualToZero()) throw new ExceptionFP("Total pedido não pode ser menor que 0,01. Num pedido: " + pedido.nroPedido);

            // The difference between the order total and the expected total decides the
            // adjustment; for example, an expected 50.00 with a total of 45.00 gives -5.00 and a
            // percentage of -10.00.
            var resultado = pedido.getValorTotal() - valorTotalCPedidoSemTaxaEntrega;
            var porcentagem = Math.Round((resultado * 100) / valorTotalCPedidoSemTaxaEntrega, 2);

            // A negative difference is applied with the final flag set to true, and a positive one
            // with it set to false, both as positive amounts and percentages. A zero difference
            // changes nothing.
            if (resultado.isLessThanZero()) MovimentoBLL.aplicaDescontoVenda(movimento, resultado.toPositiveValue(), pedido.getValorTotal(), porcentagem.toPositiveValue(), true);
            else if (resultado.isGreaterThanZero()) MovimentoBLL.aplicaDescontoVenda(movimento, resultado.toPositiveValue(), pedido.getValorTotal(), porcentagem.toPositiveValue(), false);
        }
    }
}
