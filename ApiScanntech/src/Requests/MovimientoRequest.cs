/*
 * Builds the movement submission body from a Movimento: header fields, one detail per product line
 * and one payment per qualifying financial entry. fillForSendMovimento also writes the movement's
 * register code into ConnectionScanntechCore.get.IdCaja, which the path builder reads when the
 * request is sent. Payments come from getFinanceiroToScanntech, which nets the total of tiposTroco
 * entries out of the other entries' values before filtering.
 */
using Util.Extensions;
using Util.Enumerators;
using ApiScanntech.Models;
using ApiScanntech.Utilities;
using Entity;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using ApiScanntech.Enums;

namespace ApiScanntech.Requests {
    /// <summary>
    /// OptOut serializes every public property, and the lowercase names already match the
    /// camel-case output.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class MovimientoRequest : ModelBaseScanntech {
        public const string MovimientosEndPoint     = "movimientos";

        public string   fecha               { get; set; }
        public string   numero              { get; set; }
        public decimal  descuentoTotal      { get; set; }
        public decimal  recargoTotal        { get; set; }
        public string   codigoMoneda        { get; set; }
        public decimal  cotizacion          { get; set; }
        public decimal  total               { get; set; }
        public bool     cancelacion         { get; set; }
        public string   documentoCliente    { get; set; }

        public List<MovimientoDetalleRequest>   detalles    { get; set; }
        public List<MovimientoPagoRequest>      pagos       { get; set; }
        /// <summary>
        /// Both lists start empty, so the fill code can add to them, and sums over no items give
        /// zero.
        /// </summary>
        public MovimientoRequest() {
            detalles    = new List<MovimientoDetalleRequest>();
            pagos       = new List<MovimientoPagoRequest>();
        }

        /// <summary>
        /// The cancelamento flag is used both to derive numero and to set cancelacion.
        /// </summary>
        public static MovimientoRequest fillForSendMovimento(Movimento movimento, bool cancelamento = false) {
            MovimientoRequest           request = new MovimientoRequest();
            // Writes shared state: the caja id in the next send's path comes from this assignment.
            ConnectionScanntechCore.get.IdCaja  = movimento.Caixa.Codigo;
            request.fecha                       = movimento.Data.toScanntechFormat();
            request.numero                      = movimento.getCupomToScanntech(cancelamento);
            request.cancelacion                 = cancelamento;
            request.codigoMoneda                = ((int)CODIGO_MONEDA.BRL).ToString();
            // Only entries from ProdutosOnlyEntradaSaida become details; Valor_Outro is sent as
            // the surcharge.
            foreach (Movimento_Produto i in movimento.ProdutosOnlyEntradaSaida) {
                request.detalles.Add(new MovimientoDetalleRequest {
                    codigoArticulo      = i.Produto.getCodigo_PadraoFilial,
                    codigoBarras        = i.Produto.Codigo_EAN,
                    descripcionArticulo = i.Produto.getNome,
                    cantidad            = i.Qtde,
                    importeUnitario     = i.Valor_Unit,
                    importe             = i.Valor_Final,
                    descuento           = i.getValorDescontoTotal,
                    recargo             = i.Valor_Outro
                });
            }

            foreach (Movimento_Financeiro i in getFinanceiroToScanntech(movimento)) {
                request.pagos.Add(new MovimientoPagoRequest {
                    codigoTipoPago  = ToolScanntech.getCodigoMonedaByTipoMovimentoFinanceiro(i),
                    codigoMoneda    = ((int)CODIGO_MONEDA.BRL).ToString(),
                    importe         = i.Valor
                });
            }

            // Header totals are the sums of the details. For example, lines with importe 10 and
            // 5.50 and descuento 1 and 0 give total 15.50 and descuentoTotal 1.
            request.descuentoTotal = request.detalles.Sum(i => i.descuento);
            request.recargoTotal   = request.detalles.Sum(i => i.recargo);
            request.total          = request.detalles.Sum(i => i.importe);

            return request;
        }

