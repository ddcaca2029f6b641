/*
 * Holds product helpers for several screens. addListProdutoReajuste prepares a product for a price
 * readjustment list: it fills in missing price rows, copies current prices into the "new" fields
 * and then appends the product to the caller's list, changing the product in place.
 * cardGraficoProduto builds four dashboard cards and uses getultimaDataByTipoOperacao to turn the
 * last movement date into relative text. listByNcmInvalido builds a ProdutoDAL query on each call,
 * and the photo helpers check input before handing the list work to Foto.
 */
using DAL;
using DAL.Repositorys;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Designer;
using static Entity.Operacao;
using Entity.Parameters.Reports.Estoque;
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.CustomClasses;
using Util.Extensions;
using Util.Exceptions;
using DAL.DataRecords;
using Entity.Configs;

namespace BLL
{
    public partial class ProdutoBLL
    {
        /// <summary>
        /// listByNcmInvalido declares its own local ProdutoDAL named db, which hides this shared
        /// static field inside that method.
        /// </summary>
        private static ProdutoRepository db= new ProdutoRepository();

        public static void addListProdutoReajuste(List<Produto> produtosReajustar, Produto prod, ReajustePrecoConfig reajustePrecoConfig)
        {
            // Products are matched by code, so a product already in the list is neither changed
            // nor added a second time.
            if (produtosReajustar.Any(i => i.getCodigo.Equals(prod.Codigo))
                ) return;


            // Each configured table that has a cost gets a price row on the product, so every
            // later lookup by table can find a row.
            foreach (var tabela in reajustePrecoConfig.listTabelasReajustarWithCusto().Where(i => i.isNotEmpty()))
            {
                if (tabela.Equals(Guid.Empty))
                    continue;

                // The new row only carries the table and the product keys; its price fields keep
                // their defaults until the user edits them.
                if (!prod.Precos.Any(i => i.TabelaPreco__Ide.Equals(tabela)))
                {
                    var tabelaPreco = TabelaPrecoBLL.get(tabela);
                    prod.Precos.Add(new ProdutoPreco()
                    {
                        TabelaPreco = tabelaPreco,
                        Produto__Codigo = prod.Codigo,
                        Produto__Ide = prod.Ide
                    });
                }

            }

            // The fallback to a blank ProdutoPreco keeps Custo and CustoMedio non-null, so the
            // loop below can read prod.Custo.Preco even when the login's default cost table has no
            // row.
            prod.Custo = prod.Precos.Where(i => i.TabelaPreco__Ide.Equals(Login.get.TabelaPrecoCustoPadrao__Ide)).FirstOrDefault() ?? new ProdutoPreco();
            prod.CustoMedio = prod.Precos.Where(i => i.TabelaPreco__Ide.Equals(Login.get.TabelaPrecoCustoMedioPadrao__Ide)).FirstOrDefault() ?? new ProdutoPreco();

            // This loop must run after Custo is set, because CustoReposicao copies the cost price.
            // PrecoNovo and MargemAnterior start equal to the current values, so an untouched row
            // stays the same.
            foreach (var i in prod.Precos)
            {
                i.PrecoNovo = i.Preco;
                i.CustoReposicao = prod.Custo.Preco;
                i.MargemAnterior = i.Margem;
            }

            // Slots 1 to 6 follow the six tables in the config. A table with no matching row gives
            // a blank ProdutoPreco that is not part of Precos, so edits to that slot are not saved
            // with the product's prices.
            prod.Produto_Preco1 = prod.Precos.Where(i => i.TabelaPreco__Ide.Equals(reajustePrecoConfig.Tabela1)).FirstOrDefault() ?? new ProdutoPreco();
            prod.Produto_Preco2 = prod.Precos.Where(i => i.TabelaPreco__Ide.Equals(reajustePrecoConfig.Tabela2)).FirstOrDefault() ?? new ProdutoPreco();
            prod.Produto_Preco3 = prod.Precos.Where(i => i.TabelaPreco__Ide.Equals(reajustePrecoConfig.Tabela3)).FirstOrDefault() ?? new ProdutoPreco();
            prod.Produto_Preco4 = prod.Precos.Where(i => i.TabelaPreco__Ide.Equals(reajustePrecoConfig.Tabela4)).FirstOrDefault() ?? new ProdutoPreco();
            prod.Produto_Preco5 = prod.Precos.Where(i => i.TabelaPreco__Ide.Equals(reajustePrecoConfig.Tabela5)).FirstOrDefault() ?? new ProdutoPreco();
            prod.Produto_Preco6 = prod.Precos.Where(i => i.TabelaPreco__Ide.Equals(reajustePrecoConfig.Tabela6)).FirstOrDefault() ?? new ProdutoPreco();

            // The product is appended only after all its fields are filled, so anything that reads
            // the list sees it complete.
            produtosReajustar.Add(prod);
        }

