/*
 * Imports new Mercos orders as local Movimento records with their item lines. getMovimentoMercos
 * fetches orders from the sync start date and keeps those whose status is the "new" status. It
 * loads the matching clients, carriers, products, price tables and employees by IdMercos in one
 * batch into the static lists. Each order not yet stored is filled into the shared static mov,
 * saved and committed in its own transaction. The conversion methods read and write the static
 * fields in turn, so they rely on the call order getMovimentoMercos uses; downMovimento wraps the
 * import, logs the result to MercosBLL and always reports progress.
 */
using ApiMercos.Providers;
using ApiMercos.Requests;
using ApiMercos.Requests.Entity;
using ApiMercos.Responses;
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Entity.Configs;
using Entity.Enumerators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using SqlRecords = DALCore.Databases.SqlRecords;

namespace BLL.Mercos
{
    public class MovimentoMercosBLL
    {
        #region Private Static Fields

        /// <summary>
        /// Lookup caches that each getMovimentoMercos call replaces; the conversion methods search
        /// them by IdMercos, and the lists keep their contents between calls until the next import
        /// overwrites them.
        /// </summary>
        private static List<Cli_For> Clientes = new List<Cli_For>();
        /// <summary>
        /// Carriers are Cli_For rows too, loaded through listClientes with the orders' nonzero
        /// carrier ids.
        /// </summary>
        private static List<Cli_For> Transportadoras = new List<Cli_For>();
        private static List<TabelaPreco> Tabelas = new List<TabelaPreco>();
        private static List<Produto> Produtos = new List<Produto>();
        private static List<ProdutoGrade> Grades = new List<ProdutoGrade>();
        private static List<Funcionario> Funcionarios = new List<Funcionario>();
        /// <summary>
        /// Operation applied to every imported order, loaded once per import from the logged-in
        /// branch's settings.
        /// </summary>
        private static Operacao OperacaoMercos = new Operacao();
        /// <summary>
        /// vendedor, produto and tabelaPreco hold the lookups for the item being converted;
        /// isValidHeaderMercos reads these fields instead of taking parameters, so they must be set
        /// before it runs.
        /// </summary>
        private static Funcionario vendedor = new Funcionario();
        private static Produto produto = new Produto();
        private static TabelaPreco tabelaPreco = new TabelaPreco();
        /// <summary>
        /// Movement under construction; getMovimentoMercos replaces it for each order and the
        /// convert methods write into it before MovimentoBLL.save stores it.
        /// </summary>
        private static Movimento mov = new Movimento();
        #endregion Private Static Fields

        #region DownMovimento

        public static void downMovimento(BackgroundWorker workerMercos)
        {
            // Any exception from the import is logged here and not rethrown, so downMovimento
            // returns normally even when an order failed.
            try
            {
                getMovimentoMercos();
                // The step counter advances only on success; the error message reuses the current
                // step number.
                MercosBLL.step++;
                MercosBLL.logHistory += string.Format("{0}>------ Tabela MOVIMENTO sincronizada com sucesso!{1}", MercosBLL.step, Environment.NewLine);
            }
            catch (Exception ex)
            {
                MercosBLL.logHistory += string.Format("{0}>------ Erro: Falha em um movimento - {1} {2}", MercosBLL.step, ex.getExceptionMessage(), Environment.NewLine);
                MercosBLL.errorHistory += $"Erro: Falha em um movimento - {ex.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                // Runs whether or not the import failed, so progress is reported and the
                // connection is switched back to local in both cases.
                MercosBLL.worker.ReportProgress(10);
                Connection.Instance.changeToLocal();
            }
        }
        #endregion DownMovimento

