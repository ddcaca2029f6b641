/*
 * Builds the summaries of a till session's sales (cancelled items, service-fee exemptions, per
 * seller, per consumption mode, reversed sales, products sold, delivery and iFood totals) and
 * copies products and carrier data from one movement into another. Each summary fills the select,
 * join, where, param, groupby and orderby strings of a fresh MovimentoDAL or Movimento_ProdutoDAL
 * through the SqlField, SqlJoin and SqlFilter helpers, then calls the DAL method of the same name
 * to run it. Several summaries start from setFiltroVendasByCaixaMov, which assigns join, where and
 * param outright, so the caller must call it first and only append afterwards with += and
 * param.Add. The copy path runs importProdutosMovimentoAgrupado, which calls
 * importProdutosMovimento, which calls addMovimentoProdutoNoMovimento once per item; each item is
 * either merged into a matching destination line or moved over with new identity fields.
 */
using Entity;
using Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using ApiPlugNotas;
using ApiNuvemShop;
using ApiIfood;
using ApiScanntech;
using Util.Extensions;
using Util.Exceptions;
using DAL.DataRecords;
using Newtonsoft.Json;
using System.Net.Http;
using Newtonsoft.Json.Converters;
using ApiCcmPedido;
using ApiCcmPedido.Response;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Lists cancelled item lines of effective, non-reversed sales in the given sessions, one
        /// row per item, with who cancelled it, when, why and its value. The inner joins require a
        /// product and a cancelling employee for every row. The table joins are left joins, so
        /// items of sales made away from a table are kept with an empty table.
        /// </summary>
        public static List<Movimento> listResumoItensCanceladosByCaixaMov(List<Guid> idecaixamov)
        {
            MovimentoDAL db = new MovimentoDAL();
            // A standalone till record, used only for its alias and its field names in the join
            // and the filter; it is not attached to db.tbl.
            Financeiro_CaixaDR Financeiro_CaixaDR = new Financeiro_CaixaDR();
            // The product-line record is set on the table before any of the expressions below
            // refers to it.
            db.tbl.Movimento_ProdutoDR = new Movimento_ProdutoDR();

            db.select = SqlField.get(() => db.tbl.Ide) + ", " + SqlField.get(() => db.tbl.Movimento_MesaDR.MesaDR.Ide) + ", " + SqlField.get(() => db.tbl.Sequencia) + ", " + SqlField.get(() => db.tbl.Movimento_MesaDR.MesaDR.Numero) + @", 
                           " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data) + ", " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.Cancelado_FuncionarioObjDR.Apelido) + ", " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + @",
                           " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Codigo) + ", " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.ProdutoDR.Nome) + ", " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.Cancelado_Comentario);

            // The till table comes first and is the only join given an alias in its last argument.
            // Every later join hangs off the movement or its product lines.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.TABLE_ALIAS, () => Financeiro_CaixaDR.Movimento__Ide, () => db.tbl.Ide, Financeiro_CaixaDR.TABLE_ALIAS) + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_ProdutoDR.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.Movimento_ProdutoDR.ProdutoDR.Codigo, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_ProdutoDR.Cancelado_FuncionarioObjDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Cancelado_Funcionario__Ide, () => db.tbl.Movimento_ProdutoDR.Cancelado_FuncionarioObjDR.Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_Mesa__Ide, () => db.tbl.Movimento_MesaDR.Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Movimento_MesaDR.MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Mesa__Ide, () => db.tbl.Movimento_MesaDR.MesaDR.Ide, "");

            // The NOT EQUAL on Cancelado_Data, paired with the parameter below, keeps only lines
            // whose cancel date differs from Tool.getDefaultDateTime(), that is, lines that were
            // cancelled. Tipo restricts the rows to ITEM lines.
            db.where = @" (" + SqlFilter.inForGuid(() => Financeiro_CaixaDR.Caixa_MovIde, idecaixamov) + @")
                           AND (" + SqlFilter.equal(() => db.tbl.Efetivado) + @") 
                           AND (" + SqlFilter.equal(() => db.tbl.Desefetivado) + @")
                           AND (" + SqlFilter.notEqual(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data) + @")
                           AND (" + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Tipo) + @")
                           AND (" + SqlFilter.equal(() => Financeiro_CaixaDR.Tipo_Movimentacao) + @")";

            // Each parameter is named with SqlFilter.get on the same field its filter used, which
            // ties every placeholder in the where string to its value.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, "True"),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, "False"),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data), SqlDbType.DateTime, Tool.getDefaultDateTime()), // Default
                SqlDbParameter.create(SqlFilter.get(() => Financeiro_CaixaDR.Tipo_Movimentacao), SqlDbType.VarChar, Financeiro_Caixa.TIPO_MOVIMENTACAO.VENDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Tipo), SqlDbType.VarChar, Movimento_Produto.TIPO.ITEM.toStringDescription())
            };

            return db.listResumoItensCanceladosByCaixaMov();
        }

        /// <summary>
        /// Lists table sales in the given sessions whose seller earns a sales commission
        /// (ComissaoVenda other than 0) but where the service fee was waived. SQL selects the
        /// candidates and the final choice is made in memory.
        /// </summary>
        public static List<Movimento> listResumoIsencaoTaxaServicoByCaixaMov(List<Guid> idecaixamov)
        {
            // Collects the movements that pass the in-memory check; a query with no rows gives an
            // empty list.
            List<Movimento> movs_isentos = new List<Movimento>();

            MovimentoDAL db = new MovimentoDAL();
            Financeiro_CaixaDR Financeiro_CaixaDR = new Financeiro_CaixaDR();
            db.tbl.Movimento_ProdutoDR = new Movimento_ProdutoDR();

            db.select = SqlField.get(() => db.tbl.Ide) + ", " + SqlField.get(() => db.tbl.Movimento_MesaDR.MesaDR.Numero) + ", " + SqlField.get(() => db.tbl.Total_Final) + ", " + SqlField.get(() => db.tbl.Total_Comissao) + @", 
                           " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.Comissao) + ", " + SqlField.get(() => db.tbl.Movimento_ProdutoDR.Tipo);

            // Every join here is an inner join, so only movements with a seller and a table, and
            // with at least one product line, can appear.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.TABLE_ALIAS, () => Financeiro_CaixaDR.Movimento__Ide, () => db.tbl.Ide, Financeiro_CaixaDR.TABLE_ALIAS) + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.Vendedor__Ide, () => db.tbl.VendedorDR.Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_Mesa__Ide, () => db.tbl.Movimento_MesaDR.Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_MesaDR.MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Mesa__Ide, () => db.tbl.Movimento_MesaDR.MesaDR.Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, "");

            // The whole condition sits inside one pair of parentheses and, unlike the other
            // queries, does not filter on the product-line type.
            db.where = @"(" + SqlFilter.inForGuid(() => Financeiro_CaixaDR.Caixa_MovIde, idecaixamov) + @"
                           AND " + SqlFilter.equal(() => db.tbl.Efetivado) + @" 
                           AND " + SqlFilter.equal(() => db.tbl.Desefetivado) + @"
                           AND " + SqlFilter.equal(() => Financeiro_CaixaDR.Tipo_Movimentacao) + @"
                           AND " + SqlFilter.notEqual(() => db.tbl.VendedorDR.ComissaoVenda) + @")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, "True"),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, "False"),
                SqlDbParameter.create(SqlFilter.get(() => Financeiro_CaixaDR.Tipo_Movimentacao), SqlDbType.VarChar, Financeiro_Caixa.TIPO_MOVIMENTACAO.VENDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.VendedorDR.ComissaoVenda), SqlDbType.Decimal, 0)
            };

            var list = db.listResumoIsencaoTaxaServicoByCaixaMov();

            list.ForEach(i =>
            {
                // A movement counts as exempt when its total commission is zero, or when any of
                // its entry/exit lines has zero commission. Example: Total_Comissao 4.50 with
                // lines of commission 4.50 and 0 is listed; Total_Comissao 4.50 with lines of 3.00
                // and 1.50 is not.
                if (i.Total_Comissao.Equals(decimal.Zero) || i.ProdutosOnlyEntradaSaida.Any(g => g.Comissao.Equals(decimal.Zero)))
                    movs_isentos.Add(i);
            });

            return movs_isentos;
        }

        /// <summary>
        /// Imports the products of one movement into another only once per origin sequence, then
        /// recalculates the destination as a whole.
        /// </summary>
        public static void importProdutosMovimentoAgrupado(Movimento movOrigem, Movimento movDestino)
        {
            int movOrigemSequencia = movOrigem.Sequencia;
            // movimentosImportados is class-level state, so the check covers every call that
            // reaches this method while its contents last, not just the current destination.
            if (movimentosImportados.Contains(movOrigemSequencia))
            {
                throw new ExceptionFP($"Movimento {movOrigemSequencia} já importado.");
            }

            // The sequence is recorded before the import runs, so a later call for the same origin
            // is refused even if this import throws partway through.
            movimentosImportados.Add(movOrigemSequencia);

            importProdutosMovimento(movOrigem, movDestino);            
            // Lines are recalculated and then totals, after every item has been added, because the
            // totals depend on the recalculated lines.
            movDestino.recalculeLinhas_Produtos();
            movDestino.calcTotais();
        }

        /// <summary>
        /// Copies the entry/exit items of movOrigem into movDestino in line order, each followed by
        /// the non-cancelled items related to it. The origin's item objects are the ones changed
        /// and added.
        /// </summary>
        public static void importProdutosMovimento(Movimento movOrigem, Movimento movDestino)
        {
            // relIde keeps the main item's origin id. addMovimentoProdutoNoMovimento may give the
            // item a new Ide, and the related items still point at the old one.
            Guid relIde = Guid.Empty;

            // The freight type is copied only when the origin has a freight value above zero.
            if (movOrigem.getValor_Frete.isGreaterThanZero())
                movDestino.Frete_Tipo = movOrigem.Frete_Tipo;            

            foreach (Movimento_Produto i in movOrigem.ProdutosOnlyEntradaSaida.OrderBy(i => i.Linha))
            {
                relIde = i.Ide;
                // For a loan operation, the whole quantity of the item starts out pending.
                if (movDestino.Operacao.isEmprestimo())
                    i.EmprestimoTotalPendente = i.Qtde;

                //Adiciona o item principal no movimento destino
                addMovimentoProdutoNoMovimento(i, movDestino);

                //Adiciona os itens relacionados ao item principal no movimento destino
                foreach (Movimento_Produto p in movOrigem.ProdutosNaoCancelados.Where(x => x.Relacionado__Ide.Equals(relIde)))
                {
                    // Related items are re-pointed to the main item's current Ide before they are
                    // added. When the main item got a new Guid, they follow it into the
                    // destination.
                    p.Relacionado__Ide = i.Ide;                    
                    addMovimentoProdutoNoMovimento(p, movDestino);
                }
            }
        }

        /// <summary>
        /// Adds one item to the destination by one of two routes. If grouping is allowed and a
        /// compatible item already exists, the values are added onto that line. Otherwise the item
        /// is moved over with a new identity and destination-specific fields. Both routes
        /// recalculate the affected line.
        /// </summary>
        private static void addMovimentoProdutoNoMovimento(Movimento_Produto movimentoProduto, Movimento movimentoDestino)
        {
            // Both conditions must hold to merge: isEnabelForAgrupado is checked against the
            // destination's non-cancelled products, and existsItemNoMovimentoDestino against the
            // destination itself.
            if (movimentoProduto.isEnabelForAgrupado(movimentoDestino.ProdutosNaoCancelados) && movimentoProduto.existsItemNoMovimentoDestino(movimentoDestino))
            {
                //Quando tem regra de agrupar, adiciona os valores na linha original
                Movimento_Produto movimentoProdutoDestino = movimentoDestino.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.isMesmoItemCompativel(movimentoProduto));
                // FirstOrDefault picks the first compatible entry/exit line, which is the line
                // that absorbs this item's values.
                movimentoProdutoDestino.incrementarValoresAoItemJaAdicionado(movimentoProduto);
                new Movimento_ProdutoBLL().calcularTotais(movimentoDestino, movimentoProdutoDestino, false, false, true);
            }
            else
            {
                // The item is bound to the destination and gets a new Guid, so it never shares an
                // id with the row it came from.
                movimentoProduto.Movimento__Ide = movimentoDestino.Ide;
                movimentoProduto.Ide = Guid.NewGuid();
                // The branch is set before the stock lookup below, which reads Filial__Codigo to
                // fetch stock for the destination's branch.
                movimentoProduto.Filial__Codigo = movimentoDestino.Filial__Codigo;
                // Payment-method discount, interest and commissioned-client values are zeroed and
                // the commissioned clients are taken from the destination, so nothing from the
                // origin's payment or commission survives.
                movimentoProduto.FormaPagamentoDesconto = movimentoProduto.FormaPagamentoJuros = 0;
                movimentoProduto.ClienteComissionado1 = movimentoDestino.ClienteComissionado1;
                movimentoProduto.ClienteComissionado2 = movimentoDestino.ClienteComissionado2;
                movimentoProduto.ValorComissaoComissionado2 = movimentoProduto.ValorComissaoComissionado1 = 0;
                movimentoProduto.Data_Lancamento = Tool.getDefaultDateTime();
                movimentoProduto.Qtde_Estoque_Atual = Estoque_AtualBLL.getEstoque__Qtde(movimentoProduto.Filial__Codigo, movimentoProduto.Produto);

                // Effectivation fields are reset before the item is added, so it enters the
                // destination as a not-yet-effective line.
                movimentoProduto.resetFieldsEfetivacao();
                movimentoDestino.Produtos.Add(movimentoProduto);
                new Movimento_ProdutoBLL().calcularTotais(movimentoDestino, movimentoProduto, false, false, true);
            }
        }

        /// <summary>
        /// Copies the carrier and volume data from the origin, then settles freight value, freight
        /// type, plate, plate state and RNTC. For each of these, the destination client's own data
        /// wins where it is set.
        /// </summary>
        public static void copyTransportadora(Movimento movOrigem, Movimento movDestino)
        {
            movDestino.Transp_Por = movOrigem.Transp_Por;
            movDestino.Transportadora_ID = movOrigem.Transportadora_ID;

            movDestino.Transp_Nome = movOrigem.Transp_Nome;
            movDestino.Transp_Fisica_Juridica = movOrigem.Transp_Fisica_Juridica;
            movDestino.Transp_CNPJ = movOrigem.Transp_CNPJ;
            movDestino.Transp_Tipo_IE = movOrigem.Transp_Tipo_IE;
            movDestino.Transp_IE = movOrigem.Transp_IE;
            movDestino.Transp_Endereco = movOrigem.Transp_Endereco;
            movDestino.Transp_Numero = movOrigem.Transp_Numero;
            movDestino.Transp_Complemento = movOrigem.Transp_Complemento;
            movDestino.Transp_Bairro = movOrigem.Transp_Bairro;
            movDestino.Transp_Cidade = movOrigem.Transp_Cidade;
            movDestino.Transp_UF = movOrigem.Transp_UF;
            movDestino.Transp_Qtde = movOrigem.Transp_Qtde;
            movDestino.Transp_Especie = movOrigem.Transp_Especie;
            movDestino.Transp_Marca = movOrigem.Transp_Marca;
            movDestino.Transp_Numeracao = movOrigem.Transp_Numeracao;

            movDestino.Pagamento_Frete = movOrigem.Pagamento_Frete;

            // A fixed value or percentage on the destination client recalculates the freight;
            // otherwise the origin's value is kept. Example: client Frete_Valor 0 and Frete_Perc
            // 0, origin Valor_Frete 15.00, so the destination gets 15.00.
            if (movDestino.Cli_For.Frete_Valor > 0 || movDestino.Cli_For.Frete_Perc > 0)
                movDestino.Valor_Frete = movDestino.calcValorFreteCliente();
            else
                movDestino.Valor_Frete = movOrigem.Valor_Frete;

            // A client whose freight account is SEM_FRETE keeps the origin's freight type; any
            // other account replaces it.
            if (movDestino.Cli_For.Frete_Conta.Equals(Movimento.TIPO_FRETE.SEM_FRETE.toInt()))
                movDestino.Frete_Tipo = movOrigem.Frete_Tipo;
            else
                movDestino.Frete_Tipo = movDestino.Cli_For.Frete_Conta;

            if (String.IsNullOrEmpty(movDestino.Cli_For.Veiculo.Placa))
                movDestino.Transp_Placa = movOrigem.Transp_Placa;
            else
                movDestino.Transp_Placa = movDestino.Cli_For.Veiculo.Placa;

            if (String.IsNullOrEmpty(movDestino.Cli_For.Veiculo.Placa_UF))
                movDestino.Transp_Placa_UF = movOrigem.Transp_Placa_UF;
            else
                movDestino.Transp_Placa_UF = movDestino.Cli_For.Veiculo.Placa_UF;

            if (String.IsNullOrEmpty(movDestino.Cli_For.Veiculo.RNTC))
                movDestino.Transp_RNTC = movOrigem.Transp_RNTC;
            else
                movDestino.Transp_RNTC = movDestino.Cli_For.Veiculo.RNTC;

            // The items' freight is recalculated only after the final Valor_Frete and Frete_Tipo
            // are set, and validTransportadoraNfe runs last, on the completed carrier data.
            calcFreteItens(movDestino);

            movDestino.validTransportadoraNfe();
        }

        /// <summary>
        /// Sets the movement's net and gross weight from its entry/exit items, each product's
        /// weight times its quantity. Only movements neither effective nor reversed are updated.
        /// </summary>
        public static void calcPeso_Produtos(Movimento mov)
        {
            decimal pesoLiq = 0m, pesoBruto = 0m;

            if (!mov.Efetivado && !mov.Desefetivado)
            {
                foreach (var i in mov.ProdutosOnlyEntradaSaida)
                {
                    // Example: 3 units of a product with net weight 0.5 and gross weight 0.6 add
                    // 1.5 and 1.8.
                    pesoLiq += i.Produto.Peso_Liquido * i.Qtde;
                    pesoBruto += i.Produto.Peso_Bruto * i.Qtde;
                }

                // A sum of zero leaves the current weight untouched, so a weight already on the
                // movement survives when its products have no weight.
                if (pesoLiq > 0)
                    mov.Peso_Liquido = pesoLiq;

                if (pesoBruto > 0)
                    mov.Peso_Bruto = pesoBruto;
            }
        }

        /// <summary>
        /// Applies the client's vehicle and freight data to a movement that is not effective.
        /// Unlike calcPeso_Produtos, it does not look at Desefetivado.
        /// </summary>
        public static void setFreteCliente(Movimento mov)
        {
            if (!mov.Efetivado)
            {
                // Each vehicle field is overwritten only when the client has a value for it, so
                // empty client data never blanks a filled field.
                if (!string.IsNullOrEmpty(mov.Cli_For.Veiculo.Placa))
                    mov.Transp_Placa = mov.Cli_For.Veiculo.Placa;

                if (!string.IsNullOrEmpty(mov.Cli_For.Veiculo.Placa_UF))
                    mov.Transp_Placa_UF = mov.Cli_For.Veiculo.Placa_UF;

                if (!string.IsNullOrEmpty(mov.Cli_For.Veiculo.RNTC))
                    mov.Transp_RNTC = mov.Cli_For.Veiculo.RNTC;

                // With any freight account other than SEM_FRETE, the freight type follows the
                // client and the items are recalculated. The value is recalculated only when the
                // client has a percentage or fixed value; otherwise the current Valor_Frete is
                // kept.
                if (!mov.Cli_For.Frete_Conta.Equals(Movimento.TIPO_FRETE.SEM_FRETE.toInt()))
                {
                    if (mov.Cli_For.Frete_Perc > 0 || mov.Cli_For.Frete_Valor > 0)
                        mov.Valor_Frete = mov.calcValorFreteCliente();

                    mov.Frete_Tipo = mov.Cli_For.Frete_Conta;
                    calcFreteItens(mov);
                }
            }
        }

        /// <summary>
        /// Joins the movements to the till rows of the given cash sessions and keeps only sales
        /// that are effective and not reversed (the filter every till summary below shares).
        /// </summary>
        private static void setFiltroVendasByCaixaMov(MovimentoDAL db, Financeiro_CaixaDR Financeiro_CaixaDR, List<Guid> idecaixamov, bool desefetivados = false)
        {
            // Assigning rather than appending discards any earlier join, where or param on db,
            // which is why the summaries build on these strings only after this call.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.TABLE_ALIAS, () => Financeiro_CaixaDR.Movimento__Ide, () => db.tbl.Ide, Financeiro_CaixaDR.TABLE_ALIAS);

            db.where = @" (" + SqlFilter.inForGuid(() => Financeiro_CaixaDR.Caixa_MovIde, idecaixamov) + @")
                           AND (" + SqlFilter.equal(() => db.tbl.Efetivado) + @") 
                           AND (" + SqlFilter.equal(() => db.tbl.Desefetivado) + @")
                           AND (" + SqlFilter.equal(() => Financeiro_CaixaDR.Tipo_Movimentacao) + @")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, "True"),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, desefetivados ? "True" : "False"),
                SqlDbParameter.create(SqlFilter.get(() => Financeiro_CaixaDR.Tipo_Movimentacao), SqlDbType.VarChar, Financeiro_Caixa.TIPO_MOVIMENTACAO.VENDA.toStringDescription())
            };
        }

        /// <summary>
        /// Sold value and commission of the given cash sessions per seller of the items, by seller
        /// name.
        /// </summary>
        public static List<Movimento> listResumoVendedorByCaixaMov(List<Guid> idecaixamov)
        {
            // Groups by the seller on each product line (Movimento_ProdutoDR.Vendedor__Ide), not
            // the movement's seller, so one sale can add to several sellers.
            MovimentoDAL db = new MovimentoDAL();
            Financeiro_CaixaDR Financeiro_CaixaDR = new Financeiro_CaixaDR();
            // The product-line record is needed by the select, joins and filter built after the
            // shared filter.
            db.tbl.Movimento_ProdutoDR = new Movimento_ProdutoDR();

            setFiltroVendasByCaixaMov(db, Financeiro_CaixaDR, idecaixamov);

            db.select = SqlField.get(() => db.tbl.VendedorDR.Ide) + ", " + SqlField.get(() => db.tbl.VendedorDR.Apelido) + @",
                           " + SqlFunction.getSum(() => db.tbl.Movimento_ProdutoDR.Valor_Final, () => db.tbl.Movimento_ProdutoDR.Valor_Final) + @",
                           " + SqlFunction.getSum(() => db.tbl.Movimento_ProdutoDR.Comissao, () => db.tbl.Movimento_ProdutoDR.Comissao);

            // Appended to the till join set by setFiltroVendasByCaixaMov, so that join stays
            // first.
            db.join += @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Vendedor__Ide, () => db.tbl.VendedorDR.Ide, "");

            db.where += " AND (" + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Tipo) + ")";
            // Added to the list created by setFiltroVendasByCaixaMov. Only SAIDA lines are summed.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Tipo), SqlDbType.VarChar, Movimento_Produto.TIPO.SAIDA.toStringDescription()));

            // Grouping uses both seller id and nickname, which matches the non-aggregated fields
            // in the select.
            db.groupby = SqlField.tableAndField(() => db.tbl.VendedorDR.Ide) + ", " + SqlField.tableAndField(() => db.tbl.VendedorDR.Apelido);
            db.orderby = SqlField.tableAndField(() => db.tbl.VendedorDR.Apelido);

            return db.listResumoVendedorByCaixaMov();
        }

        /// <summary>
        /// Sales of the given cash sessions summed per consumption mode (table, delivery or
        /// counter).
        /// </summary>
        public static List<Movimento> listResumoModoConsumoByCaixaMov(List<Guid> idecaixamov)
        {
            // Returns one row per consumption mode. SQL returns one row per movement and the
            // grouping is done in memory by agruparByModoConsumo.
            MovimentoDAL db = new MovimentoDAL();
            Financeiro_CaixaDR Financeiro_CaixaDR = new Financeiro_CaixaDR();

            setFiltroVendasByCaixaMov(db, Financeiro_CaixaDR, idecaixamov);

            db.select = SqlField.get(() => db.tbl.Movimento_MesaDR.MesaDR.Ide) + ", " + SqlField.get(() => db.tbl.Delivery_Status) + ", " +
                        SqlField.get(() => db.tbl.Total_Final) + ", " + SqlField.get(() => db.tbl.Total_Comissao);

            // Left joins keep sales that have no table, so delivery and counter sales still reach
            // the grouping.
            db.join += @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_Mesa__Ide, () => db.tbl.Movimento_MesaDR.Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Movimento_MesaDR.MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Mesa__Ide, () => db.tbl.Movimento_MesaDR.MesaDR.Ide, "");

            return agruparByModoConsumo(db.listResumoModoConsumoByCaixaMov());
        }

        /// <summary>
        /// Movements still open (neither effective nor reversed) on the tills of the given cash
        /// sessions, summed per consumption mode.
        /// </summary>
        public static List<Movimento> listResumoMovAbertoByCaixaMov(List<Financeiro_Caixa_Mov> caixasMov)
        {
            // Sessions of the same till overlap in time, so a movement is counted once.
            var movimentos = caixasMov.SelectMany(caixaMov => new DAL.Repositorys.Financeiro_CaixaRepository().listResumoMovAbertoByCaixaMov(caixaMov))
                                      .Select(i => i.Mov)
                                      .GroupBy(i => i.Ide)
                                      .Select(i => i.First())
                                      .ToList();
            // Movements from every session are merged before grouping, with one repository query
            // per session in caixasMov. An empty list gives an empty result.
            return agruparByModoConsumo(movimentos);
        }

        /// <summary>
        /// Groups the movements by getModo_Consumo and builds one new Movimento per mode with the
        /// summed totals. Total_Comissao and ValorTotalComissao both receive the same sum. Example:
        /// sales of 50.00 and 30.00 with commissions 5.00 and 3.00 in one mode give ValorTotalVenda
        /// 80.00 and commission 8.00. No movements give an empty list.
        /// </summary>
        private static List<Movimento> agruparByModoConsumo(List<Movimento> movimentos)
        {
            return movimentos.GroupBy(i => i.getModo_Consumo)
                             .Select(i => new Movimento
                             {
                                 Modo_Consumo = i.Key,
                                 ValorTotalVenda = i.Sum(g => g.Total_Final),
                                 ValorTotalComissao = i.Sum(g => g.Total_Comissao),
                                 Total_Comissao = i.Sum(g => g.Total_Comissao)
                             }).ToList();
        }

        /// <summary>
        /// Sales of the given cash sessions that were reversed, with table, sequence, when, by whom
        /// and the value.
        /// </summary>
        public static List<Movimento> listResumoMovCanceladosByCaixaMov(List<Guid> idecaixamov)
        {
            MovimentoDAL db = new MovimentoDAL();
            Financeiro_CaixaDR Financeiro_CaixaDR = new Financeiro_CaixaDR();

            // Passing true selects reversed sales, so the employee who reversed the sale and the
            // reversal date can be read.
            setFiltroVendasByCaixaMov(db, Financeiro_CaixaDR, idecaixamov, true);

            db.select = SqlField.get(() => db.tbl.Movimento_MesaDR.MesaDR.Ide) + ", " + SqlField.get(() => db.tbl.Sequencia) + ", " + SqlField.get(() => db.tbl.Movimento_MesaDR.MesaDR.Numero) + @", 
                           " + SqlField.get(() => db.tbl.Desefetivado_Data) + ", " + SqlField.get(() => db.tbl.Funcionario_DesefetivacaoDR.Apelido) + ", " + SqlField.get(() => db.tbl.Total_Final);

            db.join += @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_Mesa__Ide, () => db.tbl.Movimento_MesaDR.Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Movimento_MesaDR.MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Mesa__Ide, () => db.tbl.Movimento_MesaDR.MesaDR.Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Funcionario_DesefetivacaoDR.TABLE_ALIAS, () => db.tbl.Desefetivado_Por__Ide, () => db.tbl.Funcionario_DesefetivacaoDR.Ide, "");

            // One row per reversed sale, however many till rows it has.
            db.groupby = SqlField.tableAndField(() => db.tbl.Ide) + ", " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.MesaDR.Ide) + ", " + SqlField.tableAndField(() => db.tbl.Sequencia) + ", " +
                         SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.MesaDR.Numero) + ", " + SqlField.tableAndField(() => db.tbl.Desefetivado_Data) + ", " +
                         SqlField.tableAndField(() => db.tbl.Funcionario_DesefetivacaoDR.Apelido) + ", " + SqlField.tableAndField(() => db.tbl.Total_Final);

            return db.listResumoMovCanceladosByCaixaMov();
        }

        /// <summary>
        /// Products sold in the given cash sessions, quantity and final value summed per product,
        /// with the product class.
        /// </summary>
        public static List<Movimento_Produto> listResumoProdutosVendidosByCaixaMov(List<Guid> idecaixamov)
        {
            // Built by hand instead of through setFiltroVendasByCaixaMov because the base table
            // here is the product line: the effective and reversed flags are read through
            // MovimentoDR.
            Movimento_ProdutoDAL db = new Movimento_ProdutoDAL();
            Financeiro_CaixaDR Financeiro_CaixaDR = new Financeiro_CaixaDR();

            db.select = SqlField.get(() => db.tbl.ProdutoDR.Codigo) + ", " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @",
                           " + SqlFunction.getSum(() => db.tbl.Valor_Final, () => db.tbl.Valor_Final) + ", " + SqlFunction.getSum(() => db.tbl.Qtde, () => db.tbl.Qtde) + @",
                           " + SqlField.get(() => db.tbl.ProdutoDR.ClasseDR.Codigo) + ", " + SqlField.get(() => db.tbl.ProdutoDR.ClasseDR.Nome);

            // The first join links the till rows to the movement, and the second reaches the
            // product lines from it.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => Financeiro_CaixaDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, Financeiro_CaixaDR.TABLE_ALIAS) + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento__Ide, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo, "") + @"
                             " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoDR.ClasseDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Classe, () => db.tbl.ProdutoDR.ClasseDR.Codigo, "");

            db.where = @" (" + SqlFilter.inForGuid(() => Financeiro_CaixaDR.Caixa_MovIde, idecaixamov) + @")
                           AND (" + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @") 
                           AND (" + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @")
                           AND (" + SqlFilter.equal(() => Financeiro_CaixaDR.Tipo_Movimentacao) + @")
                           AND (" + SqlFilter.equal(() => db.tbl.Tipo) + @")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, "True"),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, "False"),
                SqlDbParameter.create(SqlFilter.get(() => Financeiro_CaixaDR.Tipo_Movimentacao), SqlDbType.VarChar, Financeiro_Caixa.TIPO_MOVIMENTACAO.VENDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, Movimento_Produto.TIPO.SAIDA.toStringDescription())
            };

            // Grouping by product code, name and class collapses all sale lines of a product into
            // one row with summed quantity and value, ordered by product name.
            db.groupby = SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + ", " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + ", " +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.ClasseDR.Codigo) + ", " + SqlField.tableAndField(() => db.tbl.ProdutoDR.ClasseDR.Nome);
            db.orderby = SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome);

            return db.listResumoProdutosVendidosByCaixaMov();
        }

        /// <summary>
        /// Delivery fees (the freight of delivery sales) of the given cash sessions.
        /// </summary>
        public static decimal getTotalDeliveryByCaixaMov(List<Guid> idecaixamov)
        {
            // Sums Valor_Frete of effective, non-reversed sales in the sessions whose delivery
            // status is anything other than SEM_DELIVERY.
            MovimentoDAL db = new MovimentoDAL();
            Financeiro_CaixaDR Financeiro_CaixaDR = new Financeiro_CaixaDR();

            setFiltroVendasByCaixaMov(db, Financeiro_CaixaDR, idecaixamov);

            // ISNULL turns the SUM of no rows into 0, so sessions without deliveries return 0
            // instead of a database null.
            db.field = "ISNULL(SUM(" + SqlField.tableAndField(() => db.tbl.Valor_Frete) + "), 0)";
            db.where += " AND (" + SqlFilter.notEqual(() => db.tbl.Delivery_Status) + ")";
            // The status is compared as an Int, using the enum's toInt value.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Delivery_Status), SqlDbType.Int, Movimento_Delivery_Status.DELIVERY_STATUS.SEM_DELIVERY.toInt()));

            return db.execScalarJoin();
        }

        /// <summary>
        /// Total of the iFood orders (sales carrying an iFood reference) of the given cash sessions.
        /// </summary>
        public static decimal getTotalVendasIfood(List<Guid> idecaixamov)
        {
            // Sums Total_Final of effective, non-reversed sales in the sessions whose
            // ReferenceIfood differs from the string given in the parameter below.
            MovimentoDAL db = new MovimentoDAL();
            Financeiro_CaixaDR Financeiro_CaixaDR = new Financeiro_CaixaDR();

            setFiltroVendasByCaixaMov(db, Financeiro_CaixaDR, idecaixamov);

            // ISNULL gives 0 when no sale matches.
            db.field = "ISNULL(SUM(" + SqlField.tableAndField(() => db.tbl.Total_Final) + "), 0)";
            db.where += " AND (" + SqlFilter.notEqual(() => db.tbl.ReferenceIfood) + ")";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ReferenceIfood), SqlDbType.VarChar, string.Empty));

            return db.execScalarJoin();
        }
    }
}
