/*
 * Builds the order-list queries for the movement business layer and finishes the import of an
 * incoming invoice document. A private helper assembles a MovimentoDAL whose select and join
 * clauses cover the movement, its table, customer, delivery, courier and operation. The two
 * join-based listings reuse that helper, append their WHERE text with matching parameters, and
 * read through listJoinForPedidosEmEspera. listPedidosEmEspera then attaches products, delivery
 * addresses and payments, and can confirm and print delivered orders. The import routine walks
 * each item, reloads its product, remaps CFOP and CST codes, updates product data, and finally
 * recomputes the movement totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using System.Data;
using System.Data.SqlClient;
using ConstantManager;
using DevExpress.Xpf.Core;
using Entity.Configs;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// The order lists' query: the movement with its table, customer, delivery, courier and operation
        /// (the delivery joined as given: INNER keeps only orders with a delivery).
        /// </summary>
        private static DAL.MovimentoDAL dalPedidos(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN joinDelivery = DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT)
        {
            // A new DAL is created on every call, so the select, join, where and param state set
            // by one caller never carries over to another.
            DAL.MovimentoDAL db = new DAL.MovimentoDAL();
            // The select pulls all fields of every joined alias, so this list and the join text
            // below must name the same tables; adding a table to one without the other leaves the
            // query inconsistent.
            db.select = db.tbl.allFields() + ", " +
                db.tbl.Movimento_MesaDR.allFields() + ", " +
                db.tbl.Cli_ForDR.allFields() + ", " +
                db.tbl.DeliveryDR.allFields() + ", " +
                db.tbl.DeliveryDR.EntregadorDR.allFields() + ", " +
                db.tbl.OperacaoDR.allFields();
            // Only the delivery join uses the caller's join type. The courier join reads
            // Entregador__Ide from the delivery alias, so it has to stay after the delivery join.
            // Because it is LEFT, a delivery with no courier still keeps its row.
            db.join = DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_Mesa__Ide, () => db.tbl.Movimento_MesaDR.Ide, db.tbl.TABLE_ALIAS) + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(joinDelivery, db.tbl.DeliveryDR.TABLE_ALIAS, () => db.tbl.Delivery__Ide, () => db.tbl.DeliveryDR.Ide, "") + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT, db.tbl.DeliveryDR.EntregadorDR.TABLE_ALIAS, () => db.tbl.DeliveryDR.Entregador__Ide, () => db.tbl.DeliveryDR.EntregadorDR.Ide, "") + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, "") + @"
                         " + DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT, db.tbl.OperacaoDR.TABLE_ALIAS, () => db.tbl.Operacao__Codigo, () => db.tbl.OperacaoDR.Codigo, "");
            return db;
        }

        /// <summary>
        /// Lists the branch's non-deleted orders joined with table, customer, delivery, courier and
        /// operation. The status filter picks the extra conditions. Delivery addresses are always
        /// loaded, payments only if loadRecebimentos is set, and auto-confirmation and printing
        /// happen only if confirmacaoRallenor is set.
        /// </summary>
        public static List<Entity.Movimento> listPedidosEmEspera(Entity.Movimento_Delivery_Status.FILTRO_QUERY status = Entity.Movimento_Delivery_Status.FILTRO_QUERY.PRODUCAO, bool loadRecebimentos = true, bool confirmacaoRallenor = false)
        {
            // The default LEFT delivery join keeps counter and table orders that have no delivery
            // row.
            DAL.MovimentoDAL db = dalPedidos();
            //
            db.where = DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + " AND " +
                DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Filial__Codigo);

            // Each parameter name comes from SqlFilter.get on the same field expression used in
            // the WHERE text, so every placeholder needs a matching entry here. The base filter
            // excludes DELETED records and limits rows to the logged-in branch.
            db.param = new List<SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.DELETED.toInt()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Entity.Login.get.Filial.Codigo) };
            //
            if (status.Equals(Entity.Movimento_Delivery_Status.FILTRO_QUERY.PRODUCAO))
            {
                // PRODUCAO keeps orders whose table status is neither FECHADA nor ESPERA, and
                // compares Mesa__Ide and Observacao against the two parameters added just below.
                db.where += " AND " + DALCore.Databases.SqlRecords.SqlFilter.notInForInt(() => db.tbl.Movimento_MesaDR.StatusMesa, new List<int> { Entity.Movimento_Mesa.STATUS_MESA.FECHADA.toInt(), Entity.Movimento_Mesa.STATUS_MESA.ESPERA.toInt() }) + " AND " +
                      DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Movimento_MesaDR.Mesa__Ide) + " AND " +
                      DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Observacao);
                //
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Observacao), SqlDbType.VarChar, string.Empty));
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Movimento_MesaDR.Mesa__Ide), SqlDbType.UniqueIdentifier, Guid.Empty));
            }
            else if (status.Equals(Entity.Movimento_Delivery_Status.FILTRO_QUERY.PRONTO))
            {

                // PRONTO keeps orders in the default status list, plus orders in status PRONTO
                // dated from yesterday onward. The "With" suffix gives the second Delivery_Status
                // comparison its own parameter name, so both conditions can sit in one query.
                db.where += @" AND (" + DALCore.Databases.SqlRecords.SqlFilter.inForInt(() => db.tbl.Delivery_Status, Movimento_Delivery_StatusBLL.ListStatusDefault) + " OR (" +
                                        DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Delivery_Status, "With")  + " AND " +
                                        DALCore.Databases.SqlRecords.SqlFilter.greaterEqualOnlyDate(() => db.tbl.Data) + "))";
                // The suffix passed here must match the one used in the WHERE text above, or the
                // query will have no value for that placeholder.
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Delivery_Status, "With"), SqlDbType.Int, Entity.Movimento_Delivery_Status.DELIVERY_STATUS.PRONTO.toInt()));
                // For a run on day D, the parameter is D minus one day at midnight. PRONTO orders
                // from both D-1 and D stay in the list, and older ones drop out unless their
                // status is in the default list.
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Data), SqlDbType.Date, DateTime.Now.Date.AddDays(-1)));
            }
            else if (status.Equals(Entity.Movimento_Delivery_Status.FILTRO_QUERY.ENTREGA))
            {
                // ENTREGA has the same shape as PRONTO, but the extra recent-order condition is
                // for status EM_ROTA.
                db.where += @" AND (" + DALCore.Databases.SqlRecords.SqlFilter.inForInt(() => db.tbl.Delivery_Status, Movimento_Delivery_StatusBLL.ListStatusDefault) + "  OR (" +
                                        DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Delivery_Status, "With") + " AND " +
                                        DALCore.Databases.SqlRecords.SqlFilter.greaterEqualOnlyDate(() => db.tbl.Data) + "))";
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Delivery_Status, "With"), SqlDbType.Int, Entity.Movimento_Delivery_Status.DELIVERY_STATUS.EM_ROTA.toInt()));
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Data), SqlDbType.Date, DateTime.Now.Date.AddDays(-1)));
            }
            else
            {
                // Any other filter value applies only the default status list, with no date limit.
                db.where += " AND " + DALCore.Databases.SqlRecords.SqlFilter.inForInt(() => db.tbl.Delivery_Status, Movimento_Delivery_StatusBLL.ListStatusDefault);
            }

            // Rows are ordered by the movement date. The ?? "" fallback leaves the ORDER BY empty
            // rather than null if no column text comes back.
            db.orderby = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Data) ?? "";
            List<Entity.Movimento> movs = db.listJoinForPedidosEmEspera();
            if (movs.Any())
            {
                // Products are loaded for the whole list at once, not per movement.
                Movimento_ProdutoBLL.fillMovimentoProdutoInMovimento(movs);
                //
                if (movs.Any(i => i.EntregaEndereco__Ide.isNotEmpty()))
                {
                    // All needed addresses are fetched in one query and then matched by Ide in
                    // memory. A movement whose address is not found gets a new empty
                    // EnderecoPessoa instead of null.
                    List<Entity.EnderecoPessoa> listAdicionais = EnderecoPessoaBLL.list(movs.Where(i => i.EntregaEndereco__Ide.isNotEmpty()).Select(i => i.EntregaEndereco__Ide).ToList());
                    foreach (Entity.Movimento movimento in movs.Where(i => i.EntregaEndereco__Ide.isNotEmpty()))
                        movimento.EnderecoEntrega = listAdicionais.FirstOrDefault(i => i.Ide.Equals(movimento.EntregaEndereco__Ide)) ?? new Entity.EnderecoPessoa();
                }
                //
                if (loadRecebimentos)
                {
                    // One query loads payments for every movement. They are grouped by
                    // Movimento__Ide below, so a movement with no payments gets an empty list.
                    List<Entity.Movimento_Financeiro> financeiros = Movimento_FinanceiroBLL.listByMovimentos(movs.Select(i => i.Ide).ToList());
                    foreach (var mov in movs)
                    {
                        mov.Financeiro = financeiros.Where(i => i.Movimento__Ide.Equals(mov.Ide)).ToList();
                        mov.ShowRecebimentosOnTileDelivery = true;
                    }
                }
                //
                if (confirmacaoRallenor)
                {
                    // The ENTREGUE orders are captured before their status is changed. Each is
                    // then moved to CONFIRMADO, and the captured list is passed to printing. The
                    // returned list still contains these movements.
                    List<Entity.Movimento> movs_imprimir = movs.Where(i => i.Delivery_Status.Equals(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.ENTREGUE.toInt())).ToList();
                    foreach (Entity.Movimento item in movs.Where(i => i.Delivery_Status.Equals(Entity.Movimento_Delivery_Status.DELIVERY_STATUS.ENTREGUE.toInt())))
                        MovimentoBLL.updateDeliveryStatus(item, Entity.Movimento_Delivery_Status.DELIVERY_STATUS.CONFIRMADO, true);
                    //
                    printMovimentosAreaImpressao(movs_imprimir); // imprimir movimentos que foram confirmados
                }
            }
            return movs;
        }

        /// <summary>
        /// Deliveries of the given drivers in the logged-in branch, with their delivery and driver
        /// loaded; with somenteDoDia only those dispatched from today on.
        /// </summary>
        public static List<Entity.Movimento> listMovimentosByEntregador(List<Guid> idesEntregador, bool somenteDoDia)
        {
            // The INNER delivery join restricts the result to movements that have a delivery row,
            // which the courier filter below relies on.
            DAL.MovimentoDAL db = dalPedidos(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.INNER);
            db.where = DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + " AND " +
                DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Filial__Codigo) + " AND " +
                DALCore.Databases.SqlRecords.SqlFilter.inForGuid(() => db.tbl.DeliveryDR.Entregador__Ide, idesEntregador);
            db.param = new List<SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.DELETED.toInt()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Entity.Login.get.Filial.Codigo) };
            if (somenteDoDia)
            {
                // The day filter is applied to the delivery's own date, compared with today at
                // midnight, not to the movement date used for ordering.
                db.where += " AND " + DALCore.Databases.SqlRecords.SqlFilter.greaterEqualOnlyDate(() => db.tbl.DeliveryDR.Data);
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.DeliveryDR.Data), SqlDbType.Date, DateTime.Now.Date));
            }
            db.orderby = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Data) ?? "";
            // Unlike listPedidosEmEspera, no products, addresses or payments are attached here;
            // callers get only what the join returns.
            return db.listJoinForPedidosEmEspera();
        }

        /// <summary>
        /// Lists non-deleted movements flagged PendenteCcmPedido whose delivery status is
        /// CONFIRMADO, ENCAMINHADA_DELIVERY, EM_PREPARO or PRONTO, ordered by date. There is no
        /// branch condition, so rows from every branch are returned.
        /// </summary>
        public static List<Entity.Movimento> listPedidosCcmPedidoPendentes()
        {
            // A plain MovimentoDAL is used instead of dalPedidos, so list() reads without the
            // table, customer, delivery, courier and operation joins.
            DAL.MovimentoDAL db = new DAL.MovimentoDAL();
            List<int> status = new List<int>() { Entity.Movimento_Delivery_Status.DELIVERY_STATUS.CONFIRMADO.toInt(),
                                                 Entity.Movimento_Delivery_Status.DELIVERY_STATUS.ENCAMINHADA_DELIVERY.toInt(),
                                                 Entity.Movimento_Delivery_Status.DELIVERY_STATUS.EM_PREPARO.toInt(), 
                                                 Entity.Movimento_Delivery_Status.DELIVERY_STATUS.PRONTO.toInt()};
            //
            db.where = DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + " AND " +
                       DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.PendenteCcmPedido) + @"
                          AND " + DALCore.Databases.SqlRecords.SqlFilter.inForInt(() => db.tbl.Delivery_Status, status);

            // The pending flag is compared as a bit parameter set to true.
            db.param = new List<SqlParameter> { DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.DELETED.toInt()),
                        DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.PendenteCcmPedido), SqlDbType.Bit, true) };

            db.orderby = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Data) ?? "";

            return db.list();
        }

        /// <summary>
        /// Finalises an imported incoming movement item by item. It reloads each product, applies
        /// the price table, validates the item against the movement, and remaps CFOP and CST
        /// through the configured movement codes. It then links the tax class, supplier, NCM and
        /// salesperson, and recomputes freight, FCP-ST and totals.
        /// </summary>
        public static void confirmImportXmlEntrada(Entity.Movimento mov, List<Entity.Cst> listCst, List<Entity.Cfop> listCfop, Entity.TabelaPreco tabelaPreco, Entity.Configs.Entrada_Config entradaConfig)
        {
            try
            {
                // A 1-based item counter used only for the progress text; with 10 items the splash
                // shows item 1 de 10 through item 10 de 10.
                int k = 0;
                foreach (Entity.Movimento_Produto item in mov.Produtos)
                {
                    k++;
                    // The grade is saved before fillProduto runs further down, so it can be put
                    // back after the reload.
                    Entity.ProdutoGrade grade = item.Produto.SelectedGrade;
                    // Each lookup falls back to a new empty object, so the Codigo, CfopMov, CstMov
                    // and ClasseImposto__Ide reads below do not hit null when a code is missing
                    // from the lists.
                    Entity.Cfop cfop = listCfop.FirstOrDefault(i => i.Codigo.Equals(item.CFOP)) ?? new Entity.Cfop();
                    Entity.Cst cstIcms = listCst.FirstOrDefault(i => i.Codigo.Equals(item.ICMS_CST)) ?? new Entity.Cst();
                    Entity.Cst cstCson = listCst.FirstOrDefault(i => i.Codigo.Equals(item.CSOSN)) ?? new Entity.Cst();

                    // The progress text is set only while a splash screen is shown, so the import
                    // also runs without one.
                    if (DevExpress.Xpf.Core.DXSplashScreen.IsActive) DevExpress.Xpf.Core.DXSplashScreen.SetState($"Finalizando processo de importação... item {k} de {mov.Produtos.Count}");

                    // recarregar produto
                    ProdutoBLL.fillProduto(item.Produto);
                    item.Produto.SelectedGrade = grade; // recarregado o produto o sistema perde a grade selecionada, por isso é preciso fazer esta atribuição

                    // Every item gets the price table passed in, replacing whatever table it had.
                    item.Tabela_Preco = tabelaPreco;

                    // validar item que já existe no xml
                    validAddIncomingItem(mov, item.Produto, item.Valor_Final, tabelaPreco, item.Qtde, item.Valor_Unit, item.Valor_Total, item.Desc_Valor);

                    // vincular cfop e cst encontrados
                    if (!(cfop.Codigo.Equals(0) && !cstIcms.Ide.isNotEmpty()) || cstCson.Ide.isNotEmpty())
                    {
                        // The CFOP is replaced by CfopMov only when that mapping is non-zero and
                        // differs from the code; the imported code is kept in CFOP_Original. The
                        // ICMS CST mapping takes precedence, and the CSOSN mapping applies only
                        // when the ICMS one does not.
                        if (!cfop.Codigo.Equals(cfop.CfopMov) && !cfop.CfopMov.Equals(0)) { item.CFOP = cfop.CfopMov; item.CFOP_Original = cfop.Codigo; }
                        if (!cstIcms.Codigo.Equals(cstIcms.CstMov) && cstIcms.CstMov.isNotEmpty()) item.ICMS_CST = cstIcms.CstMov;
                        else if (!cstCson.Codigo.Equals(cstCson.CstMov) && cstCson.CstMov.isNotEmpty()) item.CSOSN = cstCson.CstMov;
                        //
                        if (item.ICMS_CST.isNotEmpty() && Entity.Login.get.Filial.OptanteSimples)
                        {
                            // For a Simples branch the code is moved into CSOSN. Otherwise a CSOSN
                            // value is moved into ICMS_CST, so after this block only the field
                            // matching the branch's regime holds the code.
                            item.CSOSN = item.ICMS_CST;
                            item.ICMS_CST = string.Empty;
                        }
                        else if (item.CSOSN.isNotEmpty() && !Entity.Login.get.Filial.OptanteSimples)
                        {
                            item.ICMS_CST = item.CSOSN;
                            item.CSOSN = string.Empty;
                        }
                    }

                    // vincular classe imposto
                    if (cstIcms.ClasseImposto__Ide.isNotEmpty()) item.Produto.ClasseImposto.Ide = cstIcms.ClasseImposto__Ide;
                    else if (cstCson.ClasseImposto__Ide.isNotEmpty()) item.Produto.ClasseImposto.Ide = cstCson.ClasseImposto__Ide;
                    //
                    item.Vendedor = mov.Vendedor;

                    // atualizar fornecedor do produto do item com fornecedor do xml
                    Produto_FornecedoresBLL.setFornecedorByEntrada(item, mov.Cli_For);

                    // atualizar ncm:
                    if (entradaConfig.AtualizarNcm && item.Produto.NCM != item.ProdutoXML.NCM) ProdutoBLL.updateNcmByProduto(item.Produto.Codigo, item.ProdutoXML.NCM);
                    // The tax class is written back to the product whenever one is set, whether it
                    // came from the CST mapping or from the product's own data.
                    if (item.Produto.ClasseImposto.Ide.isNotEmpty()) ProdutoBLL.updateClasseImpostoByProduto(item.Produto);
                }
                //
                mov.Valor_Frete = mov.ProdutosOnlyEntradaSaida.Sum(i => i.Valor_Frete);
                // Freight and FCP-ST retained are summed only over ProdutosOnlyEntradaSaida and
                // stored on the movement before calcTotais runs.
                mov.vFCPSTRet = mov.ProdutosOnlyEntradaSaida.Sum(i => i.vFCPSTRet);
                //
                mov.calcTotais();
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace unchanged,
                // so callers see the same failure as without the try block.
                throw;
            }
        }
    }
}