        /// <summary>
        /// Returns the payment entries to send, after any netting of tiposTroco amounts.
        /// </summary>
        public static List<Movimento_Financeiro> getFinanceiroToScanntech(Movimento obj) {
            // Entries of these types are never sent as payments; their sum is subtracted from the
            // other entries when the totals disagree.
            List<string>    tiposTroco          = new List<string> {Movimento_Financeiro.TIPO.CHEQUE.toStringDescription(),
                                                                    Movimento_Financeiro.TIPO.DEVOLUCAO.toStringDescription(),
                                                                    Movimento_Financeiro.TIPO.TROCO.toStringDescription(),
                                                                    Movimento_Financeiro.TIPO.DESCONTO.toStringDescription(),
                                                                    Movimento_Financeiro.TIPO.CREDITO.toStringDescription()};

            // Adjusts only if at least one tiposTroco entry exists and the other entries do not
            // already sum exactly to Total_Final.
            if (obj.FinanceiroOnlyAtivos.Any(i => tiposTroco.Contains(i.Tipo)) && !obj.Total_Final.Equals(obj.FinanceiroOnlyAtivos.Where(i => !tiposTroco.Contains(i.Tipo)).Sum(i => i.Valor))) {
                decimal valorTroco                  = obj.FinanceiroOnlyAtivos.Where(i => tiposTroco.Contains(i.Tipo)).Sum(i => i.Valor);
                // The branches are tried in order: a lone other entry absorbs the whole amount;
                // otherwise the first cash entry does, if it stays above zero; otherwise the
                // fallback below applies. For example, with one card entry of 60 and troco of 10,
                // the card becomes 50.
                if (obj.FinanceiroOnlyAtivos.Where(i => !tiposTroco.Contains(i.Tipo)).Count().Equals(1))
                    obj.FinanceiroOnlyAtivos.FirstOrDefault(i => !tiposTroco.Contains(i.Tipo)).Valor    -= valorTroco;
                else if (((obj.FinanceiroOnlyAtivos.Where(i => i.isDinheiro()).FirstOrDefault() ?? new Movimento_Financeiro()).Valor - valorTroco).isGreaterThanZero())
                    obj.FinanceiroOnlyAtivos.Where(i => i.isDinheiro()).FirstOrDefault().Valor          -= valorTroco;
                else if (obj.FinanceiroOnlyAtivos.Any(i => !tiposTroco.Contains(i.Tipo))) {
                    // Fallback: the largest other entry receives the net of all other entries, and
                    // everything else is zeroed. For example, with entries of 30 and 40 and troco
                    // of 5, the 40 entry becomes 65 and the 30 entry becomes 0.
                    decimal         valorTotalSemTroco  = obj.FinanceiroOnlyAtivos.Where(i => !tiposTroco.Contains(i.Tipo)).Sum(i => i.Valor);
                    Movimento_Financeiro    pagamentoMaisAlto   = obj.FinanceiroOnlyAtivos.Where(i => !tiposTroco.Contains(i.Tipo)).OrderByDescending(i => i.Valor).FirstOrDefault();
                    obj.FinanceiroOnlyAtivos.FirstOrDefault(i => i.Ide.Equals(pagamentoMaisAlto.Ide)).Valor   = valorTotalSemTroco - valorTroco;
                    // Also zeroes tiposTroco entries; this is harmless because the final filter
                    // drops them.
                    obj.FinanceiroOnlyAtivos.Where(i => !i.Ide.Equals(pagamentoMaisAlto.Ide)).ToList().ForEach(i => i.Valor = 0);
                }
            }
            // Keeps entries whose Status differs from Registro.Status cast from -1, whose type is
            // not in tiposTroco and whose value is above zero, so zeroed entries are dropped.
            return obj.FinanceiroOnlyAtivos.Where(i => !i.Status.Equals(((Registro.Status)(-1)).toInt()) && !tiposTroco.Contains(i.Tipo) && i.Valor.isGreaterThanZero()).ToList();
        }
    }
}
