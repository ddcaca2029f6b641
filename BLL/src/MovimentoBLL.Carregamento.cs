/*
 * Loads movements together with their related data in three ways. It can complete one movement
 * already read, adding its products, linked records, financial entries and fiscal document
 * defaults. It can page through movements changed within the sync date range for the logged-in
 * branch. It can list a client's loan movements that still have a pending balance. The two list
 * methods build the WHERE text and the SqlParameter list side by side, so each placeholder that
 * SqlFilter.get names must be matched by exactly one parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using Util;
using Util.Enumerators;
using System.Windows;
using Util.Extensions;
using Util.Collections;
using DataRecords = DAL.DataRecords;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Populates the instance it receives in place and returns that same instance; when Ide is
        /// empty nothing is loaded and the object comes back unchanged.
        /// </summary>
        public static Entity.Movimento fill(Entity.Movimento obj)
        {
            if (obj.Ide.isNotEmpty())
            {
                // Products are loaded first because the loop, the parent/child grouping and the
                // composition step below all read obj.Produtos.
                obj.Produtos = Movimento_ProdutoBLL.listJoinCompleto(obj.Ide);
                if (obj.Troca__Ide.isNotEmpty()) obj.Troca = get(obj.Troca__Ide);
                if (obj.Movimento_Mesa.Ide.isNotEmpty()) obj.Movimento_Mesa = Movimento_MesaBLL.get(obj.Movimento_Mesa.Ide);
                if (obj.Delivery.Ide.isNotEmpty()) obj.Delivery = DeliveryBLL.get(obj.Delivery.Ide);
                if (obj.Movimento_OS.Ide.isNotEmpty()) obj.Movimento_OS = Movimento_OSBLL.get(obj.Movimento_OS.Ide);
                // Each product line takes the header's branch and both commissioned clients, so
                // line-level calculations see the same values as the movement.
                foreach (Entity.Movimento_Produto mp in obj.Produtos)
                {
                    mp.Filial = obj.Filial;
                    mp.Produto = ProdutoBLL.fillForMovimento(mp.Produto);
                    mp.ClienteComissionado1 = obj.ClienteComissionado1;
                    mp.ClienteComissionado2 = obj.ClienteComissionado2;
                    // A line counts as a parent when it has no Relacionado__Ide or is itself a
                    // combination or kit, and at least one other line points to it; its children
                    // are then split by Tipo. For example, an item with two COMBINACAO lines and
                    // one ADICIONAL line gets two Combinacoes and one Adicionais.
                    if ((mp.Relacionado__Ide.isEmpty() || mp.Tipo.Equals(Entity.Movimento_Produto.TIPO.COMBINACAO.toStringDescription()) || mp.Tipo.Equals(Entity.Movimento_Produto.TIPO.KIT.toStringDescription())) && obj.Produtos.Any(i => i.Relacionado__Ide.Equals(mp.Ide)))
                    {
                        mp.Adicionais = obj.Produtos.Where(i => i.Relacionado__Ide.Equals(mp.Ide) && i.Tipo.Equals(Entity.Movimento_Produto.TIPO.ADICIONAL.toStringDescription())).ToList();
                        mp.Combinacoes = obj.Produtos.Where(i => i.Relacionado__Ide.Equals(mp.Ide) && i.Tipo.Equals(Entity.Movimento_Produto.TIPO.COMBINACAO.toStringDescription())).ToList();
                        mp.ItensKit = obj.Produtos.Where(i => i.Relacionado__Ide.Equals(mp.Ide) && i.Tipo.Equals(Entity.Movimento_Produto.TIPO.KIT.toStringDescription())).ToList();
                        // Every combination line, cancelled or not, gets the count of
                        // CombinacoesNaoCanceladas, so with three halves and one cancelled each of
                        // the three stores 2.
                        if (mp.CombinacoesNaoCanceladas.Any()) mp.Combinacoes.ForEach(i => i.Qtd_Combinacoes_Atual = mp.CombinacoesNaoCanceladas.Count);
                    }
                    if (mp.Produto.Fabricado)
                    {
                        // The composition is built from the full product list because its parts
                        // are other lines of this movement; Produto is assigned afterwards so the
                        // composition points to the product already filled above.
                        mp.Composicao = Movimento_ProdutoBLL.criaComposicaoByRelacionadoSql(mp, obj.Produtos);
                        mp.Composicao.Produto = mp.Produto;
                    }
                    // The origin movement is reloaded together with its table data so the line can
                    // reference the movement it came from.
                    if (mp.Movimento_Origem.Ide.isNotEmpty()) mp.Movimento_Origem = getWithMovMesa(mp.Movimento_Origem.Ide);
                }
                obj.Financeiro = Movimento_FinanceiroBLL.listByMovimento(obj.Ide);
                // Default fiscal values are applied only where no identifier exists yet, leaving
                // data of documents already issued untouched.
                if (obj.NFe_Identificador.isEmpty()) obj.fillNfeDefaultValues();
                if (obj.NFCe_Identificador.isEmpty()) obj.fillNfceDefaultValues();
                if (obj.CFeIdentificador.isEmpty()) obj.fillCfeDefaultValues();
                if (obj.MDFeIdentificador.isEmpty()) obj.fillMdfeDefaultValues();
                if (obj.NFSeIdentificador.isEmpty()) obj.fillNfseDefaultValues();
                obj.DocumentosReferenciados = MovimentoDocumentoReferenciadoBLL.list(obj.Ide);
                if (obj.EnderecoEntrega.Ide.isNotEmpty()) obj.EnderecoEntrega = EnderecoPessoaBLL.get(obj.EnderecoEntrega.Ide);
                if (obj.EnderecoCobranca.Ide.isNotEmpty()) obj.EnderecoCobranca = EnderecoPessoaBLL.get(obj.EnderecoCobranca.Ide);
                if (obj.Recebedor.Ide.isNotEmpty()) obj.Recebedor = Cli_For_ContatoBLL.get(obj.Recebedor.Ide);
                // Totals are computed last, once products and financial entries are in place.
                obj.calcTotais();
            }
            return obj;
        }

        /// <summary>
        /// Returns one page of the branch's movements whose Data_Alteracao falls within
        /// BridgeBLL.DateRangeToSync, with products and compositions attached.
        /// </summary>
        public static List<Entity.Movimento> listByBridge()
        {
            List<Entity.Movimento> list = new List<Entity.Movimento>();
            MovimentoDAL db = createDalForMovimentoComplete();
            // The IN and FN suffixes produce the two placeholders that the start and end date
            // parameters below fill.
            db.where = @"(" + SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN") + @") AND 
                          (" + SqlFilter.equal(() => db.tbl.Filial__Codigo) + ")";
            db.param.AddRange(new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Entity.Login.get.Filial.Codigo)
            });
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            list = db.listJoinOrderByPagination();
            // Products are attached only when the page has rows; an empty page passes straight to
            // the composition step.
            if (list.Any()) list = Movimento_ProdutoBLL.fillMovimentoProdutoJoinInMovimento(list);
            return fillComposicaoForBridge(list);
        }

        /// <summary>
        /// Lists loan movements of one client and operation type that are not cancelled and still
        /// have a pending balance, filtered by issue date or by settlement date.
        /// </summary>
        public static List<Entity.Movimento> listForAcertoEmprestimo(Entity.Operacao.TIPO tipoOperacao, Entity.MovimentoEmprestimo.DATA_FILTRO dataFiltro, DateRange dateRange, Entity.Cli_For cliente, int sequencia = 0)
        {
            var db = new MovimentoDAL();
            db.tbl = new DataRecords.MovimentoDR
            {
                Movimento_ProdutoDR = new DataRecords.Movimento_ProdutoDR()
            };
            db.select = db.tbl.selectForJoinProdutos();
            db.join = db.tbl.joinForJoinProdutos();

            // Both outgoing and incoming movements are included, so loans given and loans received
            // appear together.
            List<string> listTipo = new List<string> { Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription(), Entity.Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription() };

            // The opening parenthesis is left unclosed here; each date-filter branch below appends
            // the closing one, so any new branch must close it too.
            db.where = $@"({SqlFilter.inForString(() => db.tbl.Tipo, listTipo)} AND 
                           {SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND
                           {SqlFilter.equal(() => db.tbl.Tipo_Operacao)} AND 
                           {SqlFilter.equal(() => db.tbl.Cli_For__Ide)} AND
                           {SqlFilter.greater(() => db.tbl.Movimento_ProdutoDR.EmprestimoTotalPendente)} AND
                           {SqlFilter.notEqual(() => db.tbl.Status)}
                            "; 
            // The zero decimal is the lower bound for EmprestimoTotalPendente, keeping only
            // products that still owe something, and the CANCELADO value is the status that is
            // excluded.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Entity.Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Operacao), SqlDbType.VarChar, tipoOperacao.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, cliente.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.EmprestimoTotalPendente), SqlDbType.Decimal, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.CANCELADO.toInt())
            };

            // A sequence of zero, the default, means no sequence filter is added.
            if (sequencia.isNotZero())
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Sequencia)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, sequencia));
            }

            // EMISSAO filters on the movement date; any other option filters on DataAcerto,
            // comparing dates only.
            if (dataFiltro.Equals(Entity.MovimentoEmprestimo.DATA_FILTRO.EMISSAO))
            {
                db.where += $" AND {SqlFilter.betweenOnlyDate(() => db.tbl.Data, null, "IN", "FN")})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), SqlDbType.DateTime, dateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), SqlDbType.DateTime, dateRange.EndDate));
            }
            else
            {
                db.where += $" AND {SqlFilter.betweenOnlyDate(() => db.tbl.DataAcerto, null, "IN", "FN")})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAcerto, "IN"), SqlDbType.DateTime, dateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAcerto, "FN"), SqlDbType.DateTime, dateRange.EndDate));
            }

            db.orderby = SqlOrderBy.ascending(() => db.tbl.Ide);
            return db.listJoinProdutos();
        }
    }
}
