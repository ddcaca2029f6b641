/*
 * Sums discount, promotion and commission amounts over movements and prepares a few movement edits
 * in memory. The totals come two ways: LINQ queries through a generic repository, and SQL text
 * built on a MovimentoDAL by setting select, where and param before calling one of its total
 * methods. Every total counts only movements that are effected and not un-effected. The other
 * methods ready an imported outgoing invoice for saving, run the waiting-orders listing on a
 * worker thread, and add or soft-delete referenced documents on a movement.
 */
using DAL;
using DAL.Repositorys;
using DALCore.Databases;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Util.Extensions;
using SqlRecords = DALCore.Databases.SqlRecords;

namespace BLL {
    public partial class MovimentoBLL {

        /// <summary>
        /// Adds, per row of one cash movement, the discount, the payment-form discount and the
        /// promotion.
        /// </summary>
        [Obsolete("Método substituído pelo getDescontoByCaixaMov(). Necessita refatorar as referências.")]
        public static decimal old_getDescontoByCaixaMov(Guid ide) {

            // The nullable cast with GetValueOrDefault gives 0 when the sum comes back null.
            return new Repository<Movimento>()
                            .Get(i => i.Caixa_MovIde == ide
                            && i.Efetivado && !i.Desefetivado)
                            .Select(i => new {
                                TotalDescontoPromocao =
                                i.Total_Desconto +
                                i.FormaPagamentoTotalDesconto +
                                i.Total_Promocao
                            })
                            .Sum(i => (decimal?)i.TotalDescontoPromocao)
                            .GetValueOrDefault();
        }

        public static Dictionary<String, Decimal> getDescontoByCaixaMov(List<Guid> caixaMovIde) {

            var db = new MovimentoDAL();
            // Two separate sums, discount and promotion, read back by getTotalDescontoMaisPromocao
            // into the returned dictionary; unlike the obsolete method, the payment-form discount
            // is not included.
            db.select =
                "SUM(" + SqlRecords.SqlField.tableAndField(() => db.tbl.Total_Desconto) + "), " +
                "SUM(" + SqlRecords.SqlField.tableAndField(() => db.tbl.Total_Promocao) + ") ";
            // The where text holds placeholders for Efetivado and Desefetivado whose values come
            // from the param list below, so both must change together; Bit "True" and "False" keep
            // effected, not un-effected rows.
            db.where = @"(" + SqlRecords.SqlFilter.inForGuid(() => db.tbl.Caixa_MovIde, caixaMovIde) + @") 
                AND (" + SqlRecords.SqlFilter.equal(() => db.tbl.Efetivado) + @") 
                AND (" + SqlRecords.SqlFilter.equal(() => db.tbl.Desefetivado) + @")";
            db.param = new List<System.Data.SqlClient.SqlParameter> {
                SqlRecords.SqlDbParameter.create(
                    SqlRecords.SqlFilter.get(() => db.tbl.Efetivado), System.Data.SqlDbType.Bit, "True" ),
                SqlRecords.SqlDbParameter.create(
                    SqlRecords.SqlFilter.get(() => db.tbl.Desefetivado), System.Data.SqlDbType.Bit, "False" ),
            };
            return db.getTotalDescontoMaisPromocao();
        }

        public static Decimal getComissaoByCaixaMov(List<Guid> caixaMovIde) {

            var db = new MovimentoDAL();
            // The CASE keeps commission positive when Tipo equals the SAIDA description and
            // negates it for any other type, so the sum is a net figure: an outgoing 10 and
            // another movement's 4 give 6. The ?? "" turns a null from getSum into an empty
            // select.
            db.select =
                SqlRecords.SqlFunction.getSum(
                    () => db.tbl.Total_Comissao,
                    null,
                    null,
                    "CASE " + 
                    SqlRecords.SqlField.tableAndField(() => db.tbl.Tipo) + " " +
                    "WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN " + SqlRecords.SqlField.tableAndField(() => db.tbl.Total_Comissao) +" " +
                    "ELSE  " +
                    SqlRecords.SqlField.tableAndField(() => db.tbl.Total_Comissao) + 
                    " * - 1 " +
                    "END",
                    true,
                    "",
                    true
                ) ?? "";
            db.where = @"(" + SqlRecords.SqlFilter.inForGuid(() => db.tbl.Caixa_MovIde, caixaMovIde) + @") 
                AND (" + SqlRecords.SqlFilter.equal(() => db.tbl.Efetivado) + @") 
                AND (" + SqlRecords.SqlFilter.equal(() => db.tbl.Desefetivado) + @")";
            db.param = new List<System.Data.SqlClient.SqlParameter> {
                SqlRecords.SqlDbParameter.create(
                    SqlRecords.SqlFilter.get(() => db.tbl.Efetivado), System.Data.SqlDbType.Bit, "True" ),
                SqlRecords.SqlDbParameter.create(
                    SqlRecords.SqlFilter.get(() => db.tbl.Desefetivado), System.Data.SqlDbType.Bit, "False" ),
            };
            // The result is the Total_Comissao field of the object getTotalComissao returns.
            return db.getTotalComissao().Total_Comissao;
        }