        public static List<InicioCardView> cardGraficoProduto(string produtoCodigo)
        {
            List<InicioCardView> cards = new List<InicioCardView>();

            // The cards are added in a fixed order: last sale, last purchase, largest sale and how
            // many times it occurred.
            cards.Add(new InicioCardView() { TipoCardView = InicioCardView.TIPO_CARD.ProdutoUltimaVenda.toInt(),
                Value=getultimaDataByTipoOperacao(produtoCodigo, TIPO.VENDAS) });

            cards.Add(new InicioCardView() { TipoCardView = InicioCardView.TIPO_CARD.ProdutoUltimaNota.toInt(),
                Value = getultimaDataByTipoOperacao(produtoCodigo, TIPO.COMPRAS) });

            var maiorVenda = Movimento_ProdutoBLL.getTotalMovItemByTipoOperacao(produtoCodigo, TIPO.VENDAS);

            cards.Add(new InicioCardView()
            {
                TipoCardView = InicioCardView.TIPO_CARD.ProdutoMaiorVenda.toInt(),
                Value = maiorVenda.ToString("n2")
            });

            // The shown value is the returned count plus one, formatted with no decimals; a count
            // of 2 shows "3".
            cards.Add(new InicioCardView()
            {
                TipoCardView = InicioCardView.TIPO_CARD.ProdutoVezesMaiorVenda.toInt(),
                Value = (Movimento_ProdutoBLL.countTotalItensMaioresVenda(produtoCodigo, maiorVenda)+1).ToString("n0")
            });


            return cards;
        }

        public static string getultimaDataByTipoOperacao(string produtoCodigo, TIPO tipoOperacao)
        {
            DateTime data = Movimento_ProdutoBLL.getDataEfetivacaoUltimoMovimentoByTipoOperacao(produtoCodigo, tipoOperacao);

            // The difference is taken between calendar dates, so a time of day never turns "hoje"
            // into "+1 dias".
            var diasDif = DateTime.Now.Date - data.Date;

            // The default-date check comes first, so a product with no movement reads "sem
            // registro" and not a very large age. After that, 400 days gives 400/365 ≈ 1.1 and
            // shows "+1 anos", and 50 days gives 50/30 ≈ 1.67, which rounds to "+2 meses". A date
            // in the future falls through to "N/A".
            if (data.isDefaultDate())
                return "sem registro";
            else if (diasDif.TotalDays > 365)
                return "+" + (diasDif.TotalDays / 365).ToString("n0") + " anos";
            else if (diasDif.TotalDays > 30)
                return "+" + (diasDif.TotalDays / 30).ToString("n0") + " meses";
            else if (diasDif.TotalDays > 0)
                return "+" + diasDif.TotalDays.ToString("n0") + " dias";
            else if (diasDif.TotalDays == 0)
                return "hoje";
            else
                return "N/A";
        }

        public static void saveInformacaoNutricional(Produto produto)
        {
            // Only non-empty nutrition data is saved, so products without it do not get blank
            // records.
            if (produto.InformacaoNutricional.hasAnyInfo())
                InformacaoNutricionalBLL.save(produto.InformacaoNutricional);
        }