        #region Diferenças Mercos
        /// <summary>
        /// Returns the price tables whose Status is not Nulo and whose IdMercos is in the list; an
        /// empty id list returns an empty list without querying.
        /// </summary>
        public static List<TabelaPreco> listTabelasPreco(List<int> idsMercos)
        {
            if (!idsMercos.Any()) return new List<TabelaPreco>();

            var db = new TabelaPrecoDAL();
            // The WHERE clause is SQL text built from the field selectors; the ids are placed in
            // the IN clause by inForInt, and Status is the only SqlParameter bound below.
            db.where = SqlRecords.SqlFilter.notEqual<int>(() => db.tbl.Status) + " AND\r\n                          " +
                       SqlRecords.SqlFilter.inForInt<int>(() => db.tbl.IdMercos, idsMercos, null) + "";

            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get<int>(() => db.tbl.Status, null, null), System.Data.SqlDbType.Int, Registro.Status.Nulo.toInt()),
            };
            return db.list();
        }

        /// <summary>
        /// Same lookup as listTabelasPreco, for products: non-Nulo rows whose IdMercos is in the
        /// list, empty list when no ids are given.
        /// </summary>
        public static List<Produto> listProdutos(List<int> idsMercos)
        {
            if (!idsMercos.Any()) return new List<Produto>();

            var db = new ProdutoDAL();
            db.where = SqlRecords.SqlFilter.notEqual<int>(() => db.tbl.Status) + " AND\r\n                          " +
                       SqlRecords.SqlFilter.inForInt<int>(() => db.tbl.IdMercos, idsMercos, null) + "";

            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get<int>(() => db.tbl.Status, null, null), System.Data.SqlDbType.Int, Registro.Status.Nulo.toInt()),
            };
            return db.list();
        }

        /// <summary>
        /// Same lookup for employees, matched later against each order's creator id to find the
        /// seller.
        /// </summary>
        public static List<Funcionario> listFuncionarios(List<int> idsMercos)
        {
            if (!idsMercos.Any()) return new List<Funcionario>();

            var db = new FuncionarioDAL();
            db.where = SqlRecords.SqlFilter.notEqual<int>(() => db.tbl.Status) + " AND\r\n                          " +
                       SqlRecords.SqlFilter.inForInt<int>(() => db.tbl.IdMercos, idsMercos, null) + "";

            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get<int>(() => db.tbl.Status, null, null), System.Data.SqlDbType.Int, Registro.Status.Nulo.toInt()),
            };
            return db.list();
        }

        /// <summary>
        /// Same lookup for Cli_For rows; it serves both the clients and the carriers of the
        /// imported orders.
        /// </summary>
        public static List<Cli_For> listClientes(List<int> idsMercos)
        {
            if (!idsMercos.Any()) return new List<Cli_For>();

            var db = new Cli_ForDAL();
            db.where = SqlRecords.SqlFilter.notEqual<int>(() => db.tbl.Status) + " AND\r\n                          " +
                       SqlRecords.SqlFilter.inForInt<int>(() => db.tbl.IdMercos, idsMercos, null) + "";

            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get<int>(() => db.tbl.Status, null, null), System.Data.SqlDbType.Int, Registro.Status.Nulo.toInt()),
            };
            return db.list();
        }

        /// <summary>
        /// Returns the product's grades whose colour name is in cores and whose size name is in
        /// tamanhos, with colour and size rows joined in so the caller can match by name. The early
        /// return needs both lists empty; when only one is empty the query still runs.
        /// </summary>
        public static List<ProdutoGrade> listGrades(string Produto__Codigo, List<string> cores, List<string> tamanhos)
        {
            if (!cores.Any() && !tamanhos.Any()) return new List<ProdutoGrade>();

            var db = new ProdutoGradeDAL();
            db.select = db.tbl.allFields(null) + ",\r\n                           " + db.tbl.CorDR.allFields(null) + ",\r\n                           " + db.tbl.TamanhoDR.allFields(null);
            db.join = SqlRecords.SqlJoin.join<int>(SqlRecords.SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.CorDR.TABLE_ALIAS, () => db.tbl.Cor__Codigo, () => db.tbl.CorDR.Codigo, db.tbl.TABLE_ALIAS)
            + "\r\n                         " + SqlRecords.SqlJoin.join<int>(SqlRecords.SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.TamanhoDR.TABLE_ALIAS, () => db.tbl.Tamanho__Codigo, () => db.tbl.TamanhoDR.Codigo, "");
            // Colours and sizes are filtered separately, so any listed colour combined with any
            // listed size matches. For example, cores Red, Blue and sizes M, L can return Red-L
            // even if only Red-M and Blue-L were ordered; the caller picks the exact pair.
            db.where = SqlRecords.SqlFilter.notEqual<int>(() => db.tbl.Status) + " AND\r\n                          " +
                       SqlRecords.SqlFilter.equal<int>(() => db.tbl.Produto__Codigo) + " AND\r\n                          " +
                       SqlRecords.SqlFilter.inForString<int>(() => db.tbl.CorDR.Nome, cores, null) + " AND\r\n                          " +
                       SqlRecords.SqlFilter.inForString<int>(() => db.tbl.TamanhoDR.Nome, tamanhos, null) + "";

            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get<int>(() => db.tbl.Status, null, null), System.Data.SqlDbType.Int, Registro.Status.Nulo.toInt()),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get<int>(() => db.tbl.Produto__Codigo, null, null), System.Data.SqlDbType.VarChar, Produto__Codigo),
            };
            return db.listJoin();
        }

        /// <summary>
        /// Finds a stored non-Nulo movement with this Mercos id; getMovimentoMercos treats a null
        /// result as an order not yet imported.
        /// </summary>
        public static Movimento getMovimento(int idMercos)
        {
            var db = new MovimentoDAL();
            db.where = SqlRecords.SqlFilter.notEqual<int>(() => db.tbl.Status) + " AND\r\n                          " +
                       SqlRecords.SqlFilter.equal<int>(() => db.tbl.IdMercos) + "";

            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get<int>(() => db.tbl.Status, null, null), System.Data.SqlDbType.Int, Registro.Status.Nulo.toInt()),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get<int>(() => db.tbl.IdMercos, null, null), System.Data.SqlDbType.Int, idMercos),
            };
            return db.get();
        }
        #endregion Diferenças Mercos

        #region Sincronismo convert DB
        public static void getMovimentoMercos()
        {
            var provider = new MovimentoProvider();
            // Only orders whose status equals the description of STATUS_PEDIDO_MERCOS.NOVO are
            // imported.
            var response = provider.getMovimento(MercosBLL.DateRangeToSync.StartDate).Where(i => i.status.Equals((MovimentoRequest.STATUS_PEDIDO_MERCOS.NOVO).toStringDescription())).ToList();

            // GroupBy removes duplicate ids so each record is queried once; orders with a zero
            // carrier id are left out of the carrier lookup.
            Clientes = listClientes(response.GroupBy(i => i.cliente_id).Select(i => i.Key).ToList());
            Transportadoras = listClientes(response.Where(i => i.transportadora_id.isNotZero()).GroupBy(i => i.transportadora_id).Select(i => i.Key).ToList());
            // Product and price table ids come from every item, including items flagged excluido,
            // which are only skipped during conversion.
            Produtos = listProdutos(response.SelectMany(i => i.itens.Select(j => j.produto_id)).GroupBy(i => i).Select(i => i.Key).ToList());
            Tabelas = listTabelasPreco(response.SelectMany(i => i.itens.Select(j => j.tabela_preco_id)).GroupBy(i => i).Select(i => i.Key).ToList());
            // The order's creator id is what matches an employee, later used as the seller.
            Funcionarios = listFuncionarios(response.GroupBy(i => i.criador_id).Select(i => i.Key).ToList());

            OperacaoMercos = OperacaoBLL.get(Login.get.Filial.OperacaoMercos__Codigo);

            foreach (var r in response)
            {
                // mov is reset for every order, either to the stored movement or to a new one.
                mov = getMovimento(r.id) ?? new Movimento();
                try
                {
                    // Ide is given a new GUID in convertMovimentoMercosToMibevio, so it is empty
                    // only for a movement not yet stored.
                    if (mov.Ide.isEmpty())
                    {
                        // One transaction per order, so orders committed earlier in the loop stay
                        // saved when a later one fails.
                        DALCore.Databases.DbHelper.get.BeginTransaction();
                        convertMovimentoMercosToMibevio(r);
                        MovimentoBLL.save(mov, true, false, true, Movimento.LIBERAR_MOVIMENTO.NENHUM, true, false, true);
                        DALCore.Databases.DbHelper.get.Commit();
                    }
                }
                catch (Exception)
                {
                    // After the rollback the exception ends the loop, so the remaining orders are
                    // not processed in this call; downMovimento logs the message.
                    DALCore.Databases.DbHelper.get.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Maps an order header onto mov, then its carrier and its items; an order with no items
        /// throws, and the caller rolls it back.
        /// </summary>
        static void convertMovimentoMercosToMibevio(MovimentoResponse response)
        {
            // Keeps an existing Ide and generates a GUID only when it is empty.
            mov.Ide = mov.Ide.genGuidIfEmpty();
            mov.IdMercos = response.id;
            // A client or seller not found becomes an empty record whose empty Ide makes
            // isValidHeaderMercos throw when an item is converted.
            mov.Cli_For = Clientes.FirstOrDefault(i => i.IdMercos.Equals(response.cliente_id)) ?? new Cli_For();
            mov.Vendedor = Funcionarios.FirstOrDefault(i => i.IdMercos.Equals(response.criador_id)) ?? new Funcionario();
            mov.Total_Final = response.total;
            mov.Data = response.data_emissao;
            // Payment condition and the order notes are merged into the one observation text.
            mov.Observacao = $"#CONDIÇÃO DE PAGAMENTO# {response.condicao_pagamento} - #INFORMAÇÕES ADICIONAIS# {response.observacoes}";
            mov.Desefetivado = false;
            mov.Frete_Tipo = ((int)Movimento.TIPO_FRETE.NAO_INFORMADO);
            mov.Valor_Frete = response.valor_frete;
            mov.Ref_Interna = response.numero.ToString();
            // Direction, operation kind and the operation itself all come from OperacaoMercos, so
            // every import uses the same operation.
            mov.Tipo = OperacaoMercos.Entrada_Saida;
            mov.Tipo_Operacao = OperacaoMercos.Tipo;
            mov.Operacao = OperacaoMercos;
            mov.Operacao.Entrada_Saida = OperacaoMercos.Entrada_Saida;
            mov.Filial = Login.get.Filial;
            convertTransportadoraMercosToMibevio(response);

            // Any counts excluded items as well, so an order whose items are all excluded passes
            // this check but adds no lines.
            if (response.itens.Any())
                convertItensMercosToMovimentoProduto(response);
            else
                throw new ExceptionFP($"{"Não foi adicionado nenhum produto no pedido:"} {response.numero}");
        }

        /// <summary>
        /// Copies the carrier's data onto the movement's transport fields; with no matching carrier
        /// an empty Cli_For is used and the fields take its default values, while Transp_Por is set
        /// to "T" regardless.
        /// </summary>
        static void convertTransportadoraMercosToMibevio(MovimentoResponse response)
        {
            var transportadora = Transportadoras.FirstOrDefault(i => i.IdMercos.Equals(response.transportadora_id)) ?? new Cli_For();
            mov.Transportadora_ID = transportadora.Codigo;
            mov.Transp_Por = "T";
            mov.Transp_Fisica_Juridica = transportadora.FisicaJuridica;
            mov.Transp_CNPJ = transportadora.CNPJ;
            mov.Transp_Nome = transportadora.Nome;
            mov.Transp_Tipo_IE = transportadora.Tipo_IE;
            mov.Transp_IE = transportadora.Inscricao;
            mov.Transp_Endereco = transportadora.Endereco;
            mov.Transp_Numero = transportadora.Numero;
            mov.Transp_Complemento = transportadora.Complemento;
            mov.Transp_Bairro = transportadora.Bairro;
            mov.Transp_Cidade = transportadora.Cidade;
            mov.Transp_UF = transportadora.UF;
        }

        static void convertItensMercosToMovimentoProduto(MovimentoResponse response)
        {
            // Items flagged excluido are skipped.
            foreach (var item in response.itens.Where(i => i.excluido == false))
            {
                // The seller is the same for every item of an order but is looked up again for
                // each item, before validation reads it.
                vendedor = Funcionarios.FirstOrDefault(i => i.IdMercos.Equals(response.criador_id)) ?? new Funcionario();
                produto = Produtos.FirstOrDefault(i => i.IdMercos.Equals(item.produto_id)) ?? new Produto();
                tabelaPreco = Tabelas.FirstOrDefault(i => i.IdMercos.Equals(item.tabela_preco_id)) ?? new TabelaPreco();

                // Must follow the three lookups above, because the validation reads the static
                // fields they set.
                isValidHeaderMercos(response, item);

                // With seller discounts the unit price is the table price and the discount is the
                // whole gap to the subtotal, e.g. table 10.00, subtotal 45.00, quantity 5 gives
                // discount (10 - 9) * 5 = 5.00 at unit price 10.00. Without them the discount is 0
                // and the unit price is subtotal / quantity. A zero quantity divides by zero here,
                // since only the subtotal is checked. Each colour/size line takes the share of its
                // quantity.
                decimal valorDesconto = item.descontos_do_vendedor.Any() ? (item.preco_tabela - (item.subtotal / item.quantidade)) * item.quantidade : 0;
                decimal PrecoUnitario = item.descontos_do_vendedor.Any() ? item.preco_tabela : item.subtotal / item.quantidade;

                // Items with colour/size quantities become one line per grade; other items become
                // a single line for the whole quantity.
                if (item.quantidade_grades.Any())
                {
                    // One query per item fetches the grades for all of its colours and sizes at
                    // once.
                    var grades = listGrades(produto.Codigo, item.quantidade_grades.Select(j => j.cor).ToList(), item.quantidade_grades.Select(j => j.tamanho).ToList());

                    foreach (var qtdeGrade in item.quantidade_grades)
                    {
                        // A deep clone gives each grade line its own Produto with its own
                        // SelectedGrade, instead of every line sharing the cached produto.
                        var prodSelect = Converter.deepClone<Produto>(produto);
                        // Needs both the colour name and the size name to match exactly; otherwise
                        // the grade is empty.
                        prodSelect.SelectedGrade = grades.FirstOrDefault(i => i.Cor.Nome.Equals(qtdeGrade.cor) && i.Tamanho.Nome.Equals(qtdeGrade.tamanho)) ?? new ProdutoGrade();

                        // An empty grade Ide means the colour/size pair was not found for this
                        // product, which throws and rolls back the whole order. With a discount of
                        // 5.00 on a quantity of 5, a grade line of quantity 2 gets 5.00 / 5 * 2 =
                        // 2.00.
                        if (prodSelect.SelectedGrade.Ide.isNotEmpty())
                            MovimentoBLL.addOutgoingItem(
                                        movimento: mov,
                                        produto: prodSelect,
                                        vendedor: vendedor,
                                        qtde: qtdeGrade.quantidade,
                                        tabelaPreco: tabelaPreco,
                                        tipoLancamento: Saida_Config.TIPO_LANCA_ITEM.MANUAL.toStringDescription(),
                                        desconto: valorDesconto / item.quantidade * qtdeGrade.quantidade,
                                        permiteSaidaSemEstoque: true,
                                        tipo: Movimento_Produto.TIPO.VENDA_CONSUMO,
                                        pUnit: PrecoUnitario
                                        );
                        else
                            throw new ExceptionFP(
                                        $" Grade indisponível para o produto." + $"{Environment.NewLine}" +
                                        $"Grade: {qtdeGrade.cor} - {qtdeGrade.tamanho}." + $"{Environment.NewLine}" +
                                        $"Produto: {produto.getCodigoENome}");
                    }
                }
                else
                    MovimentoBLL.addOutgoingItem(
                                        movimento: mov,
                                        produto: produto,
                                        vendedor: vendedor,
                                        qtde: item.quantidade,
                                        tabelaPreco: tabelaPreco,
                                        tipoLancamento: Saida_Config.TIPO_LANCA_ITEM.MANUAL.toStringDescription(),
                                        desconto: valorDesconto,
                                        permiteSaidaSemEstoque: true,
                                        tipo: Movimento_Produto.TIPO.VENDA_CONSUMO,
                                        pUnit: PrecoUnitario
                                        );
            }
        }

        /// <summary>
        /// Checks product, seller, client, price table and then the subtotal, throwing on the first
        /// failure with the order number; a subtotal of zero or less is rejected.
        /// </summary>
        static void isValidHeaderMercos(MovimentoResponse response, ItemMovimentoResponse item)
        {
            if (produto.Ide.isEmpty())
                throw new ExceptionFP($"Erro: produto não localizado.{Environment.NewLine}Número do pedido {response.numero}.{Environment.NewLine}Cod idMercos: {item.produto_id} Cod Item: {item.produto_codigo} - Nome: {item.produto_nome}");

            if (vendedor.Ide.isEmpty())
                throw new ExceptionFP($"{"Esse movimento não possui vendedor cadastrado no MibeVio."}{Environment.NewLine}Número do pedido: {response.numero}");

            if (mov.Cli_For.Ide.isEmpty())
                throw new ExceptionFP($"{"Não foi possível encontrar o cliente."}{Environment.NewLine}Número do pedido: {response.numero}");

            if (tabelaPreco.Ide.isEmpty())
                throw new ExceptionFP($"{"Não foi possível encontrar a tabela de preço para o movimento."}{Environment.NewLine}Número do pedido: {response.numero}");

            if (item.subtotal.isLessThanEqualToZero())
                throw new ExceptionFP($"{"O valor final do produto não pode ser igual a zero."}{Environment.NewLine}Número do pedido: {response.numero}{Environment.NewLine}Produto: {item.produto_codigo} - {item.produto_nome}");

        }
        #endregion Sincronismo convert DB
    }
}