        public static Decimal getDescontoByDate(DateTime datain, DateTime datafn, Caixa caixa) {

            // Both date bounds are inclusive and the cash register is matched by caixa.Codigo, so
            // caixa must not be null; promotion is not summed here.
            return new Repository<Movimento>()
                            .Get(i =>
                                i.Caixa__Codigo == caixa.Codigo
                                && i.EfetivadoFinanceiroData >= datain
                                && i.EfetivadoFinanceiroData <= datafn
                                && i.Efetivado && !i.Desefetivado)
                            .Select(i => new {
                                TotalDesconto =
                                i.Total_Desconto +
                                i.FormaPagamentoTotalDesconto
                            })
                            .Sum(i => (decimal?)i.TotalDesconto)
                            .GetValueOrDefault();

        }

        public static Movimento confirmImportXML_Saida(Movimento obj) {

            // verificar qual tipo de nota é
            if (obj.Operacao.Tipo.Equals(Operacao.TIPO.SAIDA.toStringDescription()))
            {
                // For an outgoing operation, the imported entry invoice's access key becomes a
                // referenced document tied to this movement.
                var documentoReferenciado = MovimentoDocumentoReferenciadoBLL.createDocumentoReferenciado(obj.Nota_Entrada_Chave_Acesso);
                documentoReferenciado.Movimento__Ide = obj.Ide;
                MovimentoBLL.addDocumentoReferenciado(obj, documentoReferenciado);
            }
            // Products with an empty product code are dropped before numbering so they take no
            // line number.
            obj.Produtos.RemoveAll(i => string.IsNullOrEmpty(i.Produto.Codigo));

            // Numbering starts at 1 and counts only ProdutosOnlyEntradaSaida items, each of which
            // also takes the movement's seller; freight and retained FCP ST totals are summed from
            // these items before calcTotais uses them.
            var linha = 1;
            foreach (var item in obj.ProdutosOnlyEntradaSaida)
            {
                // preenchimendo posição das colunas
                item.Linha = linha++;
                item.Vendedor = obj.Vendedor;
            }

            // verifica somatoria valor frete
            obj.Valor_Frete = obj.ProdutosOnlyEntradaSaida.Sum(i => i.Valor_Frete);
            // Valor Retido FCP ST
            obj.vFCPSTRet = obj.ProdutosOnlyEntradaSaida.Sum(i => i.vFCPSTRet);

            // recálculo os toatais
            obj.calcTotais();
            return obj;
        }

        public static Task<List<Movimento>> listPedidosEmEsperaAsync(Boolean hideRecebimentos, Boolean autoConfirmIntegracoes, Movimento_Delivery_Status.FILTRO_QUERY status = Movimento_Delivery_Status.FILTRO_QUERY.PEDIDO_ADICIONADO) {
            // Runs the synchronous listing on the thread pool; the arguments are reordered and
            // hideRecebimentos is negated into a show flag.
            return Task.Run(() => listPedidosEmEspera(status, !hideRecebimentos, autoConfirmIntegracoes));
        }

        /// <summary>
        /// Attaches a referenced document to the movement; it is written with the movement on the
        /// next save.
        /// </summary>
        public static void addDocumentoReferenciado(Movimento movimento, MovimentoDocumentoReferenciado documento)
        {
            // Validation runs before the document is touched; the id is generated only when empty,
            // so an existing id is kept.
            MovimentoDocumentoReferenciadoBLL.isValidAdd(documento);
            documento.Ide = documento.Ide.genGuidIfEmpty();
            documento.Movimento__Ide = movimento.Ide;
            movimento.DocumentosReferenciados.Add(documento);
        }

        /// <summary>
        /// Marks a referenced document of the movement as deleted; the next save writes it so.
        /// </summary>
        public static void removeDocumentoReferenciado(Movimento movimento, Guid ideDocumento)
        {
            // Only active documents are searched, so an unknown id and an already deleted one
            // raise the same message; the match is flagged Excluido instead of leaving the list.
            var documento = movimento.DocumentosReferenciadosOnlyAtivos.FirstOrDefault(i => i.Ide.Equals(ideDocumento));
            if (documento == null)
                throw new Util.Exceptions.ExceptionFP("Selecione um documento referenciado.");
            documento.Status = Util.Enumerators.Registro.Status.Excluido.toInt();
        }
    }
}
