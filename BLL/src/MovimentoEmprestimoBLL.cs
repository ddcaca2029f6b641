/*
 * Handles loan records. It saves and reads them, lists settled loans, and lists movements that
 * still hold goods pending settlement. It also runs the measurement workflow:
 * validCamposBuscaMedicao checks the search, listMovimentoProdutoMedicao fetches the items,
 * listMedicao builds new lines or ListMedicaoExistente shows saved ones, validMedicao checks the
 * statement, and saveMedicaoTransaction writes it with its lines in one transaction. Queries are
 * built on MovimentoEmprestimoDAL by setting where and param in step. The bridge methods copy
 * records during sync without stamping the change date.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ConstantManager.Exceptions;
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Collections;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for loan movements (goods lent to a customer and settled later).
    /// </summary>
    public partial class MovimentoEmprestimoBLL
    {
        public static void isValid(MovimentoEmprestimo o)
        {
            // The only rule on a loan record is a non-empty Ide. save fills the Ide before
            // checking, so an empty Ide can only fail through saveToBridge.
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
        }

        public static bool valNotExists(Guid ide)
        {
            MovimentoEmprestimoDAL db = new MovimentoEmprestimoDAL();
            // Existence is tested by Ide alone.
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        public static void save(MovimentoEmprestimo obj)
        {
            // The Ide is generated before the existence check, so a new record always takes the
            // insert branch.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            // While syncing, the change date is left as it arrived instead of being stamped.
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            MovimentoEmprestimoDAL db = new MovimentoEmprestimoDAL();
            // Inserts when no row has this Ide, otherwise updates the existing row.
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// The loan movement, an empty one when there is none.
        /// </summary>
        public static MovimentoEmprestimo get(Guid ide)
        {
            MovimentoEmprestimoDAL db = new MovimentoEmprestimoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.get();
        }

        #region acerto
        /// <summary>
        /// One page of the loans settled in the period, of the movement type tipo (entry or exit);
        /// sequencia zero lists every sequence.
        /// </summary>
        public static List<MovimentoEmprestimo> list(DateRange dateRange, int sequencia, string tipo, string orderBy, int skip)
        {
            MovimentoEmprestimoDAL db = new MovimentoEmprestimoDAL();
            // Select, join and group come from the record's settlement-view helpers and must be
            // used together.
            db.select = db.tbl.selectToAcertoView();
            db.join = db.tbl.joinToAcertoView();
            db.groupby = db.tbl.groupToAcertoView();
            // The period applies to DataAcerto, the settlement date, not the movement date.
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + " AND " +
                       SqlFilter.betweenOnlyDate(() => db.tbl.DataAcerto, null, "IN", "FN");
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAcerto, "IN"), SqlDbType.DateTime, dateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAcerto, "FN"), SqlDbType.DateTime, dateRange.EndDate)
            };
            // tipo is compared with the Tipo of the movement reached through the settlement
            // record; an empty tipo keeps all types.
            if (tipo.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoEmprestimoAcertoDR.MovimentoDR.Tipo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoEmprestimoAcertoDR.MovimentoDR.Tipo), SqlDbType.VarChar, tipo));
            }
            if (sequencia.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Sequencia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, sequencia));
            }
            // With no caller order, the highest sequence comes first.
            db.orderby = orderBy.isNotEmpty() ? orderBy : SqlOrderBy.descending(() => db.tbl.Sequencia);
            db.skip = skip;
            // Only skip is set here, so the page size is whatever the DAL applies.
            return db.listJoinGroupOrderByPagination();
        }

        /// <summary>
        /// The column a sort of the settlement grid stands for.
        /// </summary>
        public static string getCustomOrderByName(string field)
        {
            // Both instances exist only so the lambdas can produce field and column names.
            MovimentoEmprestimoDR tbl = new MovimentoEmprestimoDR();
            MovimentoEmprestimo o = new MovimentoEmprestimo();
            // The same kind of movement table is joined twice, and the "Devolucao" and "Venda"
            // aliases choose which copy to sort on. The client name is taken from the sale's
            // client.
            if (field.Equals(SqlField.onlyField(() => o.getSequenciaMovDevolucao)))
                return SqlField.tableAndField(() => tbl.MovimentoDevolucaoDR.Sequencia, "Devolucao");
            if (field.Equals(SqlField.onlyField(() => o.getSequenciaMovVenda)))
                return SqlField.tableAndField(() => tbl.MovimentoVendaDR.Sequencia, "Venda");
            if (field.Equals(SqlField.onlyField(() => o.getCliForNome)))
                return SqlField.tableAndField(() => tbl.MovimentoVendaDR.Cli_ForDR.Nome, "Venda");
            if (field.Equals(SqlField.onlyField(() => o.getTipoVerbose)))
                return SqlField.tableAndField(() => tbl.Tipo);
            if (field.Equals(SqlField.onlyField(() => o.DataAcerto)))
                return SqlField.tableAndField(() => tbl.DataAcerto);
            // A field not listed sorts by sequence.
            return SqlField.tableAndField(() => tbl.Sequencia);
        }

        /// <summary>
        /// One page of the movements of the client and operation type that still have goods lent,
        /// by issue or settlement date.
        /// </summary>
        public static List<Movimento> listMovimentoForAcerto(Operacao.TIPO tipoOperacao, MovimentoEmprestimo.DATA_FILTRO dataFiltro, DateRange dateRange, Cli_For cliente, int sequencia, string orderBy, int skip)
        {
            MovimentoEmprestimoDAL db = new MovimentoEmprestimoDAL();
            // The sale's product record may be null. It is created so that the filter lambdas
            // below can reach EmprestimoTotalPendente.
            if (db.tbl.MovimentoVendaDR.Movimento_ProdutoDR == null)
                db.tbl.MovimentoVendaDR.Movimento_ProdutoDR = new Movimento_ProdutoCoreDR();
            var mov = db.tbl.MovimentoVendaDR;
            // Keeps movements of the branch, operation type and client that have a pending loan
            // total above zero and are not Apagado. cliente must not be null.
            db.where = SqlFilter.equal(() => mov.Filial__Codigo) + " AND " +
                       SqlFilter.equal(() => mov.Tipo_Operacao) + " AND " +
                       SqlFilter.equal(() => mov.Cli_For__Ide) + " AND " +
                       SqlFilter.greater(() => mov.Movimento_ProdutoDR.EmprestimoTotalPendente) + " AND " +
                       SqlFilter.notEqual(() => mov.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => mov.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => mov.Tipo_Operacao), SqlDbType.VarChar, tipoOperacao.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => mov.Cli_For__Ide), SqlDbType.UniqueIdentifier, cliente.Ide),
                SqlDbParameter.create(SqlFilter.get(() => mov.Movimento_ProdutoDR.EmprestimoTotalPendente), SqlDbType.Decimal, 0),
                SqlDbParameter.create(SqlFilter.get(() => mov.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            if (sequencia.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => mov.Sequencia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => mov.Sequencia), SqlDbType.Int, sequencia));
            }
            // A null range applies no date filter. Any dataFiltro other than EMISSAO filters by
            // DataAcerto.
            if (dateRange != null)
            {
                if (dataFiltro.Equals(MovimentoEmprestimo.DATA_FILTRO.EMISSAO))
                {
                    db.where += " AND " + SqlFilter.betweenOnlyDate(() => mov.Data, null, "IN", "FN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => mov.Data, "IN"), SqlDbType.DateTime, dateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => mov.Data, "FN"), SqlDbType.DateTime, dateRange.EndDate));
                }
                else
                {
                    db.where += " AND " + SqlFilter.betweenOnlyDate(() => mov.DataAcerto, null, "IN", "FN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => mov.DataAcerto, "IN"), SqlDbType.DateTime, dateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => mov.DataAcerto, "FN"), SqlDbType.DateTime, dateRange.EndDate));
                }
            }
            db.orderby = orderBy.isNotEmpty() ? orderBy : SqlOrderBy.descending(() => mov.Data);
            db.skip = skip;
            // listMovimentoToAcerto is the read that matches these filters on the sale side.
            return db.listMovimentoToAcerto();
        }
        #endregion

        #region medição
        /// <summary>
        /// Validates only the search for a new statement.
        /// </summary>
        public static void validCamposBuscaMedicao(DateRange dateRange, Cli_For cliente, Guid ideMovimentoEmprestimo)
        {
            // An existing statement is found by its id alone.
            if (ideMovimentoEmprestimo.isNotEmpty()) return;
            // Checks run in order: start date, end date, order of the two, then client. For
            // example, end 05/01 with start 10/01 fails on the order check.
            if (dateRange == null || dateRange.StartDate.isDefaultDate())
                throw new ExceptionFP(MovimentoEmprestimoExceptionConstant.DataInicialObrigatoria);
            if (dateRange.EndDate.isDefaultDate())
                throw new ExceptionFP(MovimentoEmprestimoExceptionConstant.DataFinalObrigatoria);
            if (dateRange.EndDate < dateRange.StartDate)
                throw new ExceptionFP("Data final menor que a data inicial.");
            if (cliente == null || cliente.Ide.isEmpty())
                throw new ExceptionFP(MovimentoEmprestimoExceptionConstant.ClienteNaoInformado);
        }

        /// <summary>
        /// The lent items of the client (with any measurement already made of them), or the items
        /// of the statement ideMovimentoEmprestimo.
        /// </summary>
        public static List<Movimento_ProdutoWrapper> listMovimentoProdutoMedicao(Operacao.TIPO tipoOperacao, DateRange dateRange, Cli_For cliente, Guid ideMovimentoEmprestimo, int sequencia)
        {
            MovimentoEmprestimoDAL db = new MovimentoEmprestimoDAL();
            var mp = db.tbl.MovimentoProdutoDR;
            db.select = db.tbl.selectWithMedicaoItem();
            db.join = db.tbl.joinWithMedicaoItem();
            // For a saved statement, only its non-Apagado measurement lines are returned, and the
            // period, client and sequence are ignored.
            if (ideMovimentoEmprestimo.isNotEmpty())
            {
                db.where = SqlFilter.equal(() => db.tbl.MedicaoItemDR.MovimentoEmprestimo__Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.MedicaoItemDR.Status);
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MedicaoItemDR.MovimentoEmprestimo__Ide), SqlDbType.UniqueIdentifier, ideMovimentoEmprestimo),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MedicaoItemDR.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
                };
                return db.listProdutoWrapperMedicao();
            }

            // Items lent up to the end of the period and still out, with the old measurements.
            db.where = SqlFilter.equal(() => mp.MovimentoDR.Filial__Codigo) + " AND " +
                       SqlFilter.equal(() => mp.MovimentoDR.Tipo_Operacao) + " AND " +
                       SqlFilter.equal(() => mp.MovimentoDR.Cli_For__Ide) + " AND " +
                       SqlFilter.lessEqual(() => mp.MovimentoDR.Data) + " AND " +
                       SqlFilter.greater(() => mp.EmprestimoTotalPendente) + " AND " +
                       SqlFilter.notEqual(() => mp.MovimentoDR.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => mp.MovimentoDR.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => mp.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, tipoOperacao.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => mp.MovimentoDR.Cli_For__Ide), SqlDbType.UniqueIdentifier, cliente.Ide),
                SqlDbParameter.create(SqlFilter.get(() => mp.MovimentoDR.Data), SqlDbType.DateTime, dateRange.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => mp.EmprestimoTotalPendente), SqlDbType.Decimal, 0),
                SqlDbParameter.create(SqlFilter.get(() => mp.MovimentoDR.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            if (sequencia.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => mp.MovimentoDR.Sequencia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => mp.MovimentoDR.Sequencia), SqlDbType.Int, sequencia));
            }
            return db.listProdutoWrapperMedicao();
        }

        /// <summary>
        /// The saved lines of an existing statement, one per measurement item.
        /// </summary>
        public static ObservableCollection<Movimento_ProdutoWrapper> ListMedicaoExistente(List<Movimento_ProdutoWrapper> list, DateRange dateRange)
        {
            // Keeps only wrappers that carry a saved measurement item. Because the join can repeat
            // rows, one row per MedicaoItem Ide is kept, sorted by movement sequence and then
            // line.
            return new ObservableCollection<Movimento_ProdutoWrapper>(list
                .Where(i => i.MedicaoItem != null && i.MedicaoItem.Ide.isNotEmpty())
                .GroupBy(i => i.MedicaoItem.Ide).Select(g => g.First())
                .OrderBy(i => i.Movimento.Sequencia).ThenBy(i => i.Movimento_Produto.Linha));
        }

        /// <summary>
        /// A new statement: one line per lent item for the part of the period it was out (from
        /// the later of the period start and the loan date), priced per day at the item's unit
        /// value.
        /// </summary>
        public static ObservableCollection<Movimento_ProdutoWrapper> listMedicao(List<Movimento_ProdutoWrapper> list, DateRange dateRange)
        {
            var result = new ObservableCollection<Movimento_ProdutoWrapper>();
            // The join can repeat a product line once per earlier measurement, so one wrapper per
            // line is kept, in sequence and line order.
            foreach (var item in list.GroupBy(i => i.Movimento_Produto.Ide).Select(g => g.First())
                                     .OrderBy(i => i.Movimento.Sequencia).ThenBy(i => i.Movimento_Produto.Linha))
            {
                // Counting starts at the later of the loan date and the period start, comparing
                // dates only.
                DateTime inicio = item.Movimento.Data.Date > dateRange.StartDate.Date ? item.Movimento.Data.Date : dateRange.StartDate.Date;
                DateTime fim = dateRange.EndDate.Date;
                // Days are counted inclusively. For a period of 01/03 to 10/03 with a loan made on
                // 05/03, inicio is 05/03, (10/03 − 05/03).Days is 5, plus 1 gives 6. Math.Max
                // keeps a negative count at 0.
                var medicao = new MedicaoItem
                {
                    MovimentoProduto__Ide = item.Movimento_Produto.Ide,
                    DataInicial = inicio,
                    DataFinal = fim,
                    Periodo = inicio.ToString("dd/MM/yyyy") + " a " + fim.ToString("dd/MM/yyyy"),
                    Dias = Math.Max((fim - inicio).Days + 1, 0),
                    Qtde = item.Movimento_Produto.getQtdeForAcerto,
                    ValorUnitario = item.Movimento_Produto.Valor_Final_Unitario
                };
                // Total is Qtde × Dias × ValorUnitario rounded to 2 places. For example, 2 units
                // for 6 days at 1.50 gives 18.00.
                medicao.ValorTotal = (medicao.Qtde * medicao.Dias * medicao.ValorUnitario).getRound(2);
                item.MedicaoItem = medicao;
                // Each line gets a fresh, empty statement.
                item.MovimentoEmprestimo = new MovimentoEmprestimo();
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// obj is passed by ref and gets Tipo MEDICAO only after every check passes, so call this
        /// before saving.
        /// </summary>
        public static void validMedicao(ref MovimentoEmprestimo obj, Cli_For cliente, List<Movimento_ProdutoWrapper> itens)
        {
            if (cliente == null || cliente.Ide.isEmpty())
                throw new ExceptionFP(MovimentoEmprestimoExceptionConstant.ClienteNaoInformado);
            if (obj.DataInicial.isDefaultDate())
                throw new ExceptionFP(MovimentoEmprestimoExceptionConstant.DataInicialObrigatoria);
            if (obj.DataFinal.isDefaultDate())
                throw new ExceptionFP(MovimentoEmprestimoExceptionConstant.DataFinalObrigatoria);
            if (itens == null || !itens.Any())
                throw new ExceptionFP(MovimentoEmprestimoExceptionConstant.NenhumaMedicaoInformada);
            // Every line goes through the MedicaoItem overload of isValid, and the first invalid
            // line stops the whole statement.
            foreach (MedicaoItem item in itens.Select(i => i.MedicaoItem))
                isValid(item);
            // The discount may equal, but not exceed, the line totals plus OutroValor. Lines of 18
            // and 12 with OutroValor 5 allow a discount of up to 35.
            if (obj.Desconto > itens.Sum(i => i.MedicaoItem.ValorTotal) + obj.OutroValor)
                throw new ExceptionFP(MovimentoEmprestimoExceptionConstant.DescontoMaiorQueTotal);
            obj.Tipo = MovimentoEmprestimo.TIPO.MEDICAO.toInt();
        }

        /// <summary>
        /// Every figure must be positive, so a line with 0 days, a loan made after the period end,
        /// is rejected here.
        /// </summary>
        private static void isValid(MedicaoItem item)
        {
            if (item.MovimentoProduto__Ide.isEmpty()) throw new ExceptionFP(MedicaoExceptionConstant.MovimentoProdutoIde);
            if (item.DataInicial.isDefaultDate()) throw new ExceptionFP(MedicaoExceptionConstant.DataInicialObrigatorio);
            if (item.DataFinal.isDefaultDate()) throw new ExceptionFP(MedicaoExceptionConstant.DataFinalObrigatorio);
            if (item.Qtde <= 0) throw new ExceptionFP(MedicaoExceptionConstant.QuantidadeMaiorQueZero);
            if (item.Dias <= 0) throw new ExceptionFP(MedicaoExceptionConstant.DiasMaiorQueZero);
            if (item.ValorUnitario <= 0) throw new ExceptionFP(MedicaoExceptionConstant.ValorUnitarioMaiorQueZero);
            if (item.ValorTotal <= 0) throw new ExceptionFP(MedicaoExceptionConstant.ValorTotalMaiorQueZero);
        }

        /// <summary>
        /// Saves the statement (numbering a new one) and its measurement lines in one transaction.
        /// </summary>
        public static void saveMedicaoTransaction(ref MovimentoEmprestimo obj, Cli_For cliente, ObservableCollection<Movimento_ProdutoWrapper> itens)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                obj.Ide = obj.Ide.genGuidIfEmpty();
                // A new statement takes the highest existing sequence plus 1, read inside the
                // transaction before the save.
                if (obj.Sequencia.isZero())
                {
                    MovimentoEmprestimoDAL dbSeq = new MovimentoEmprestimoDAL();
                    dbSeq.field = SqlField.onlyField(() => dbSeq.tbl.Sequencia);
                    obj.Sequencia = dbSeq.getLastAll() + 1;
                }
                // save assigns the change date and validates the statement.
                save(obj);
                foreach (MedicaoItem item in itens.Select(i => i.MedicaoItem))
                {
                    // Each line is linked to the statement, stamped, validated again, and then
                    // inserted or updated depending on whether its Ide already exists.
                    item.Ide = item.Ide.genGuidIfEmpty();
                    item.MovimentoEmprestimo__Ide = obj.Ide;
                    item.DataAlteracao = DateTime.Now;
                    isValid(item);
                    MedicaoItemDAL db = new MedicaoItemDAL();
                    db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
                    db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, item.Ide) };
                    if (db.notExists())
                        db.insert(item);
                    else
                        db.update(item);
                }
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion

        #region bridge
        /// <summary>
        /// Every loan movement of the database in use (the server while syncing).
        /// </summary>
        public static List<MovimentoEmprestimo> listAllBridge()
        {
            // Lists with no filter at all, not even on status.
            return new MovimentoEmprestimoDAL().listAll();
        }

        /// <summary>
        /// Writes the server's record locally as it is, keeping its change date.
        /// </summary>
        public static void saveToBridge(MovimentoEmprestimo obj)
        {
            // Unlike save, this generates no Ide and stamps no change date, so the incoming record
            // is written exactly as received.
            isValid(obj);
            MovimentoEmprestimoDAL db = new MovimentoEmprestimoDAL();
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);
        }
        #endregion
    }
}