        public static List<Produto> listByNcmInvalido(RelEstoqueNcmInvalidoParameter parameter)
        {
            ProdutoDAL db = new ProdutoDAL();

            // Selects products whose NCM is not among the codes that are in force at the report
            // date (end date on or after it) or that have no end date, which is stored as the
            // default date.
            db.where = $@"{SqlField.tableAndField(() => db.tbl.NCM)} NOT IN
                (SELECT {SqlField.tableAndField(() => db.tbl.NcmDR.Codigo)} 
                 FROM {db.tbl.NcmDR.TABLE_ALIAS} 
                 WHERE {SqlFilter.greaterEqual(() => db.tbl.NcmDR.FimVigencia)} OR {SqlFilter.equal(() => db.tbl.NcmDR.FimVigencia, null, "DataVazia")})";


            // The two parameters must match the placeholders above: the report's cutoff date, and
            // the default date that stands for "no end date" under the "DataVazia" suffix.
            db.param = new List<System.Data.SqlClient.SqlParameter>
                {SqlDbParameter.create(SqlFilter.get(() => db.tbl.NcmDR.FimVigencia), System.Data.SqlDbType.DateTime,  parameter.NcmFimVigencia),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NcmDR.FimVigencia, null, "DataVazia"), System.Data.SqlDbType.DateTime,  Tool.getDefaultDateTime())};
            

            // Sorts by the sort code when the report asks for code order; any other choice sorts
            // by name.
            db.orderby = parameter.OrderByNCMInvalido.Equals(Entity.Parameters.Reports.Estoque.RelEstoqueNcmInvalidoParameter.ORDEM_REL_PRODUTO_NCM_INVALIDO.codigo) ? 
                SqlOrderBy.ascending(() => db.tbl.Codigo_Ordenacao) : SqlOrderBy.ascending(() => db.tbl.Nome);

            return db.listOrderBy();
        }

        public static ItemCombobox[] fillGridAlteracaoLote(List<Produto> produtos)
        {
            List<ItemCombobox> itens = new List<ItemCombobox>()
            {
                //WARNING - se for apagar algum, tem muita logica de indices que temos que verificar na view desse objeto
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.Ativo.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.Ativo.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.Bloqueado.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.Bloqueado.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.Desconto.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.Desconto.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.ControleLote.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.ControleLote.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.ImprimirEtiqueta.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.ImprimirEtiqueta.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.Composicao.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.Composicao.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.KitBeneficio.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.KitBeneficio.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.PerguntarNoPDV.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.PerguntarNoPDV.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.ECommerce.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.ECommerce.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.ECommerceDestaque.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.ECommerceDestaque.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.VisivelApenasOmnibus.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.VisivelApenasOmnibus.toInt().ToString() },
                new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.VendaFracionada.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.VendaFracionada.toInt().ToString() }
            };

            // The four bottle and WhatsApp fields are offered only when products are passed in, so
            // with an empty list the array holds just the first twelve fields.
            if (produtos.Any())
            {
                itens.AddRange(new List<ItemCombobox>()
                {                    
                    new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.WhatsAppEcommerce.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.WhatsAppEcommerce.toInt().ToString() },
                    new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.ProdutoVasilhame.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.ProdutoVasilhame.toInt().ToString() },
                    new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.Vasilhame.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.Vasilhame.toInt().ToString() },
                    new ItemCombobox() { Text = Produto.CAMPOS_FOR_ALTERACAO_LOTE.QuantidadeVasilhame.toStringDescription(), Value = Produto.CAMPOS_FOR_ALTERACAO_LOTE.QuantidadeVasilhame.toInt().ToString() },
                });
            }

            return itens.ToArray();
        }

        public static void addOrUpdateFoto(List<Foto> fotos, Foto fotoNova)
        {
            // An entry marked as deleted can pass with no image and no URL, so removals do not
            // trip this check; any other entry needs one or the other.
            if (fotoNova.Imagem.isEmpty() &&  fotoNova.FotoUrl.isEmpty() && fotoNova.Status.isNotApagado())
                throw new ExceptionFP("Por favor, selecione uma foto.");

            Foto.addOrUpdateFoto(fotos, fotoNova);
        }

        public static void removerFoto(List<Foto> fotos, Foto fotoParaRemover)
        {
            // Removal is handed straight to Foto, with no check of its own here.
            Foto.removerFotoLista(fotos, fotoParaRemover);
        }

    }
}
