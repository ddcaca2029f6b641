/*
 * Runs a paged search for outgoing (SAIDA) movements. It starts from a fixed filter on Tipo and
 * Status, then appends one parameterised condition for each optional argument that carries a
 * value. It then hands the assembled select, join, where, group by, order, skip and take to a
 * MovimentoDAL to run. The requested layout fields decide which related tables the DAL table
 * object is flagged as needing, and whether financial entries are loaded afterwards. The where
 * text and the parameter list are built in step: each branch that appends a fragment to db.where
 * also adds that fragment's parameters to db.param, and every fragment ends with " AND " so that
 * one trim at the end removes the dangling connector. Financial data, when needed, is fetched in
 * one batched call after the main query and attached to each result in memory.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using Entity;
using DAL;
using DAL.DataRecords;
using Util.Extensions;
using System.Collections.Generic;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Filters apply only when their argument carries a value. Guid arguments filter when not
        /// empty, and int arguments when greater than zero (numOS and prioridade when non-zero).
        /// Strings filter when not empty, enums when different from their "no filter" member, and
        /// the date range only when tipoData is one of three handled kinds. With every optional
        /// argument at its default, the search returns all non-deleted SAIDA movements, paged by
        /// skip and take. fields must not be null, because it is enumerated unconditionally by
        /// LINQ.
        /// </summary>
        public static async System.Threading.Tasks.Task<List<Movimento>> listAllAsync(string orderby, int skip, int take, List<LayoutImpressaoField> fields, Util.Collections.DateRange dateRange, Movimento.TIPO_TRATAMENTO_MOVIMENTO tratamento, Movimento.TIPO_BUSCA_MOVIMENTO tipoBuscaMovimento, int filial = 0, Guid cliente = new Guid(), int sequecia = 0, int operacao = 0, int serie = 0, Util.Collections.IntRange rangeNumeroNota = null, Guid ide = new Guid(), Util.Enumerators.TipoData? tipoData = null, Guid situacaoIde = new Guid(), int numOS = 0, int prioridade = 0, Guid tipoOSIde = new Guid(), Guid usuarioAberturaIde = new Guid(), Guid tecnicoIde = new Guid(), Guid vendedorIde = new Guid(), Cidades cidade = null, String campo1 = "", String campo2 = "", String campo3 = "", String campo4 = "", String campo5 = "", String campo6 = "", String campo7 = "", String campo8 = "", String campo9 = "", String campo10 = "", Movimento.SITUACAO_MOVIMENTO situacao = Movimento.SITUACAO_MOVIMENTO.NAO_FILTRAR, Movimento_NFe.SITUACAO_BUSCA_VENDA situacaoNota = Movimento_NFe.SITUACAO_BUSCA_VENDA.sem_filtro)
        {
            // The DAL object holds all query state in its members (tbl, select, join, where,
            // param, groupby, orderby, skip, take) until listJoinSearch runs it. A fresh instance
            // per call keeps separate searches from sharing that state.
            MovimentoDAL db = new MovimentoDAL();
            // Starts empty but is replaced by the result of listJoinSearch below.
            List<Movimento> lo = new List<Movimento>();

            // Each flag is true when any requested layout field's name begins with the matching
            // prefix, so a field named OperacaoFieldName plus any suffix marks operation data as
            // needed. The flags are set on db.tbl before allFieldsForJoinSearch and joinForSearch
            // are called on that same object, so this block must stay ahead of those calls.
            db.tbl.NeedsOperacao = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.OperacaoFieldName));
            db.tbl.NeedsCaixa = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.CaixaFieldName));
            db.tbl.NeedsFilial = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.FilialFieldName));
            db.tbl.NeedsMesa = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.MesaFieldName));
            db.tbl.NeedsVendedor = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.VendedorFieldName));
            db.tbl.NeedsOperador = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.OperadorFieldName));
            db.tbl.NeedsConferidoPor = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.ConferidoPorFieldName));
            db.tbl.NeedsTicketImpressaoPor = fields.Any(i => i.Nome.StartsWith(LayoutImpressaoField.TicketImpressaoFieldName));

            // Decided here but used only after the main query, where it triggers one extra batched
            // load of financial entries.
            bool needsFinanceiro = fields.Any(i => i.HasMovimentoFinanceiro);

            // The select list and joins come from the table object. The join also depends on
            // tratamento, which is used nowhere else in this method.
            db.select = db.tbl.allFieldsForJoinSearch();
            db.join = db.tbl.joinForSearch(tratamento);

            // Base condition present in every search: Tipo equals the SAIDA description and Status
            // differs from Excluido. It already ends with " AND ", the rule every later fragment
            // follows, which is what lets the final Substring strip exactly one trailing
            // connector.
            db.where = SqlFilter.equal(() => db.tbl.Tipo) + " AND \r\n                          " + SqlFilter.notEqual(() => db.tbl.Status) + " AND ";
            // Parameter names come from SqlFilter.get on the same column expressions used in the
            // where fragments, so each placeholder has a matching entry here. Tipo is bound as
            // VarChar text and Status as the Int value of Excluido.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt())
            };

            // Dates are filtered only for dataDoMovimento, efetivado and criadoNoPDV; a null
            // tipoData or any other value ignores dateRange entirely. Each kind chooses between,
            // lower bound or upper bound depending on which ends of dateRange are not default
            // dates. With neither end set, nothing is added.
            if (tipoData == Util.Enumerators.TipoData.dataDoMovimento)
            {
                // Both ends set gives an inclusive between on Data. The start is cut to its Date
                // (midnight) and the end goes through endOfDay.
                if (dateRange.StartDate.isNotDefaultDate() && dateRange.EndDate.isNotDefaultDate())
                {
                    db.where += SqlFilter.between(() => db.tbl.Data) + " AND ";
                    // The "IN" and "FN" arguments give the two bounds on the same Data column
                    // different parameter names, so both can sit in db.param together.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, dateRange.StartDate.Date));
                    // Example: a StartDate at 10:30 on day 1 becomes midnight of day 1, and an
                    // EndDate on day 5 is passed through endOfDay. The times typed by the caller
                    // therefore do not narrow this filter.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, dateRange.EndDate.endOfDay()));
                }
                else if (dateRange.StartDate.isNotDefaultDate())
                {
                    // Only a start date: an open-ended lower bound on Data, from midnight of that
                    // day.
                    db.where += SqlFilter.greaterEqual(() => db.tbl.Data) + " AND ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, dateRange.StartDate.Date));
                }
                else if (dateRange.EndDate.isNotDefaultDate())
                {
                    // Only an end date: an upper bound on Data, passed through endOfDay.
                    db.where += SqlFilter.lessEqual(() => db.tbl.Data) + " AND ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, dateRange.EndDate.endOfDay()));
                }
            }
            else if (tipoData == Util.Enumerators.TipoData.efetivado)
            {
                // Same three shapes as above but on Efetivado_Data. Here the start bound is passed
                // as given, keeping its time of day rather than being cut to midnight, while the
                // end bound still goes through endOfDay.
                if (dateRange.StartDate.isNotDefaultDate() && dateRange.EndDate.isNotDefaultDate())
                {
                    db.where += SqlFilter.between(() => db.tbl.Efetivado_Data) + " AND ";
                    // Example: a StartDate of 14:00 excludes rows whose Efetivado_Data is earlier
                    // that same day, unlike the Data filter of dataDoMovimento.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Data, "IN"), System.Data.SqlDbType.DateTime, dateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Data, "FN"), System.Data.SqlDbType.DateTime, dateRange.EndDate.endOfDay()));
                }
                else if (dateRange.StartDate.isNotDefaultDate())
                {
                    db.where += SqlFilter.greaterEqual(() => db.tbl.Efetivado_Data) + " AND ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Data, "IN"), System.Data.SqlDbType.DateTime, dateRange.StartDate));
                }
                else if (dateRange.EndDate.isNotDefaultDate())
                {
                    db.where += SqlFilter.lessEqual(() => db.tbl.Efetivado_Data) + " AND ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Data, "FN"), System.Data.SqlDbType.DateTime, dateRange.EndDate.endOfDay()));
                }
            }
            else if (tipoData == Util.Enumerators.TipoData.criadoNoPDV)
            {
                // criadoNoPDV filters the same Data column as dataDoMovimento, but both bounds are
                // passed exactly as given, with no .Date or endOfDay. The caller's times of day
                // therefore define the window.
                if (dateRange.StartDate.isNotDefaultDate() && dateRange.EndDate.isNotDefaultDate())
                {
                    db.where += SqlFilter.between(() => db.tbl.Data) + " AND ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, dateRange.StartDate));
                    // Example: an EndDate at midnight of day 5 matches rows only up to the first
                    // instant of day 5, whereas dataDoMovimento would take in all of day 5.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, dateRange.EndDate));
                }
                else if (dateRange.StartDate.isNotDefaultDate())
                {
                    db.where += SqlFilter.greaterEqual(() => db.tbl.Data) + " AND ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), System.Data.SqlDbType.DateTime, dateRange.StartDate));
                }
                else if (dateRange.EndDate.isNotDefaultDate())
                {
                    db.where += SqlFilter.lessEqual(() => db.tbl.Data) + " AND ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), System.Data.SqlDbType.DateTime, dateRange.EndDate));
                }
            }

            // FINALIZADA, and any member not handled below, adds no condition on the Efetivado and
            // Desefetivado flags.
            if (!tipoBuscaMovimento.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.FINALIZADA))
            {
                if (tipoBuscaMovimento.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.EFETIVADA))
                {
                    // EFETIVADA needs both bits, Efetivado true and Desefetivado false. The
                    // parentheses keep the pair together as one unit.
                    db.where += $"({SqlFilter.equal(() => db.tbl.Efetivado)} AND {SqlFilter.equal(() => db.tbl.Desefetivado)}) AND ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), System.Data.SqlDbType.Bit, true));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), System.Data.SqlDbType.Bit, false));
                }
                else if (tipoBuscaMovimento.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.EM_ABERTO))
                {
                    // EM_ABERTO tests only Efetivado = false; Desefetivado is not checked.
                    db.where += $"{SqlFilter.equal(() => db.tbl.Efetivado)} AND ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), System.Data.SqlDbType.Bit, false));
                }
                else if (tipoBuscaMovimento.Equals(Movimento.TIPO_BUSCA_MOVIMENTO.CANCELADA))
                {
                    // CANCELADA tests only Desefetivado = true, whatever Efetivado holds.
                    db.where += $"{SqlFilter.equal(() => db.tbl.Desefetivado)} AND ";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), System.Data.SqlDbType.Bit, true));
                }
            }

            // tecnicoIde is compared with the Vendedor__Ide column reached through
            // Movimento_ProdutoDR. vendedorIde, further down, is compared with the movement's own
            // Vendedor__Ide, and both filters can apply together.
            if (tecnicoIde.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide), System.Data.SqlDbType.UniqueIdentifier, tecnicoIde));
            }

            // filial, sequecia and operacao filter only when greater than zero, so 0 and negative
            // values mean no filter.
            if (filial.isGreaterThanZero())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, filial));
            }

            if (sequecia.isGreaterThanZero())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Sequencia)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Sequencia), System.Data.SqlDbType.Int, sequecia));
            }

            // An empty Guid, the default for cliente, means no client filter.
            if (cliente.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Cli_For__Ide)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), System.Data.SqlDbType.UniqueIdentifier, cliente));
            }

            if (operacao.isGreaterThanZero())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Operacao__Codigo)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Operacao__Codigo), System.Data.SqlDbType.Int, operacao));
            }

            // Serie and note-number range combine into one compound condition that matches when
            // the NFe, NFCe or CFe record meets the serie and/or the range. A null rangeNumeroNota
            // counts as bounds of 0, so with serie 0 and no positive bound the whole block is
            // skipped. NFSeDR is not part of this block.
            if (serie.isGreaterThanZero() || (rangeNumeroNota?.StartInt ?? 0).isGreaterThanZero() || (rangeNumeroNota?.EndInt ?? 0).isGreaterThanZero())
            {
                // Outer parenthesis, closed at the end of the block, so the ORs between document
                // kinds cannot mix with the other AND-joined filters.
                db.where += "(";
                // serieAndRange is " AND " only when a serie and at least one positive range bound
                // are both given; it joins the serie test to the range test inside each kind.
                // Otherwise it is empty, so no connector dangles. Example: serie 1 with range
                // 100..0 gives "Serie test AND Numero_Nota >= 100" per kind, while serie 1 alone
                // gives just the Serie test.
                var serieAndRange = (serie.isGreaterThanZero() && ((rangeNumeroNota?.StartInt ?? 0).isGreaterThanZero() || (rangeNumeroNota?.EndInt ?? 0).isGreaterThanZero())) ? " AND " : string.Empty;
                // Inner group for the NFe record.
                db.where += "(";
                if (serie.isGreaterThanZero())
                {
                    // The "NFe" argument goes to both SqlFilter.equal and SqlFilter.get, so the
                    // fragment and its parameter stay paired. The same column is filtered again
                    // below under the "NFCe" and "CFe" arguments.
                    db.where += $"{SqlFilter.equal(() => db.tbl.NFeDR.Serie, "NFe")}{serieAndRange}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Serie, "NFe"), System.Data.SqlDbType.Int, serie));
                }
                // Both bounds positive gives an inclusive range, with "NFeIn" and "NFeFn" naming
                // the two Numero_Nota parameters separately. rangeNumeroNota is dereferenced only
                // in branches where a positive bound has already shown it is not null.
                if ((rangeNumeroNota?.StartInt ?? 0).isGreaterThanZero() && (rangeNumeroNota?.EndInt ?? 0).isGreaterThanZero())
                {
                    db.where += $"{SqlFilter.greaterEqual(() => db.tbl.NFeDR.Numero_Nota, "NFe", "NFeIn")} AND {SqlFilter.lessEqual(() => db.tbl.NFeDR.Numero_Nota, "NFe", "NFeFn")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Numero_Nota, "NFe", "NFeIn"), System.Data.SqlDbType.Int, rangeNumeroNota.StartInt));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Numero_Nota, "NFe", "NFeFn"), System.Data.SqlDbType.Int, rangeNumeroNota.EndInt));
                }
                else if ((rangeNumeroNota?.StartInt ?? 0).isGreaterThanZero())
                {
                    // Only a start bound: Numero_Nota must be at least StartInt.
                    db.where += $"{SqlFilter.greaterEqual(() => db.tbl.NFeDR.Numero_Nota, "NFe")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Numero_Nota, "NFe"), System.Data.SqlDbType.Int, rangeNumeroNota.StartInt));
                }
                else if ((rangeNumeroNota?.EndInt ?? 0).isGreaterThanZero())
                {
                    // Only an end bound: Numero_Nota must be at most EndInt.
                    db.where += $"{SqlFilter.lessEqual(() => db.tbl.NFeDR.Numero_Nota, "NFe")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Numero_Nota, "NFe"), System.Data.SqlDbType.Int, rangeNumeroNota.EndInt));
                }
                // Closes the NFe group and ORs it with the NFCe group.
                db.where += ") OR ";

                // NFCe group, built exactly like the NFe one with its own "NFCe", "NFCeIn" and
                // "NFCeFn" arguments. A change to one group must be mirrored in the other two.
                db.where += "(";
                if (serie.isGreaterThanZero())
                {
                    db.where += $"{SqlFilter.equal(() => db.tbl.NFCeDR.Serie, "NFCe")}{serieAndRange}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Serie, "NFCe"), System.Data.SqlDbType.Int, serie));
                }
                if ((rangeNumeroNota?.StartInt ?? 0).isGreaterThanZero() && (rangeNumeroNota?.EndInt ?? 0).isGreaterThanZero())
                {
                    db.where += $"{SqlFilter.greaterEqual(() => db.tbl.NFCeDR.Numero_Nota, "NFCe", "NFCeIn")} AND {SqlFilter.lessEqual(() => db.tbl.NFCeDR.Numero_Nota, "NFCe", "NFCeFn")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Numero_Nota, "NFCe", "NFCeIn"), System.Data.SqlDbType.Int, rangeNumeroNota.StartInt));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Numero_Nota, "NFCe", "NFCeFn"), System.Data.SqlDbType.Int, rangeNumeroNota.EndInt));
                }
                else if ((rangeNumeroNota?.StartInt ?? 0).isGreaterThanZero())
                {
                    db.where += $"{SqlFilter.greaterEqual(() => db.tbl.NFCeDR.Numero_Nota, "NFCe")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Numero_Nota, "NFCe"), System.Data.SqlDbType.Int, rangeNumeroNota.StartInt));
                }
                else if ((rangeNumeroNota?.EndInt ?? 0).isGreaterThanZero())
                {
                    db.where += $"{SqlFilter.lessEqual(() => db.tbl.NFCeDR.Numero_Nota, "NFCe")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Numero_Nota, "NFCe"), System.Data.SqlDbType.Int, rangeNumeroNota.EndInt));
                }
                db.where += ") OR ";

                // CFe group, the last alternative, built the same way with "CFe", "CFeIn" and
                // "CFeFn".
                db.where += "(";
                if (serie.isGreaterThanZero())
                {
                    db.where += $"{SqlFilter.equal(() => db.tbl.CFeDR.Serie, "CFe")}{serieAndRange}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Serie, "CFe"), System.Data.SqlDbType.Int, serie));
                }
                if ((rangeNumeroNota?.StartInt ?? 0).isGreaterThanZero() && (rangeNumeroNota?.EndInt ?? 0).isGreaterThanZero())
                {
                    db.where += $"{SqlFilter.greaterEqual(() => db.tbl.CFeDR.Numero_Nota, "CFe", "CFeIn")} AND {SqlFilter.lessEqual(() => db.tbl.CFeDR.Numero_Nota, "CFe", "CFeFn")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Numero_Nota, "CFe", "CFeIn"), System.Data.SqlDbType.Int, rangeNumeroNota.StartInt));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Numero_Nota, "CFe", "CFeFn"), System.Data.SqlDbType.Int, rangeNumeroNota.EndInt));
                }
                else if ((rangeNumeroNota?.StartInt ?? 0).isGreaterThanZero())
                {
                    db.where += $"{SqlFilter.greaterEqual(() => db.tbl.CFeDR.Numero_Nota, "CFe")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Numero_Nota, "CFe"), System.Data.SqlDbType.Int, rangeNumeroNota.StartInt));
                }
                else if ((rangeNumeroNota?.EndInt ?? 0).isGreaterThanZero())
                {
                    db.where += $"{SqlFilter.lessEqual(() => db.tbl.CFeDR.Numero_Nota, "CFe")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Numero_Nota, "CFe"), System.Data.SqlDbType.Int, rangeNumeroNota.EndInt));
                }
                // The last group closes without " OR ".
                db.where += ") ";

                // Closes the outer parenthesis and ends with " AND " like every other filter.
                // Resulting shape with serie only: "((NFe serie) OR (NFCe serie) OR (CFe serie))
                // AND ".
                db.where += $") AND ";
            }

            // A non-empty ide narrows the search to the one movement with that Ide.
            if (ide.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Ide)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ide));
            }

            if (vendedorIde.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Vendedor__Ide)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor__Ide), System.Data.SqlDbType.UniqueIdentifier, vendedorIde));
            }

            // A null cidade, or one whose Cod_Cidade is not above zero, yields false through the
            // null-conditional and skips the filter. When it applies, both the client's city name
            // and UF are compared, and the parameter values are upper-cased before binding. Cidade
            // and UF on cidade must then be non-null for ToUpper.
            if (cidade?.Cod_Cidade.isGreaterThanZero() ?? false)
            {
                db.where += $"(({SqlFilter.upperEqual(() => db.tbl.Cli_ForDR.Cidade)}) AND ({SqlFilter.upperEqual(() => db.tbl.Cli_ForDR.UF)})) AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Cidade), System.Data.SqlDbType.VarChar, cidade.Cidade.ToUpper()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.UF), System.Data.SqlDbType.VarChar, cidade.UF.ToUpper()));
            }

            // Every filter from here through campo10 targets a column of Movimento_OSDR.
            if (situacaoIde.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.OS_Situacao__Ide)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.OS_Situacao__Ide), System.Data.SqlDbType.UniqueIdentifier, situacaoIde));
            }

            // numOS and prioridade use isNotZero rather than isGreaterThanZero, so a negative
            // value still produces a filter.
            if (numOS.isNotZero())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Codigo_OS)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Codigo_OS), System.Data.SqlDbType.Int, numOS));
            }

            if (prioridade.isNotZero())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Prioridade)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Prioridade), System.Data.SqlDbType.Int, prioridade));
            }

            if (tipoOSIde.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.OS_Tipo__Ide)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.OS_Tipo__Ide), System.Data.SqlDbType.UniqueIdentifier, tipoOSIde));
            }

            if (usuarioAberturaIde.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Cadastro_Funcionario__Ide)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Cadastro_Funcionario__Ide), System.Data.SqlDbType.UniqueIdentifier, usuarioAberturaIde));
            }

            // campo1 to campo10 each match the same-numbered Campo column exactly, bound as
            // VarChar. An empty string, their default, skips that column.
            if (campo1.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Campo1)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Campo1), System.Data.SqlDbType.VarChar, campo1));
            }

            if (campo2.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Campo2)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Campo2), System.Data.SqlDbType.VarChar, campo2));
            }

            if (campo3.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Campo3)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Campo3), System.Data.SqlDbType.VarChar, campo3));
            }

            if (campo4.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Campo4)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Campo4), System.Data.SqlDbType.VarChar, campo4));
            }

            if (campo5.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Campo5)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Campo5), System.Data.SqlDbType.VarChar, campo5));
            }

            if (campo6.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Campo6)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Campo6), System.Data.SqlDbType.VarChar, campo6));
            }

            if (campo7.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Campo7)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Campo7), System.Data.SqlDbType.VarChar, campo7));
            }

            if (campo8.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Campo8)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Campo8), System.Data.SqlDbType.VarChar, campo8));
            }

            if (campo9.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Campo9)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Campo9), System.Data.SqlDbType.VarChar, campo9));
            }

            if (campo10.isNotEmpty())
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.Movimento_OSDR.Campo10)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_OSDR.Campo10), System.Data.SqlDbType.VarChar, campo10));
            }

            // NAO_FILTRAR, the default, skips this; any other member is compared as its Int value.
            if (!situacao.Equals(Movimento.SITUACAO_MOVIMENTO.NAO_FILTRAR))
            {
                db.where += $"{SqlFilter.equal(() => db.tbl.SituacaoMovimento)} AND ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.SituacaoMovimento), System.Data.SqlDbType.Int, situacao.toInt()));
            }

            // Document-status filter over the NFe, NFCe, CFe and NFSe records. Each case is a
            // chain of AND groups joined by OR with no inner parentheses; since SQL binds AND
            // tighter than OR, "a AND b OR c AND d" reads as (a AND b) OR (c AND d). The "(" here
            // and the ") AND " at the end keep that OR chain from absorbing the other filters.
            if (!situacaoNota.Equals(Movimento_NFe.SITUACAO_BUSCA_VENDA.sem_filtro))
            {
                db.where += "(";
                // autorizada: for any of the four kinds, Codigo_Status is in
                // Movimento_NFe.statusAutorizada and Cancelado is false.
                if (situacaoNota.Equals(Movimento_NFe.SITUACAO_BUSCA_VENDA.autorizada))
                {
                    // The inForInt tests add nothing to db.param; only the four Cancelado values
                    // are bound below.
                    db.where += $"{SqlFilter.inForInt(() => db.tbl.NFeDR.Codigo_Status, Movimento_NFe.statusAutorizada, "NFe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.NFeDR.Cancelado, "NFe")} OR \r\n                                   {SqlFilter.inForInt(() => db.tbl.NFCeDR.Codigo_Status, Movimento_NFe.statusAutorizada, "NFCe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.NFCeDR.Cancelado, "NFCe")} OR\r\n                                   {SqlFilter.inForInt(() => db.tbl.CFeDR.Codigo_Status, Movimento_NFe.statusAutorizada, "CFe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.CFeDR.Cancelado, "CFe")} OR\r\n                                   {SqlFilter.inForInt(() => db.tbl.NFSeDR.Codigo_Status, Movimento_NFe.statusAutorizada, "NFSe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.NFSeDR.Cancelado, "NFSe")}";
                    // The Bit parameters in this section receive the strings "False" or "True" as
                    // their values.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Cancelado, "NFe"), System.Data.SqlDbType.Bit, "False"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Cancelado, "NFCe"), System.Data.SqlDbType.Bit, "False"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Cancelado, "CFe"), System.Data.SqlDbType.Bit, "False"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFSeDR.Cancelado, "NFSe"), System.Data.SqlDbType.Bit, "False"));
                }
                else if (situacaoNota.Equals(Movimento_NFe.SITUACAO_BUSCA_VENDA.cancelada))
                {
                    // cancelada: Cancelado is true on any of the four kinds, with no status-code
                    // check.
                    db.where += $"{SqlFilter.equal(() => db.tbl.NFeDR.Cancelado, "NFe")} OR\r\n                                   {SqlFilter.equal(() => db.tbl.NFCeDR.Cancelado, "NFCe")} OR\r\n                                   {SqlFilter.equal(() => db.tbl.CFeDR.Cancelado, "CFe")} OR\r\n                                   {SqlFilter.equal(() => db.tbl.NFSeDR.Cancelado, "NFSe")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Cancelado, "NFe"), System.Data.SqlDbType.Bit, "True"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Cancelado, "NFCe"), System.Data.SqlDbType.Bit, "True"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Cancelado, "CFe"), System.Data.SqlDbType.Bit, "True"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFSeDR.Cancelado, "NFSe"), System.Data.SqlDbType.Bit, "True"));
                }
                else if (situacaoNota.Equals(Movimento_NFe.SITUACAO_BUSCA_VENDA.inutilizada))
                {
                    // inutilizada: Inutilizada is true on any of the four kinds.
                    db.where += $"{SqlFilter.equal(() => db.tbl.NFeDR.Inutilizada, "NFe")} OR\r\n                                   {SqlFilter.equal(() => db.tbl.NFCeDR.Inutilizada, "NFCe")} OR\r\n                                   {SqlFilter.equal(() => db.tbl.CFeDR.Inutilizada, "CFe")} OR\r\n                                   {SqlFilter.equal(() => db.tbl.NFSeDR.Inutilizada, "NFSe")}";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Inutilizada, "NFe"), System.Data.SqlDbType.Bit, "True"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Inutilizada, "NFCe"), System.Data.SqlDbType.Bit, "True"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Inutilizada, "CFe"), System.Data.SqlDbType.Bit, "True"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFSeDR.Inutilizada, "NFSe"), System.Data.SqlDbType.Bit, "True"));
                }
                else if (situacaoNota.Equals(Movimento_NFe.SITUACAO_BUSCA_VENDA.sem_nota))
                {
                    // sem_nota, per kind: Tipo_Emissao equals Contingencia_DPEC, Codigo_Status is
                    // not in statusAutorizada and Inutilizada is false. A match on any one kind is
                    // enough.
                    db.where += $"{SqlFilter.equal(() => db.tbl.NFeDR.Tipo_Emissao, "NFe")} AND\r\n                                   {SqlFilter.notInForInt(() => db.tbl.NFeDR.Codigo_Status, Movimento_NFe.statusAutorizada, "NFe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.NFeDR.Inutilizada, "NFe")} OR\r\n\r\n                                   {SqlFilter.equal(() => db.tbl.NFCeDR.Tipo_Emissao, "NFCe")} AND\r\n                                   {SqlFilter.notInForInt(() => db.tbl.NFCeDR.Codigo_Status, Movimento_NFe.statusAutorizada, "NFCe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.NFCeDR.Inutilizada, "NFCe")} OR\r\n\r\n                                   {SqlFilter.equal(() => db.tbl.CFeDR.Tipo_Emissao, "CFe")} AND\r\n                                   {SqlFilter.notInForInt(() => db.tbl.CFeDR.Codigo_Status, Movimento_NFe.statusAutorizada, "CFe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.CFeDR.Inutilizada, "CFe")} OR\r\n\r\n                                   {SqlFilter.equal(() => db.tbl.NFSeDR.Tipo_Emissao, "NFSe")} AND\r\n                                   {SqlFilter.notInForInt(() => db.tbl.NFSeDR.Codigo_Status, Movimento_NFe.statusAutorizada, "NFSe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.NFSeDR.Inutilizada, "NFSe")}";
                    // Each kind gets one Tipo_Emissao and one Inutilizada parameter, eight in all,
                    // matching the eight placeholders above; notInForInt adds none.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Tipo_Emissao, "NFe"), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.Contingencia_DPEC.toInt()));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Inutilizada, "NFe"), System.Data.SqlDbType.Bit, "False"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Tipo_Emissao, "NFCe"), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.Contingencia_DPEC.toInt()));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Inutilizada, "NFCe"), System.Data.SqlDbType.Bit, "False"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Tipo_Emissao, "CFe"), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.Contingencia_DPEC.toInt()));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Inutilizada, "CFe"), System.Data.SqlDbType.Bit, "False"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFSeDR.Tipo_Emissao, "NFSe"), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.Contingencia_DPEC.toInt()));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFSeDR.Inutilizada, "NFSe"), System.Data.SqlDbType.Bit, "False"));
                }
                else if (situacaoNota.Equals(Movimento_NFe.SITUACAO_BUSCA_VENDA.incompleta))
                {
                    // incompleta, per kind: Codigo_Status is 0, Numero_Nota is above 0,
                    // Tipo_Emissao is anything but Contingencia_DPEC and Inutilizada is false.
                    // Example: an NFCe numbered 15 with status 0, ordinary emission type and not
                    // voided matches.
                    db.where += $"{SqlFilter.equal(() => db.tbl.NFeDR.Codigo_Status, "NFe")} AND\r\n                                   {SqlFilter.greater(() => db.tbl.NFeDR.Numero_Nota, "NFe")} AND\r\n                                   {SqlFilter.notEqual(() => db.tbl.NFeDR.Tipo_Emissao, "NFe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.NFeDR.Inutilizada, "NFe")} OR\r\n\r\n                                   {SqlFilter.equal(() => db.tbl.NFCeDR.Codigo_Status, "NFCe")} AND\r\n                                   {SqlFilter.greater(() => db.tbl.NFCeDR.Numero_Nota, "NFCe")} AND\r\n                                   {SqlFilter.notEqual(() => db.tbl.NFCeDR.Tipo_Emissao, "NFCe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.NFCeDR.Inutilizada, "NFCe")} OR\r\n\r\n                                   {SqlFilter.equal(() => db.tbl.CFeDR.Codigo_Status, "CFe")} AND\r\n                                   {SqlFilter.greater(() => db.tbl.CFeDR.Numero_Nota, "CFe")} AND\r\n                                   {SqlFilter.notEqual(() => db.tbl.CFeDR.Tipo_Emissao, "CFe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.CFeDR.Inutilizada, "CFe")} OR\r\n\r\n                                   {SqlFilter.equal(() => db.tbl.NFSeDR.Codigo_Status, "NFSe")} AND\r\n                                   {SqlFilter.greater(() => db.tbl.NFSeDR.Numero_Nota, "NFSe")} AND\r\n                                   {SqlFilter.notEqual(() => db.tbl.NFSeDR.Tipo_Emissao, "NFSe")} AND\r\n                                   {SqlFilter.equal(() => db.tbl.NFSeDR.Inutilizada, "NFSe")}";
                    // Sixteen parameters, four per kind, each named from the same column and
                    // argument as its placeholder. Codigo_Status and Numero_Nota are both bound to
                    // 0, the first for equality and the second as an exclusive lower bound.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Codigo_Status, "NFe"), System.Data.SqlDbType.Int, 0));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Numero_Nota, "NFe"), System.Data.SqlDbType.Int, 0));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Tipo_Emissao, "NFe"), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.Contingencia_DPEC.toInt()));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Inutilizada, "NFe"), System.Data.SqlDbType.Bit, "False"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Codigo_Status, "NFCe"), System.Data.SqlDbType.Int, 0));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Numero_Nota, "NFCe"), System.Data.SqlDbType.Int, 0));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Tipo_Emissao, "NFCe"), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.Contingencia_DPEC.toInt()));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFCeDR.Inutilizada, "NFCe"), System.Data.SqlDbType.Bit, "False"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Codigo_Status, "CFe"), System.Data.SqlDbType.Int, 0));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Numero_Nota, "CFe"), System.Data.SqlDbType.Int, 0));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Tipo_Emissao, "CFe"), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.Contingencia_DPEC.toInt()));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CFeDR.Inutilizada, "CFe"), System.Data.SqlDbType.Bit, "False"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFSeDR.Codigo_Status, "NFSe"), System.Data.SqlDbType.Int, 0));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFSeDR.Numero_Nota, "NFSe"), System.Data.SqlDbType.Int, 0));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFSeDR.Tipo_Emissao, "NFSe"), System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.Contingencia_DPEC.toInt()));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFSeDR.Inutilizada, "NFSe"), System.Data.SqlDbType.Bit, "False"));
                }
                // Closes the status group with the standard trailing connector.
                db.where += $") AND ";
            }

            // Drops the last four characters, "AND ", of the final connector and leaves a trailing
            // space. The base condition means there is always a connector to remove, even when no
            // optional filter applied, so every added fragment must keep ending with " AND ".
            db.where = db.where.Substring(0, db.where.Length - 4);
            // Grouping by the movement's Ide collapses rows that share an Ide into one. The ??
            // turns a null from tableAndField into an empty string.
            db.groupby = SqlField.tableAndField(() => db.tbl.Ide) ?? "";
            // The caller's orderby text is used as given when not empty; otherwise the order is
            // descending Sequencia. The ?? "" keeps orderby from being null.
            db.orderby = orderby.isNotEmpty() ? orderby : SqlOrderBy.descending(() => db.tbl.Sequencia) ?? "";
            // skip and take are handed to the DAL as the page window for the filtered, ordered
            // result.
            db.skip = skip;
            db.take = take;

            // Runs the assembled query; everything above only set state on db.
            lo = db.listJoinSearch();

            if (needsFinanceiro)
            {
                // One batched call covers every returned Ide instead of one call per movement; the
                // second argument is passed as true.
                var financeiros = Movimento_FinanceiroBLL.listByMovimentos(lo.Select(i => i.Ide).ToList(), true);
                foreach (Movimento mov in lo)
                {
                    // Each movement receives the entries whose Movimento__Ide equals its Ide. A
                    // movement with none gets an empty list, not null.
                    mov.Financeiro = financeiros.Where(i => i.Movimento__Ide.Equals(mov.Ide)).ToList();
                }
            }

            // Without financial fields in the layout, Financeiro is left as listJoinSearch
            // returned it.
            return lo;
        }
    }
}
