/*
 * Holds the business rules for payment forms (FormaPagamento): validating them, saving and
 * deleting them, querying them and preparing them for the receiving screen. Each query method
 * creates its own FormaPagamentoDAL and sets its select, join, where and param members before
 * calling one query method on it. Every parameter's name comes from SqlFilter.get on the same
 * column the filter uses. Saving runs in a fixed order: generate the Ide, validate, stamp
 * DataAlteracao, then insert or update the header and finally the parcelas. Deletion and the
 * logged save share the DbHelper.get transaction and roll it back on any exception. The tile
 * helpers change the FormaPagamento objects they receive rather than copying them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using DAL;
using DAL.DataRecords;
using DAL.Repositorys;
using Entity;
using Util.Extensions;
using Util.Exceptions;
using System.Data.SqlClient;
using DALCore.Databases;
using Util.Enumerators;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    /// <summary>
    /// Every member is static, so the class keeps no per-instance state.
    /// </summary>
    public class FormaPagamentoBLL
    {
        private static Forma_PagamentoRepository db = new Forma_PagamentoRepository();

        /// <summary>
        /// Runs the rules in order and throws an ExceptionFP carrying the first failing rule's
        /// message. It only reads obj, but it can query the database through
        /// verifyCodigoIntegracao.
        /// </summary>
        public static void isValid(FormaPagamento obj)
        {
            if (obj.Descricao.isEmpty())
                throw new ExceptionFP("Descrição é obrigatória");
            if (obj.UtilizarEm.isEmpty())
                throw new ExceptionFP("Utilizar Em é obrigatório");
            if (obj.Tipo.isZero())
                throw new ExceptionFP("Tipo é obrigatório");
            // The limit is inclusive: 9999 passes and 10000 fails.
            if (obj.DividirEm > 9999)
                throw new ExceptionFP("Campo \"Dividir em\" excede o tamanho máximo.");
            if (obj.isCheque() && obj.Banco__Codigo.isZero())
                throw new ExceptionFP("Banco obrigatório no tipo cheque.");
            // A carteira is needed only for parcelado forms whose TipoParcelamento equals the
            // description text of the BOLETO account type.
            if (obj.isParcelado() && obj.TipoParcelamento.Equals(Entity.Financeiro_Conta.TIPO_CONTA.BOLETO.toStringDescription()) && obj.ContaBancariaCarteira__Ide.isEmpty())
                throw new ExceptionFP("Carteira é obrigatória no tipo boleta.");
            if (obj.isParcelado() && obj.TipoParcelamento.isEmpty())
                throw new ExceptionFP("Tipo de parcelamento obrigatório no tipo Parcelado.");
            // DiaBase is checked only for cheque or parcelado forms whose interval type is DIA.
            // The accepted range is 1 to 31 inclusive.
            if (obj.isChequeOrParcelado() &&
                obj.TipoIntervalo.Equals(FormaPagamento.TIPO_INTERVALO.DIA.toStringDescription()))
            {
                if (obj.DiaBase.isLessThanEqualToZero())
                    throw new ExceptionFP("O dia base tem que ser maior que 0.");
                if (obj.DiaBase > 31)
                    throw new ExceptionFP("O dia base tem que ser menor que 31.");
            }
            if (obj.isContaBancaria() && obj.ContaBancaria__Ide.isEmpty())
                throw new ExceptionFP("Conta corrente obrigatória no tipo Conta Bancária.");
            if (obj.SelfSendCfe && obj.SelfSendNfce)
                throw new ExceptionFP("Não é possível selecionar ambas as opções de envio automático de CF-e e NFC-e");
            if (obj.UsarComoEntrada && obj.ComEntradaObrigatoria)
                throw new ExceptionFP("Não pode marcar forma como Usar como entrada e Obrigar entrada.");
            // A form used as an entry must be a single payment, so ParcelaQtdeMax and DividirEm
            // must both be at most 1.
            if (obj.UsarComoEntrada && (obj.ParcelaQtdeMax > 1 || obj.DividirEm > 1))
                throw new ExceptionFP("Forma marcada como entrada não pode permitir parcelar.");
            // Together with the rule on the 99% cap, EntradaPercMinimo must be 0 when entry is not
            // required and between 0 and 99 when it is.
            if (!obj.ComEntradaObrigatoria&&obj.EntradaPercMinimo.isGreaterThanZero())
                throw new ExceptionFP("Não permite % mínimo de entrada sem entrada obrigatória.");
            if (obj.EntradaPercMinimo.isLessThanZero())
                throw new ExceptionFP("Percentual mínimo não pode ser negativo.");
            if (obj.ValorMinimoAceito.isLessThanZero())
                throw new ExceptionFP("Valor mínimo aceito não pode ser negativo.");
            if (obj.isCheque() && obj.UsarComoEntrada && obj.ParcelaQtdeMax > 1)
                throw new ExceptionFP("Cheque com entrada não pode parcelar.");
            // A required entry is allowed only for cheque or parcelado forms.
            if (obj.isNotChequeOrParcelado() && obj.ComEntradaObrigatoria)
                throw new ExceptionFP("Esse tipo de forma não permite entrada obrigatória.");
            if (obj.ComEntradaObrigatoria && obj.EntradaPercMinimo > 99)
                throw new ExceptionFP("Percentual mínimo não pode ser superior a 99%.");
            // When TEF is enabled, at least one TEF copy must be configured.
            if(obj.UtilizarTef && obj.ViasTef.isLessThanEqualToZero())
                throw new ExceptionFP("Número de vías ínválido para o TEF.");
            // An empty Codigo skips the uniqueness query. A non-empty one is checked against the
            // other stored records.
            if (obj.Codigo.isEmpty()) { }
            else if (verifyCodigoIntegracao(obj))
                throw new ExceptionFP("O código da integração deve ser único para cada forma de pagamento.");
            // The parcela rules below are skipped when Login reports a sync bridge, so records
            // saved in that mode are not checked against their active parcelas.
            if (Login.get.isNotSyncBridge())
            {
                // For an entry form, every active parcela must have the DINHEIRO interest type.
                if (obj.UsarComoEntrada && obj.ParcelaOnlyAtivo.Any(i => !i.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.DINHEIRO.toInt())))
                    throw new ExceptionFP("Forma marcada como entrada não pode permitir Juros ou Desconto.");
                if (!obj.ParcelaOnlyAtivo.Any())
                    throw new ExceptionFP("Parcela é obrigatório");
                // A percentage discount must stay below 100: 99.99 passes and 100 fails.
                if (obj.ParcelaOnlyAtivo.Any(i =>
                    i.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.DESCONTO_PERCENTUAL.toInt()) &&
                    i.JurosPerc >= 100))
                    throw new ExceptionFP("Parcela com desconto superior a 99,99%");
            }
        }

        /// <summary>
        /// Returns true when another record that is not marked Excluido already has the same
        /// Codigo. Excluding obj.Ide lets a record keep its own code when it is updated, so obj.Ide
        /// must already be set.
        /// </summary>
        public static bool verifyCodigoIntegracao(FormaPagamento obj)
        {
            var db = new FormaPagamentoDAL();
            // The line breaks inside the verbatim strings become whitespace in the SQL text. The
            // three conditions are joined with AND.
            db.where = SqlFilter.equal(() => db.tbl.Codigo)+ @" AND
                          "+SqlFilter.notEqual(()=>db.tbl.Ide)+ @" AND
                          "+SqlFilter.notEqual(()=>db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Codigo), System.Data.SqlDbType.VarChar, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };
            return db.exists();
        }

        /// <summary>
        /// Returns true when no row has obj.Ide. saveOnlyFormaPagamento uses this to choose between
        /// insert and update.
        /// </summary>
        public static bool valNotExists(FormaPagamento obj)
        {
            var db = new FormaPagamentoDAL();
            db.where = "(" + SqlFilter.equal(()=>db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            };
            return db.notExists();
        }

        /// <summary>
        /// Writes the header first and then the parcelas. If validation throws, no parcela is
        /// written. This method opens no transaction itself; saveAndValidePermissaoLogTransaction
        /// supplies one.
        /// </summary>
        public static void save(FormaPagamento obj)
        {
            saveOnlyFormaPagamento(obj);
            FormaPagamentoParcelaBLL.saveByFormaPagamento(obj);
        }

        public static void saveOnlyFormaPagamento(FormaPagamento obj)
        {
            // The Ide is generated before validation so the uniqueness query excludes the record's
            // final key, and so the existence check below looks up the same key.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            isValid(obj);
            // DataAlteracao is stamped only outside sync bridge mode. listAllBridge selects rows
            // by this column, so saves made in that mode keep whatever DataAlteracao the object
            // already carries.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            var db = new FormaPagamentoDAL();
            // The insert-or-update decision costs one extra query per save.
            if (valNotExists(obj))
                db.insert(obj);
            else db.update(obj);
        }

        /// <summary>
        /// Checks the permission, then saves and writes the log inside one transaction. Any
        /// exception rolls back and is rethrown unchanged.
        /// </summary>
        public static void saveAndValidePermissaoLogTransaction(FormaPagamento obj)
        {
            try
            {
                CommonBLL.valPermissao(Tela.Forma_Pagamento, Tipo.Gravar);
                DbHelper.get.BeginTransaction();
                save(obj);
                // The log entry is written inside the same transaction, so a rollback also
                // discards it.
                LogBLL.save(Tipo.Gravar, Tela.Forma_Pagamento.logGravou(obj.Ide.ToString()), Tela.Forma_Pagamento);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Validates usage and permission, then removes the record inside a transaction. With
        /// BridgeOn false the row is deleted outright. Otherwise the record is reloaded, its Status
        /// is set to Excluido and it is saved again, which also updates DataAlteracao when not in
        /// sync bridge mode.
        /// </summary>
        public static void del(Guid pk)
        {
            try
            {
                var db = new FormaPagamentoDAL();
                isValidDelete(pk);
                CommonBLL.valPermissao(Tela.Forma_Pagamento, Tipo.Apagar);
                DbHelper.get.BeginTransaction();
                // The log is written before the removal, but both commit or roll back together.
                LogBLL.save(Tipo.Apagar, Tela.Forma_Pagamento.logApagou(pk.ToString()), Tela.Forma_Pagamento);

                if(Login.get.BridgeOn==false)
                {
                    db.where = "("+SqlFilter.equalOnlyField(() => db.tbl.Ide)+")";
                    db.param = new List<SqlParameter>
                    {
                        SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk)
                    };
                    db.del();
                }
                else
                {
                    // The soft delete goes through saveOnlyFormaPagamento, so isValid runs again:
                    // a record that fails the current rules cannot be marked as deleted and the
                    // transaction rolls back. Only the header is saved; the parcelas are left as
                    // they are.
                    var obj = get(pk);
                    obj.Status = Registro.Status.Excluido.toInt();
                    saveOnlyFormaPagamento(obj);
                }
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }

        }

        /// <summary>
        /// Removes every row through the DAL, with no permission check, log or transaction in this
        /// method.
        /// </summary>
        public static void delAll()
        {
            new FormaPagamentoDAL().delAll();
        }

        /// <summary>
        /// Passing true for inativo includes inactive forms. Rows marked Excluido are still
        /// filtered out by createDal, and the parcelas are not loaded.
        /// </summary>
        public static List<FormaPagamento> listAll(string searchDescricao)
        {
            return listJoin(searchDescricao, true);
        }

        /// <summary>
        /// Returns only active forms. filtrarTef true further keeps only forms with UtilizarTef
        /// set.
        /// </summary>
        public static List<FormaPagamento> listOnlyAtivo(string searchDescricao, bool filtrarTef)
        {
            return listJoin(searchDescricao, false,filtrarTef);
        }

        /// <summary>
        /// Returns active forms with their parcelas loaded through a single batch query.
        /// </summary>
        public static List<FormaPagamento> listAllOnlyAtivo()
        {
            return fill(listJoin(string.Empty, false));
        }

        /// <summary>
        /// Drops the forms for which isDinheiroComJurosOuDesconto holds on the first active
        /// parcela. A form with no active parcela passes null to that check.
        /// </summary>
        public static List<FormaPagamento> listAllOnlyAtivoAndNotDinheiroComDescontoJuro()
        {
            return listAllOnlyAtivo().Where(i =>
                !i.isDinheiroComJurosOuDesconto(i.ParcelaOnlyAtivo.FirstOrDefault()))
                                      .ToList();
        }

        /// <summary>
        /// Keeps forms whose behaviour is Normal and that have at least one active parcela of the
        /// DINHEIRO interest type. Client-credit forms are dropped only when they also ask for a
        /// client.
        /// </summary>
        public static List<FormaPagamento> listAllForGourmetFormaPagamento()
        {
            return listAllOnlyAtivo().Where(i =>
                i.Comportamento.Equals(FormaPagamento.COMPORTAMENTO.Normal.toInt()) &&
                i.ParcelaOnlyAtivo.Any(j => j.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.DINHEIRO.toInt())) &&
                (!i.isCreditoCliente() || !i.SolicitarCliente)
                                      ).ToList();
        }

        /// <summary>
        /// Returns true when a configuration entry's value equals this Ide as text. isValidDelete
        /// uses this to block deletion.
        /// </summary>
        public static bool isValidInativarFP(Guid ide)
        {
            return ConfiguracaoBLL.valExistsByValor(ide.ToString());
        }

        /// <summary>
        /// Checks use in a movimento first, then use in the configuration, and throws on the first
        /// match.
        /// </summary>
        public static void isValidDelete(Guid guid)
        {
            if(BLL.Movimento_FinanceiroBLL.verifyFormaPgtoEmUso(guid, true))
                throw new ExceptionFP("A forma de pagamento já é utilizada em um movimento.");

            if(FormaPagamentoBLL.isValidInativarFP(guid))
                throw new ExceptionFP("A forma de pagamento é utilizada na configuração do PDV");
        }

        public static FormaPagamento fill(FormaPagamento obj)
        {
            obj.Parcela = FormaPagamentoParcelaBLL.listByFormaPagamento(obj.Ide);
            return obj;
        }

        /// <summary>
        /// Loads the parcelas of all forms with one query, then assigns each form its own parcelas
        /// ordered by Parcela number. The in-memory matching scans the whole parcela list once per
        /// form.
        /// </summary>
        public static List<FormaPagamento> fill(List<FormaPagamento> lo)
        {
            var loParcela = FormaPagamentoParcelaBLL.listByFormaPagamento(lo.Select(i => i.Ide).ToList());
            foreach (var obj in lo)
            {
                obj.Parcela = loParcela.Where(i => i.FormaPagamento__Ide.Equals(obj.Ide)).OrderBy(i => i.Parcela).ToList();
            }
            return lo;
        }

        /// <summary>
        /// Loads one form by Ide with the default select and join, then attaches its parcelas. No
        /// Status filter is applied, so a soft-deleted record is still returned.
        /// </summary>
        public static FormaPagamento get(Guid ide)
        {
            var db = new FormaPagamentoDAL();
            db.select = db.tbl.selectDefault();
            db.join = db.tbl.joinDefault();
            // The ?? "" keeps where a string even if the filter builder returns null.
            db.where = SqlFilter.equal(() => db.tbl.Ide) ?? "";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ide)
            };
            return fill(db.getJoin());
        }

        /// <summary>
        /// Same loading path as get, but filtered by Codigo as VarChar, with no Status or Inativo
        /// filter.
        /// </summary>
        public static FormaPagamento getCodigoIntegracao(string codigo)
        {
            var db = new FormaPagamentoDAL();
            db.select = db.tbl.selectDefault();
            db.join = db.tbl.joinDefault();
            db.where = SqlFilter.equal(() => db.tbl.Codigo) ?? "";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Codigo), System.Data.SqlDbType.VarChar, codigo),
            };
            return fill(db.getJoin());
        }
        
        /// <summary>
        /// Returns the rows whose DataAlteracao lies within BridgeBLL.DateRangeToSync. The IN and
        /// FN suffixes give the start and end parameters distinct names. There is no Status filter,
        /// so rows marked Excluido are included, and the parcelas are not loaded.
        /// </summary>
        public static List<FormaPagamento> listAllBridge()
        {
            var db = new FormaPagamentoDAL();
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao,"IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao,"FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        /// <summary>
        /// The ButtonItem carries the form itself along with its Ide, Descricao, Shortcut and image
        /// URI.
        /// </summary>
        public static ButtonItem convertFormaToButtonItem(FormaPagamento formaPagamento)
        {
            return new ButtonItem(formaPagamento.Ide, formaPagamento.Descricao, formaPagamento.Shortcut, formaPagamento.getUriImagemTipo, formaPagamento);
        }

        public static ButtonItem getFormaAndConvertToButtonItem(Guid ideFormaPagamento)
        {
            return convertFormaToButtonItem(get(ideFormaPagamento));
        }

        /// <summary>
        /// Builds the listing query: it always excludes Excluido and orders by Descricao, then ANDs
        /// in the search, active and TEF conditions. Each condition adds its matching parameter to
        /// db.param.
        /// </summary>
        private static FormaPagamentoDAL createDal(string searchCriteria, bool inativo, bool filtrarTef)
        {
            var db = new FormaPagamentoDAL();
            db.select = db.tbl.selectDefault();
            db.join = db.tbl.joinDefault();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Descricao) ?? "";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            if (searchCriteria.isNotEmpty())
            {
                
                
                // A leading "*" switches to multi-word matching. For example, "*cart*cred" is
                // uppercased, the star is dropped and the rest is split into ["CART","CRED"] for
                // likeAll. Any other text is a prefix match: "Din" becomes the parameter "Din%".
                if (searchCriteria.Substring(0, 1).Equals("*"))
                {
                    var loWords = (searchCriteria.ToUpper().Substring(1)).Split('*').ToList();

                    db.where = db.where + " AND (" +  SqlFilter.likeAll(()=>db.tbl.Descricao, loWords,true) + ")";
                }
                else
                {
                    db.where = db.where + " AND (" + SqlFilter.like(() => db.tbl.Descricao) + ")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Descricao), System.Data.SqlDbType.VarChar, searchCriteria + "%"));
                }
            }
            // Despite its name, inativo true means "include inactive"; false adds Inativo = false.
            if (!inativo)
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.Inativo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Inativo), System.Data.SqlDbType.Bit, false));
            }

            if (filtrarTef)
            {
                db.where = db.where + " AND " + SqlFilter.equal(() => db.tbl.UtilizarTef);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.UtilizarTef), System.Data.SqlDbType.Bit, true));
            }
            return db;
        }

        /// <summary>
        /// filtrarTef defaults to false, so callers that omit it get forms with and without TEF.
        /// </summary>
        public static List<FormaPagamento> listJoin(string searchCriteria, bool inativo, bool filtrarTef = false)
        {
            return createDal(searchCriteria, inativo, filtrarTef).listJoinOrderBy();
        }

        /// <summary>
        /// Returns true when any row, whatever its Status, references this carteira.
        /// </summary>
        public static bool valExisteFormaByCarteira(Guid pk)
        {
            var db = new FormaPagamentoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.ContaBancariaCarteira__Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ContaBancariaCarteira__Ide), System.Data.SqlDbType.UniqueIdentifier, pk)
            };
            return db.exists();
        }

        /// <summary>
        /// Links forms to a bank account through their carteira: it LEFT-joins the carteira table
        /// and tests the carteira's ContaBancaria__Ide, not the form's own ContaBancaria__Ide.
        /// </summary>
        public static bool valExisteFormaByContaBancaria(Guid ideContaBancaria)
        {
            var db = new FormaPagamentoDAL();
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT,
                                    db.tbl.ContaBancariaCarteiraDR.TABLE_ALIAS,
                                    () => db.tbl.ContaBancariaCarteira__Ide,
                                    () => db.tbl.ContaBancariaCarteiraDR.Ide,
                                    db.tbl.TABLE_ALIAS) ?? "";
            db.where = "(" + SqlFilter.equal(() => db.tbl.ContaBancariaCarteiraDR.ContaBancaria__Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ContaBancariaCarteiraDR.ContaBancaria__Ide), System.Data.SqlDbType.UniqueIdentifier, ideContaBancaria)
            };
            return  db.existsJoin();
        }

        /// <summary>
        /// When the form sets a price table, every entrada/saída product of the movimento must use
        /// that table. A ValorMinimoAceito of zero disables the minimum check. For example, with a
        /// minimum of 50 a payment of 49.99 throws, and the message shows the minimum formatted
        /// with n2.
        /// </summary>
        public static void isValidRecebimento(FormaPagamento formaPagamento, Movimento movimento, decimal valorReceber)
        {
            if (formaPagamento.TabelaPreco__Ide.isNotEmpty() && movimento.ProdutosOnlyEntradaSaida.Any(i => !i.Tabela_Preco__Ide.Equals(formaPagamento.TabelaPreco__Ide)))
                throw new ExceptionFP("Movimento possui produtos em tabela não permitida nessa forma.");

            if (formaPagamento.ValorMinimoAceito.isGreaterThanZero() &&
                formaPagamento.ValorMinimoAceito > valorReceber
                )
                throw new ExceptionFP("Abaixo do valor mínimo: " +
                                      formaPagamento.ValorMinimoAceito.ToString("n2"));
        }

        /// <summary>
        /// Sets both the condition value and the remaining sale value to the same amount on every
        /// form in the list.
        /// </summary>
        public static void fillValorCondicao(List<FormaPagamento> lo, decimal valorReceber)
        {
            foreach (var obj in lo)
            {
                obj.ValorCondicao = valorReceber;
                obj.ValorRestanteVendaCondicao = valorReceber;
            }
        }

        /// <summary>
        /// Returns a new list holding the same, now modified, objects. TotalForma uses the current
        /// culture's n2 format; for example, 1234.5 becomes "1,234.50" under en-US.
        /// </summary>
        public static List<FormaPagamento> createListForTileEntradaInGrid(List<FormaPagamento> lo, decimal valorEntrada, decimal valorRestanteVenda)
        {
            var loForma = new List<FormaPagamento>();
            foreach (var obj in lo)
            {
                obj.ValorCondicao = valorEntrada;
                obj.ValorRestanteVendaCondicao = valorRestanteVenda;
                obj.TotalForma = obj.ValorCondicao.ToString("n2");
                loForma.Add(obj);
            }
            return loForma;
        }

        /// <summary>
        /// Writes each active financeiro's getValor into its form's Shortcut for tile display, then
        /// returns those forms. Entries whose form has an empty Ide are skipped in both passes.
        /// </summary>
        public static List<FormaPagamento> createListForTileFinanceiroLancado(Movimento movimento)
        {
            var loForma = new List<FormaPagamento>();
            foreach (var obj in movimento.FinanceiroOnlyAtivos.Where(i => i.Forma_Pagamento.Ide.isNotEmpty()))
                obj.Forma_Pagamento.Shortcut = obj.getValor;
            loForma.AddRange(movimento.FinanceiroOnlyAtivos.Where(i => i.Forma_Pagamento.Ide.isNotEmpty()).Select(i => i.Forma_Pagamento));
            return loForma;
        }

        /// <summary>
        /// Assigns F1 to F11 to at most eleven forms. cont starts at 1 and the loop stops once it
        /// reaches 12. With more than eleven forms, a "VER MAIS" placeholder on F12 is appended;
        /// for example, 15 forms give 11 tiles plus the placeholder, while exactly 11 forms give 11
        /// tiles and no placeholder.
        /// </summary>
        public static List<FormaPagamento> createListForTileEntrada(List<FormaPagamento> lo, decimal valorEntrada, decimal valorRestanteVenda)
        {
            var loForma = new List<FormaPagamento>();
            var cont = 1;
            foreach (var obj in lo)
            {
                obj.ValorCondicao = valorEntrada;
                obj.ValorRestanteVendaCondicao = valorRestanteVenda;
                obj.TotalForma = obj.ValorCondicao.ToString("n2");
                obj.Shortcut = string.Format("F{0}", cont);
                loForma.Add(obj);
                if (++cont >= 12)
                    break;
            }
            if(lo.Count>11)
                loForma.Add(new FormaPagamento(){TotalForma = "VER MAIS", Shortcut = "F12"});
            return loForma;

        }

        /// <summary>
        /// Builds the payment schedule preview. Cheque or parcelado forms produce one entry per
        /// parcela, each with its own due date. Every other form produces a single entry due today.
        /// </summary>
        public static List<Entity.Movimento_Financeiro> createListMovimentoFinanceiroResumoFormaPagamento(Movimento movimento,FormaPagamento formaPagamento,FormaPagamentoParcela formaPagamentoParcela)
        {
            var loMovimento_Financeiro = new List<Movimento_Financeiro>();
            var valorDemaisParcelas = formaPagamento.getDemaisParcelas(formaPagamentoParcela.getParcelaNotZero);
            if (formaPagamento.isChequeOrParcelado())
            {
                for (int i = 1; i <= formaPagamentoParcela.Parcela; i++)
                {
                    // Only the first installment can differ, and only when entry is not required.
                    // For example, with Parcela 3, installment 1 uses getEntradaOuPrimeiraParcela
                    // and installments 2 and 3 use valorDemaisParcelas.
                    var valor = (i == 1 && !formaPagamento.ComEntradaObrigatoria) 
                                ? formaPagamento.getEntradaOuPrimeiraParcela(formaPagamentoParcela.Parcela) 
                                : valorDemaisParcelas;
                    // The due date comes from the installment index and the client's Dia_Base.
                    var vencimento = formaPagamento.CalculaVencimento(i, movimento.Cli_For.Dia_Base);
                    loMovimento_Financeiro.Add(
                        Movimento_Financeiro.createMovimentoFinanceiroByFormaPagamento(movimento,
                            formaPagamento,
                            formaPagamentoParcela,
                            valor,
                            vencimento,
                            i,
                            formaPagamentoParcela.Parcela,
                            new List<Movimento_Financeiro>()));
                }
            }
            else
            {
                // With a required entry the single entry takes the remaining-installment value;
                // otherwise it takes the final value computed with money and credit taken into
                // account.
                var valor = formaPagamento.ComEntradaObrigatoria 
                            ? valorDemaisParcelas 
                            : formaPagamento.getValorFinalCalculadoConsiderandoDinheiroAndCredito(formaPagamentoParcela.Parcela);

                loMovimento_Financeiro.Add(
                    Movimento_Financeiro.createMovimentoFinanceiroByFormaPagamento(movimento,
                        formaPagamento,
                        formaPagamentoParcela,
                        valor,
                        DateTime.Now.Date,
                        formaPagamentoParcela.Parcela,
                        formaPagamentoParcela.Parcela
                        ,new List<Movimento_Financeiro>()));
            }
            return loMovimento_Financeiro;
        }

        /// <summary>
        /// Keeps active forms that have at least one active parcela marked ImprimirResumoTicket,
        /// sorted by Descricao, and sets both condition values to valorCalculado.
        /// </summary>
        public static List<FormaPagamento> listFormaPagamentoParaImpressao(decimal valorCalculado)
        {
            var lo = listAllOnlyAtivo().Where(i => 
                i.ParcelaOnlyAtivo.Any(j => j.ImprimirResumoTicket)).OrderBy(i => i.Descricao).ToList();
            foreach (var obj in lo)
            {
                obj.ValorCondicao = obj.ValorRestanteVendaCondicao = valorCalculado;
            }

            return lo;
        }

        /// <summary>
        /// Checks run in order: active parcelas, inactive flag, then entry availability. A null
        /// list skips the last check.
        /// </summary>
        public static void isValidForUse(FormaPagamento obj, List<FormaPagamento> loFormaPagamentoAtivas = null)
        {
            if(!obj.ParcelaOnlyAtivo.Any())
                throw new ExceptionFP("Forma de pagamento não configurada corretamente.");
            if (obj.Inativo)
                throw new ExceptionFP("Forma de pagamento está inativa.");
            if(obj.ComEntradaObrigatoria && loFormaPagamentoAtivas!=null && !loFormaPagamentoAtivas.Any(i=>i.UsarComoEntrada))
                throw new ExceptionFP("Sem opção de entrada configurada.");
        }

        /// <summary>
        /// Reads Codigo values bounded by the "min" parameter (0) and the upper parameter ("9999")
        /// and returns one more than getLast yields; for example, if getLast yields 7, the next
        /// code is 8.
        /// </summary>
        public static int nextCodigo()
        {
            var db = new FormaPagamentoDAL();
            db.field = SqlField.tableAndField(()=>db.tbl.Codigo) ?? "";
            db.where = SqlFilter.greater(() => db.tbl.Codigo, "min") + @" AND 
                          " + SqlFilter.less(() => db.tbl.Codigo);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Codigo),  System.Data.SqlDbType.VarChar, "9999"),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Codigo, "min"),  System.Data.SqlDbType.Int, "0")
            };
            return db.getLast() + 1;
        }
    }
}
