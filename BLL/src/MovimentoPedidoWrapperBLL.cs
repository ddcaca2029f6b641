/*
 * Builds the product grid for purchase orders split across branches and keeps each branch's order
 * movement in step with it. listForPedido filters and pages products in the database, stores the
 * page on the PedidoParameter, and hands that same parameter to fillMovimentoPedido.
 * fillMovimentoPedido loads prices, stock and purchase/sale history in bulk, then
 * populaColunasPedido fills each branch column and the cost price. Those two steps share state
 * through parameter.MovimentoPedidoWrapper, so the list must be set before they run. The remaining
 * methods check, attach, edit and cancel order movements and their lines, and filter an already
 * loaded grid in memory.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using Entity.Parameters;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace BLL 
{
    public class MovimentoPedidoWrapperBLL 
    {
        /// <summary>
        /// Returns an empty list without querying when no classification, brand or supplier is
        /// chosen, so the product table is never listed unfiltered. Otherwise each chosen filter
        /// adds one AND clause plus its matching SqlParameter, and the page is read with skip/take
        /// and then enriched.
        /// </summary>
        public static async Task<List<MovimentoPedidoWrapper>> listForPedido(PedidoParameter parameter, string orderBy, int skip, int take)
        {
            if (parameter.ClassificacaoCollection.Classe.Codigo.isZero() &&
                parameter.ClassificacaoCollection.Subclasse.Codigo.isZero() &&
                parameter.ClassificacaoCollection.Grupo.Codigo.isZero() &&
                parameter.ClassificacaoCollection.Familia.Codigo.isZero() &&
                parameter.ClassificacaoCollection.Marca.Ide.isEmpty() &&
                parameter.Fornecedor.Ide.isEmpty())
                return new List<MovimentoPedidoWrapper>();

            MovimentoPedidoWrapperDAL db = new MovimentoPedidoWrapperDAL();
            db.select = db.tbl.allFields();
            db.join = db.tbl.joinAllTables();
            // Base filter that every query keeps: the product's Inativo flag must equal the bit
            // parameter (false), and its Status must differ from the int parameter added just
            // below.
            db.where = $@"({SqlFilter.equal(() => db.tbl.ProdutoDR.Inativo)}) AND 
                          ({SqlFilter.notEqual(() => db.tbl.ProdutoDR.Status)}) ";
            db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Inativo), SqlDbType.Bit, false),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Status), SqlDbType.Int, (-1).toEnum<Registro.Status>().toInt())
                };

            #region Classificações
            // Each classification level is applied only when its code is above zero. A zero code
            // means "any", so the levels can be combined freely, for example Classe only, or Grupo
            // with Marca.
            if (parameter.ClassificacaoCollection.Classe.Codigo.isGreaterThanZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ProdutoDR.Classe)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.ClassificacaoCollection.Classe.Codigo));
            }
            if (parameter.ClassificacaoCollection.Subclasse.Codigo.isGreaterThanZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.ClassificacaoCollection.Subclasse.Codigo));
            }
            if (parameter.ClassificacaoCollection.Grupo.Codigo.isGreaterThanZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.ClassificacaoCollection.Grupo.Codigo));
            }
            if (parameter.ClassificacaoCollection.Familia.Codigo.isGreaterThanZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ProdutoDR.Familia)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.ClassificacaoCollection.Familia.Codigo));
            }
            if (parameter.ClassificacaoCollection.Marca.Ide.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ProdutoDR.Marca)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.ClassificacaoCollection.Marca.Ide));
            }
            // The supplier filter needs the product–supplier link table. The INNER JOIN is
            // appended to the join text only in this branch, so products without a link to this
            // supplier drop out of the result.
            if (parameter.Fornecedor.Ide.isNotEmpty())
            {
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.Produto_FornecedorDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.ProdutoDR.Produto_FornecedorDR.Produto__Ide);
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Produto_FornecedorDR.Cli_For__Ide), SqlDbType.UniqueIdentifier, parameter.Fornecedor.Ide));
            }
            #endregion

            #region FiltroNome
            if (parameter.FiltroNome.isNotEmpty())
            {
                // A leading "*" switches to multi-word search: every piece must appear somewhere
                // in the field. Without it the text is matched as a prefix.
                if (parameter.FiltroNome.StartsWith("*"))
                {
                    // Example: "*arroz*5kg" is upper-cased, loses its first "*" and splits into
                    // ["ARROZ", "5KG"]. Each piece is passed to likeAll for every field.
                    List<string> filtros = parameter.FiltroNome.ToUpper().Substring(1).Split('*').ToList();
                    // The names of the product, class, subclass, group, family and brand, plus the
                    // notes, are concatenated. This lets the pieces of a multi-word search fall in
                    // different columns, for example the brand in one and the size in the product
                    // name.
                    string concatFields = "CONCAT(" + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + "," +
                                                      SqlField.tableAndField(() => db.tbl.ProdutoDR.ClasseDR.Nome) + "," +
                                                      SqlField.tableAndField(() => db.tbl.ProdutoDR.SubclasseDR.Nome) + "," +
                                                      SqlField.tableAndField(() => db.tbl.ProdutoDR.GrupoDR.Nome) + "," +
                                                      SqlField.tableAndField(() => db.tbl.ProdutoDR.FamiliaDR.Nome) + "," +
                                                      SqlField.tableAndField(() => db.tbl.ProdutoDR.MarcaDR.Nome) + "," +
                                                      SqlField.tableAndField(() => db.tbl.ProdutoDR.Obs) + ")";
                    db.where += $@" AND (({SqlFilter.likeAll(() => db.tbl.ProdutoDR.Nome, filtros, true, null, concatFields)})
                                 OR ({SqlFilter.likeAll(() => db.tbl.ProdutoDR.Codigo, filtros, true)})
                                 OR ({SqlFilter.likeAll(() => db.tbl.ProdutoDR.Codigo_Fabricante1, filtros, true)})
                                 OR ({SqlFilter.likeAll(() => db.tbl.ProdutoDR.Codigo_Fabricante2, filtros, true)})
                                 OR ({SqlFilter.likeAll(() => db.tbl.ProdutoDR.Codigo_EAN, filtros, true)})
                                 OR ({SqlFilter.likeAll(() => db.tbl.ProdutoDR.MedPrincipioAtivo, filtros, true)})
                                 OR ({SqlFilter.likeAll(() => db.tbl.ProdutoDR.NomeApelido, filtros, true)})
                                 OR ({SqlFilter.likeAll(() => db.tbl.ProdutoDR.NomeNF, filtros, true)}))";
                }
                else
                {
                    // In prefix mode the clause is an OR across product name, codes, EAN, active
                    // ingredient, nickname, invoice name and notes. A product matches if any
                    // single field starts with the text.
                    db.where += $@" AND (({SqlFilter.like(() => db.tbl.ProdutoDR.Nome, searchPorFil: true)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.Codigo, searchPorFil: true)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.Codigo_Fabricante1, searchPorFil: true)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.Codigo_Fabricante2, searchPorFil: true)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.Codigo_EAN, searchPorFil: true)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.MedPrincipioAtivo, searchPorFil: true)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.NomeApelido, searchPorFil: true)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.NomeNF, searchPorFil: true)})
                                 OR ({SqlFilter.like(() => db.tbl.ProdutoDR.Obs, searchPorFil: true)}))";

                    // Each parameter value is the raw filter followed by the SQL wildcard %, so
                    // "ABC" becomes "ABC%" and matches only values beginning with ABC. Case is
                    // left as typed here, unlike the "*" branch, which upper-cases.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Nome), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.ClasseDR.Nome), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.SubclasseDR.Nome), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.GrupoDR.Nome), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.FamiliaDR.Nome), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.MarcaDR.Nome), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo_EAN), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.MedPrincipioAtivo), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Obs), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.NomeApelido), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.NomeNF), SqlDbType.VarChar, $@"{parameter.FiltroNome}%"));
                }
            }
            #endregion

            // Falls back to ascending product name when the caller gives no ordering, so paging
            // with skip/take stays deterministic.
            db.orderby = !orderBy.isEmpty() ? orderBy : SqlOrderBy.ascending(() => db.tbl.ProdutoDR.Nome);
            db.skip = skip;
            db.take = take;

            // The page is stored on the parameter rather than returned directly, because
            // fillMovimentoPedido and populaColunasPedido read and mutate
            // parameter.MovimentoPedidoWrapper.
            parameter.MovimentoPedidoWrapper = db.listJoinOrderByPagination();
            return fillMovimentoPedido(parameter);
        }

        public static List<MovimentoPedidoWrapper> convertMovimentoToMovimentoPedidoWrapper(Movimento obj)
        {
            // Builds one wrapper per product code from the movement's entry/exit lines. A product
            // on several branch lines appears once and carries only its Produto. Prices, stock and
            // columns are added later by listForPedidoByMovimento.
            return obj.ProdutosOnlyEntradaSaida.distinctBy(i => i.Produto.Codigo).Select(i => new MovimentoPedidoWrapper
            {
                Produto = i.Produto
            }).ToList();
        }

        /// <summary>
        /// Expects parameter.MovimentoPedidoWrapper to be set by the caller, for example from
        /// convertMovimentoToMovimentoPedidoWrapper. It skips the database product search and runs
        /// only the enrichment.
        /// </summary>
        public static List<MovimentoPedidoWrapper> listForPedidoByMovimento(PedidoParameter parameter)
        {
            return fillMovimentoPedido(parameter);
        }

        private static List<MovimentoPedidoWrapper> fillMovimentoPedido(PedidoParameter parameter)
        {
            #region Populando
            // Collects the product ids of the current page. The three loads below then run once
            // for the whole page instead of once per product, and each item's share is picked out
            // in memory.
            var prod = parameter.MovimentoPedidoWrapper.Select(i => i.Produto.Ide).ToList();
            // With an empty page the loads are skipped, but populaColunasPedido still runs and
            // simply returns the empty list.
            if (prod.Any())
            {
                List<ProdutoPreco> tabelasPreco = ProdutoPrecoBLL.listByIdeProdutoForPedido(prod);
                List<MovimentoPedidoEstoqueAtualWrapper> estoques = Estoque_AtualBLL.listEstoqueAtualForPedido(prod);
                // Purchase and sale history is limited to parameter.DateRange. The loop splits it
                // by operation type; rows of any other type are loaded but not attached to any
                // item.
                List<MovimentoPedidoCompraVendaWrapper> movimentos = Movimento_ProdutoBLL.listByCodigoProduto(prod, parameter.DateRange);

                foreach (var item in parameter.MovimentoPedidoWrapper)
                {
                    item.Produto.Precos = tabelasPreco.Where(i => i.Produto__Ide.Equals(item.Produto.Ide)).ToList();
                    item.Estoques = estoques.Where(i => i.Produto__Ide.Equals(item.Produto.Ide)).ToList();
                    item.Movimentos_Compra = movimentos.Where(i => i.Produto__Ide.Equals(item.Produto.Ide) && 
                                                                   i.TipoOperacao.Equals(Operacao.TIPO.ENTRADA_COMPRA.toStringDescription())).ToList();
                    item.Movimentos_Venda = movimentos.Where(i => i.Produto__Ide.Equals(item.Produto.Ide) && 
                                                                  i.TipoOperacao.Equals(Operacao.TIPO.SAIDA_VENDA.toStringDescription())).ToList();
                }
            }

            return populaColunasPedido(parameter);
            #endregion
        }

        private static List<MovimentoPedidoWrapper> populaColunasPedido(PedidoParameter parameter)
        {
            #region Populando colunas
            // The default cost table is read once, before the loop. Its Ide picks which active
            // price becomes Custo1 for every product.
            TabelaPreco padraoCusto = TabelaPrecoBLL.getTabela_Padrao_Custo();

            foreach (var p in parameter.MovimentoPedidoWrapper)
            {
#region Seta o movimento de cada filial do pedido, referente ao Produto i.
                // Each branch field of the screen config maps to a numbered property: the field at
                // position 0 fills Pedido_1, the field at position 1 fills Pedido_2, and so on.
                // FindIndex returns the first equal entry, so a duplicated field name always
                // resolves to its first position.
                foreach (var field in parameter.ConfigTela.getFieldsPedido(Pedido_Config.TIPO_FIELD.FILIAL))
                {
                    Type myTypeObj = typeof(MovimentoPedidoWrapper);
                    // The property is found by name at run time. If the config lists more branch
                    // fields than the wrapper has Pedido_N properties, GetProperty returns null
                    // and SetValue throws.
                    PropertyInfo myPropInfo = myTypeObj.GetProperty($"Pedido_{parameter.ConfigTela.getFieldsPedido(Pedido_Config.TIPO_FIELD.FILIAL).FindIndex(i => i.Equals(field)) + 1}");

                    // The branch number is the text after the first dot of the field name. For a
                    // field ending in ".7" the filial is "7", and toInt turns it into 7 for the
                    // comparisons.
                    string filial = field.Substring(field.IndexOf(".") + 1);
                    // Takes the movement for this branch, or the grouped (DE) movement that holds
                    // lines for all branches. In either case the line itself is then matched by
                    // branch below.
                    Movimento m = parameter.Movimentos.FirstOrDefault(i => i.Pedido_Filial.Equals(filial.toInt()) || i.Pedido_Filial.Equals(Movimento.TIPO_PEDIDO.DE.toInt()));
                    // Quantity is the first non-cancelled line with the same product code and
                    // branch. When there is no movement or no such line it is 0, so every column
                    // is overwritten, never left stale.
                    decimal qtd = m == null ? 0 : m.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Produto.Codigo.Equals(p.Produto.Codigo) &&
                                                                                                 i.Pedido_Filial.Equals(filial.toInt()) &&
                                                                                                 !i.Tipo.Equals(Movimento_Produto.TIPO.ORC_CANCELADO.toStringDescription()))?.Qtde ?? 0;

                    myPropInfo.SetValue(p, qtd);
                }
#endregion

                // Custo1 is the product's active price in the default cost table. When there is
                // none, a fresh ProdutoPreco supplies its default Preco, so the lookup never
                // dereferences null.
                p.Produto.Custo1 = (p.Produto.PrecosOnlyAtivo.FirstOrDefault(i => i.TabelaPreco.Ide.Equals(padraoCusto.Ide)) ?? new ProdutoPreco()).Preco;
            }

            return parameter.MovimentoPedidoWrapper;
            #endregion
        }

        /// <summary>
        /// Each check throws ExceptionFP with a user-facing message, and the first failing check
        /// wins. A movement from another branch is therefore reported as such even if it would also
        /// fail a later check.
        /// </summary>
        public static void isValidForPedido(Movimento obj, List<Movimento> Movimentos_Pedido, int tipoPedido, Operacao operacao, Cli_For fornecedor)
        {
            if (!Login.get.Filial.Codigo.Equals(obj.Filial.Codigo)) throw new ExceptionFP("Sequência não pertence a filial logada.");
            // A grouped (DE) order accepts only movements created as grouped, and a per-branch
            // (POR) order rejects them, so the two kinds never mix in one order.
            if (tipoPedido.Equals(Movimento.TIPO_PEDIDO.DE.toInt()) && !obj.Pedido_Filial.Equals(Movimento.TIPO_PEDIDO.DE.toInt())) throw new ExceptionFP("Movimento criado Por Filial não pode ser adicionado num pedido Agrupado.");
            if (tipoPedido.Equals(Movimento.TIPO_PEDIDO.POR.toInt()) && obj.Pedido_Filial.Equals(Movimento.TIPO_PEDIDO.DE.toInt())) throw new ExceptionFP("Movimento criado como Agrupado não pode ser adicionado num pedido Por Filial.");
            // At most one movement per Pedido_Filial value. Together with the unique Sequencia
            // check this keeps one movement per branch column.
            if (Movimentos_Pedido.Any(i => i.Pedido_Filial.Equals(obj.Pedido_Filial))) throw new ExceptionFP("Já foi adicionado um movimento para essa filial.");
            if (!obj.Operacao.Codigo.Equals(operacao.Codigo))throw new ExceptionFP("Operação do movimento difere do pedido");
            if (!obj.Cli_For.Codigo.Equals(fornecedor.Codigo)) throw new ExceptionFP("Fornecedor do movimento difere do pedido");
            if (Movimentos_Pedido.Any(i => i.Sequencia.Equals(obj.Sequencia))) throw new ExceptionFP("Sequência já foi adicionada na lista.");
            if (obj.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Digite um número de sequência válido");
            if (!obj.Operacao.Tipo.Equals(Operacao.TIPO.ENTRADA_PEDIDO.toStringDescription())) throw new ExceptionFP("O movimento selecionado não é um pedido de compra");
        }

        /// <summary>
        /// Validates before adding, so on any validation failure the list is left unchanged.
        /// </summary>
        public static void addMovimento_Pedido(List<Movimento> listMovimentos, Movimento movimento, int tipoPedido, Operacao operacao, Cli_For fornecedor)
        {
            isValidForPedido(movimento, listMovimentos, tipoPedido, operacao, fornecedor);
            listMovimentos.Add(movimento);
        }

        /// <summary>
        /// Mutates and returns the same collection. Products from itensMov whose code is not yet
        /// present are appended in order, and because lo is rechecked on each add, a code repeated
        /// in itensMov is added only once.
        /// </summary>
        public static ObservableCollection<MovimentoPedidoWrapper> fillPedidoInformado(ObservableCollection<MovimentoPedidoWrapper> lo, Movimento mov, List<MovimentoPedidoWrapper> itensMov, Pedido_Config configTela)
        {
            #region Lista de produtos no pedido informado para a com vazios
            foreach (var pw in itensMov)
            {
                if (!lo.Any(i => i.Produto.Codigo.Equals(pw.Produto.Codigo))) lo.Add(pw);
            }
            #endregion

            #region Popula coluna de cada filial
            foreach (var p in lo)
            {
                // Same field-to-Pedido_N mapping as populaColunasPedido, but read from the single
                // given movement. When no line matches, the column keeps its previous value
                // instead of being set to 0, and cancelled lines are not excluded.
                foreach (var field in configTela.getFieldsPedido(Pedido_Config.TIPO_FIELD.FILIAL))
                {
                    Type myTypeObj = typeof(MovimentoPedidoWrapper);
                    PropertyInfo myPropInfo = myTypeObj.GetProperty($"Pedido_{configTela.getFieldsPedido(Pedido_Config.TIPO_FIELD.FILIAL).FindIndex(i => i.Equals(field)) + 1}");

                    // int.Parse throws FormatException if the text after the dot is not a number.
                    // The grid code uses toInt for the same value.
                    string filial = field.Substring(field.IndexOf(".") + 1);
                    Movimento_Produto m = mov.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Produto.Codigo.Equals(p.Produto.Codigo) &&
                                                                                           i.Pedido_Filial.Equals(int.Parse(filial)));
                    if (m != null)
                    {
                        decimal qtd = m.Qtde;
                        myPropInfo.SetValue(p, qtd);
                    }
                }
            }
            return lo;
            #endregion
        }

        /// <summary>
        /// Rejects lines whose product has no tax class, has a composition, is blocked, or is a kit
        /// or combined product. The first failing rule throws ExceptionFP.
        /// </summary>
        public static void isValidItemForPedido(Movimento_Produto obj)
        {
            if (obj.Produto.ClasseImposto.Ide.isEmpty()) throw new ExceptionFP("Produto sem classe de imposto.");
            if (ProdutoComposicaoBLL.hasAnyByProduto__Codigo(obj.Produto.Codigo)) throw new ExceptionFP("Não é possível fazer pedidos para produto com composição.");
            if (obj.Produto.Bloqueado) throw new ExceptionFP("Produto bloqueado para movimentação");
            if (obj.Produto.UtilizaKit || obj.Produto.Combinado) throw new ExceptionFP("Não é permitido lançamento de Kit.");
        }
        public static void addItemPedido(List<Movimento> listMovimentos, MovimentoPedidoWrapper item, int filial, decimal qtde, Operacao operacao, Cli_For fornecedor, string descricao, DateTime dataprevisao, int tipoPedido)
        {
            try
            {
                // New movements reuse the date of the first movement already in the order, so all
                // branch movements share one date. When none exists, the current time is used,
                // normalised to today's date below if it is a default date.
                DateTime dataMov = listMovimentos.Count > 0 ? listMovimentos.First().Data : DateTime.Now;
#region Cria movimento, caso nao exista
                // In a grouped (DE) order every item goes to the single movement tagged with the
                // DE value. In a per-branch order the movement is tagged with the branch number
                // itself.
                int pedidoFilial = tipoPedido.Equals(Movimento.TIPO_PEDIDO.DE.toInt()) ? tipoPedido : filial;
                // Matches an existing movement by branch or by the grouped tag. A new movement is
                // built only when neither exists; it takes the logged branch and user and the
                // default cost table's name.
                Movimento mov = listMovimentos.FirstOrDefault(i => i.Pedido_Filial.Equals(filial) || i.Pedido_Filial.Equals(tipoPedido)) ?? new Movimento
                {
                    Ide = Guid.NewGuid(),
                    Tipo = Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription(),
                    Tipo_Operacao = operacao.Tipo,
                    Filial = Login.get.Filial,
                    Operacao = operacao,
                    Cli_For = fornecedor,
                    Vendedor = Login.get.copyUser,
                    Data = dataMov.isDefaultDate() ? DateTime.Now.Date : dataMov,
                    Observacao = descricao,
                    Tabela_Preco = TabelaPrecoBLL.getTabela_Padrao_Custo().Nome,
                    Pedido_Filial = pedidoFilial,
                    Pedido_Previsao = dataprevisao,
                };
                // The new movement joins the order list before any line is added. In the cancel
                // path it can therefore stay in the list even when no line is found.
                if (!listMovimentos.Any(i => i.Pedido_Filial.Equals(pedidoFilial))) listMovimentos.Add(mov);
#endregion
#region Cria Produto
                Movimento_Produto mp = null;
                // A positive quantity creates or updates the branch line; zero or negative cancels
                // the existing line.
                if (qtde > 0)
                {
                    mp = mov.Produtos.FirstOrDefault(i => i.Produto.Codigo.Equals(item.Produto.Codigo) &&
                                                          i.Pedido_Filial.Equals(filial) &&
                                                          !i.Tipo.Equals(Movimento_Produto.TIPO.ORC_CANCELADO.toStringDescription()));
                    if (mp == null)
                    {
                        mp = new Movimento_Produto
                        {
                            Movimento__Ide = mov.Ide,
                            Tipo = Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription(),
                            Filial = mov.Filial,
                            Sequencia = mov.Sequencia,
                            Vendedor = Login.get.copyUser,
                            Linha = mov.Produtos.Count(i => !i.Tipo.Equals(Movimento_Produto.TIPO.ORC_CANCELADO.toStringDescription())) + 1,
                            Produto = item.Produto,
                            Pedido_Filial = filial,
                        };
                    }
                    // Validation runs before the line is changed or saved, so a rejected product
                    // leaves the movement untouched.
                    isValidItemForPedido(mp);
                    mp.Qtde = qtde;
                    mp.Valor_Unit = item.Produto.Custo1;
                    // For scale and price-sold products the total is set from quantity times unit
                    // cost before calcularTotais runs, for example 2.5 × 4.00 = 10.00.
                    if (mp.Produto.Exportar_Balanca || mp.Produto.Venda_Por_Preco) mp.Valor_Total = mp.Qtde * mp.Valor_Unit;
                    new Movimento_ProdutoBLL().calcularTotais(mov, mp, true, false);
                    string tipoConfReferencias = Saida_Config.TIPO_LANCA_ITEM.PRODUTO.toStringDescription();
                    // A line whose Ide is still empty has never been saved. It gets an id and is
                    // registered in ADICIONAR mode, while an existing line is updated in PRODUTO
                    // mode.
                    if (mp.Ide.Equals(Guid.Empty))
                    {
                        mp.Ide = Guid.NewGuid();
                        tipoConfReferencias = Saida_Config.TIPO_LANCA_ITEM.ADICIONAR.toStringDescription();
                    }
                    MovimentoBLL.addItem(mov, mp, tipoConfReferencias, true, false, false, true, false, false);
                    // Each item change is persisted at once through a light transaction, not
                    // batched with the rest of the order.
                    MovimentoBLL.saveLightTransaction(mov, mp, false, Movimento.LIBERAR_MOVIMENTO.NAO, null, false);
                }
#endregion
#region Cancela Produto
                else
                {
                    mp = mov.Produtos.FirstOrDefault(i => i.Produto.Codigo.Equals(item.Produto.Codigo) &&
                                                          i.Pedido_Filial.Equals(filial) &&
                                                          !i.Tipo.Equals(Movimento_Produto.TIPO.ORC_CANCELADO.toStringDescription()));
                    // Cancelling a product that has no active line on this branch does nothing.
                    if (mp == null) return;
                    // Cancellation marks the line ORC_CANCELADO instead of removing it. Every
                    // lookup in this class skips that type, so a later positive quantity creates a
                    // fresh line.
                    MovimentoBLL.cancelaItemTransaction(mov, mp, Login.get.User, Tela.Entrada, true, Movimento_Produto.TIPO.ORC_CANCELADO);
                }
#endregion
            }
            catch (Exception)
            {
                throw;
            }
		}

        /// <summary>
        /// Filters an already loaded grid in memory, with the same two modes as the database
        /// search. The search is upper-cased and every field compared is upper-cased too, so
        /// matching ignores case. An empty list or empty search returns the input unchanged.
        /// </summary>
        public static List<MovimentoPedidoWrapper> searchByCodigoNome(List<MovimentoPedidoWrapper> lo, string search)
        {
            search = search.ToUpper();
            if (lo.Any() && search.isNotEmpty())
            {
                if (search.Substring(0, 1).Equals("*"))
                {
                    // Example: "*ARROZ*5KG" gives ["ARROZ", "5KG"]. A product matches when all
                    // pieces occur in its concatenated names, or all occur in one of its code
                    // fields or notes.
                    List<string> filtros = search.Substring(1).Split('*').ToList();
                    lo = lo.Where(i => filtros.All(j => (i.Produto.Nome + i.Classe.Nome + i.Subclasse.Nome + i.Grupo.Nome + i.Familia.Nome + i.Marca.Nome).ToUpper().Contains(j)) ||
                                               filtros.All(j => i.Produto.Codigo.ToUpper().Contains(j)) ||
                                               filtros.All(j => i.Produto.Codigo_Fabricante1.ToUpper().Contains(j)) ||
                                               filtros.All(j => i.Produto.Codigo_Fabricante2.ToUpper().Contains(j)) ||
                                               filtros.All(j => i.Produto.Codigo_EAN.ToUpper().Contains(j)) ||
                                               filtros.All(j => i.Produto.Obs.ToUpper().Contains(j))).ToList();
                }
                else
                    lo = lo.Where(i => (i.Produto.Nome + i.Classe.Nome + i.Subclasse.Nome + i.Grupo.Nome + i.Familia.Nome + i.Marca.Nome).ToUpper().StartsWith(search) ||
                                                i.Produto.Codigo.ToUpper().StartsWith(search) ||
                                                i.Produto.Codigo_Fabricante1.ToUpper().StartsWith(search) ||
                                                i.Produto.Codigo_Fabricante2.ToUpper().StartsWith(search) ||
                                                i.Produto.Codigo_EAN.ToUpper().StartsWith(search) ||
                                                i.Produto.Obs.ToUpper().StartsWith(search)).ToList();
            }

            return lo;
        }
	}
}
