/*
 * Holds the business rules for user-written SQL reports: validation, saving and deleting through
 * CustomReportDAL, listing, running the report query with typed parameters, and JSON import and
 * export. The methods are static and share no state. Each one builds a fresh CustomReportDAL, sets
 * its where text and parameter list, then calls one terminal method such as exists, list or get.
 * Rows whose Status equals NaoInformado are treated as deleted, and every read except
 * listAllBridge filters them out. Query parameters are found by listFilterByQuery in the "@"
 * tokens of the SQL, filled in by the user, then passed to listCustom, which validates them and
 * runs the query.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Util.Enumerators;
using Util.Extensions;

namespace BLL {
    /// <summary>
    /// Garanto que o conteudo de todos os métodos estão usando CustomReportDAL.
    /// CustomReportBLL
    /// </summary>
    public class CustomReportBLL {
        /// <summary>
        /// Verifica se o objeto é válido.
        /// </summary>
        /// <param name="obj">obj</param>
        public static void isValid(CustomReport obj) {
            // Checks run in this order and stop at the first failure. The name check queries the
            // database and excludes this Ide, which is why save assigns the Ide before calling
            // isValid.
            if (obj.Ide.isEmpty())
                throw new Util.Exceptions.ExceptionFP("Ide é obrigatório.");
            if (obj.Nome.isEmpty())
                throw new Util.Exceptions.ExceptionFP("O nome do relatório é obrigatório.");
            //exite outro relatório com o mesmo nome
            if (hasExistenteByNome(obj))
                throw new Util.Exceptions.ExceptionFP("O nome do relatório já está sendo utilizado.");
            // Null is tested first, so a missing Report fails with the message instead of throwing
            // on Length.
            if (obj.Report == null || obj.Report.Length.isZero())
                throw new Util.Exceptions.ExceptionFP("O report do relatório é obrigatório.");
            // This check throws a plain Exception rather than ExceptionFP, unlike the checks
            // above.
            isValidComandoSql(obj.ComandoSql);
        }

        /// <summary>
        /// A report that any employee has marked as a favorite cannot be deleted. delTransaction
        /// calls this before it begins its transaction.
        /// </summary>
        public static void isValidDelete(Guid pk) {
            if (FuncionarioRelatorioFavoritoBLL.hasAnyByCustomReport__Ide(pk))
                throw new Util.Exceptions.ExceptionFP("Não é possível remover o relatório pois o mesmo está marcado como favorito.");
        }

        /// <summary>
        /// Verifica a query do comando sql.
        /// </summary>
        /// <param name="sql">sql</param>
        public static void isValidComandoSql(string sql) {
            if (sql.isEmpty())
                throw new Exception("O comando para o relatório é obrigatório.");
            // Whitespace, semicolons, commas, parentheses and SQL comment markers all become
            // spaces before splitting. For example, "SELECT a FROM t;DROP(x)" yields the words
            // SELECT, a, FROM, t, DROP and x. Runs of delimiters leave empty strings in the list.
            var words = Regex.Replace(sql, @"\s|;|,|\(|\)|--|/\*|\*/", " ").Split(' ').ToList();
            // Each word is compared with every entry of CustomReport.Forbidden, ignoring case and
            // accents. The first match throws and names the forbidden entry.
            foreach (var word in words)
                foreach (var forbidden in CustomReport.Forbidden)
                    if (word.equalsIgnoreCaseAccents(forbidden))
                        throw new Exception($"O comando {forbidden} não é pertimido!");
        }

        /// <summary>
        /// An empty Ide means the report has not been saved yet, because save and import are what
        /// assign one.
        /// </summary>
        private static void isValidExport(CustomReport obj) {
            if (obj.Ide.isEmpty())
                throw new Util.Exceptions.ExceptionFP("Grave o relatório antes de exportar.");
        }

        /// <summary>
        /// listCustom runs this before it builds any parameter, so a bad query or a missing
        /// required value never reaches the database.
        /// </summary>
        private static void isValidListCustom(string sql, List<FilterCustomReport> filters) {
            isValidComandoSql(sql);
            isValidFilter(filters);
        }

        /// <summary>
        /// Only a required filter with a null Value fails. An empty string counts as a value and
        /// passes.
        /// </summary>
        public static void isValidFilter(List<FilterCustomReport> filters) {
            foreach (var filter in filters)
                if (filter.Obrigatorio && filter.Value == null)
                    throw new Util.Exceptions.ExceptionFP($"Parâmetro: {filter.Nome} é obrigatório");
        }

        /// <summary>
        /// valida se existe outro relatório com o mesmo nome
        /// </summary>
        /// <param name="obj">obj</param>
        /// <returns>True/False</returns>
        public static bool hasExistenteByNome(CustomReport obj) {
            // True when another active row has the same Nome: the name matches, the Ide differs,
            // and Status is not NaoInformado. Saving a report under its own name therefore passes,
            // and so does reusing the name of a deleted report.
            CustomReportDAL db = new CustomReportDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Nome) + ") AND ("
                       + SqlFilter.notEqual(() => db.tbl.Ide) + ") AND ("
                       + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create( SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create( SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create( SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.NaoInformado.toInt())
            };
            return db.exists();
        }

        /// <summary>
        /// Valida se existe outro registro para as mesmas informações.
        /// </summary>
        /// <param name="obj">obj</param>
        /// <returns>True/False</returns>
        public static bool valNotExists(CustomReport obj) {
            // True only when no row with this Ide exists, whatever its Status. A soft-deleted row
            // with the same Ide is therefore updated rather than inserted.
            CustomReportDAL db = new CustomReportDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create( SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
            };
            return db.notExists();
        }

        /// <summary>
        /// Grava um registro válido.
        /// </summary>
        /// <param name="obj">obj</param>
        public static void save(CustomReport obj) {
            // An Ide is generated only when empty, so edits keep their key and new reports get one
            // before validation and the insert/update choice.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            isValid(obj);
            // While running as the sync bridge, the incoming DataAlteracao is kept instead of
            // being replaced by the local clock.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;
            var db = new CustomReportDAL();
            // Insert or update is decided by whether a row with this Ide exists, not by Id.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Salva em transação.
        /// </summary>
        /// <param name="obj">obj</param>
        public static void saveTransaction(CustomReport obj) {
            try {
                // The transaction begins before the permission check and the log entry, so a
                // failure in save also rolls back the log row.
                DbHelper.get.BeginTransaction();
                if (!Login.get.IsSyncBridge) {
                    // Permission checking and logging happen only outside bridge sync.
                    CommonBLL.valPermissao(Tela.CustomReport, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.CustomReport.logGravou(obj.Ide.ToString()), Tela.CustomReport);
                }
                save(obj);
                DbHelper.get.Commit();
            } catch {
                // Any exception, including a validation failure, rolls back and is rethrown
                // unchanged.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Deleta em uma transação.
        /// </summary>
        public static void delTransaction(Guid pk) {
            try {
                // The favorite check and the permission check run before BeginTransaction.
                isValidDelete(pk);
                CommonBLL.valPermissao(Tela.CustomReport, Tipo.Apagar);
                DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Tela.CustomReport.logApagou(pk.ToString()), Tela.CustomReport);
                //deleta sem ser do modo bridge
                if (!Login.get.BridgeOn) {
                    CustomReportDAL db = new CustomReportDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter> {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                    };
                    db.del();
                } //ou deleta alterando o status para excluido
                else {
                    // get skips rows already marked NaoInformado.
                    CustomReport entity = get(pk);
                    entity.Status = Registro.Status.NaoInformado.toInt();
                    // save runs the full isValid again, including the name and SQL checks, before
                    // the status change is stored.
                    save(entity);
                }
                DbHelper.get.Commit();
            } catch (Exception) {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Deleta todas as informações.
        /// </summary>
        public static void delAll() {
            // Removes every row whatever its Status, with no permission check, log entry or
            // transaction of its own.
            CustomReportDAL db = new CustomReportDAL();
            db.delAll();
        }

        /// <summary>
        /// Retorna o objeto a partir da pk.
        /// </summary>
        /// <param name="pk">pk</param>
        /// <returns>Objeto</returns>
        public static CustomReport get(Guid pk) {
            // Returns only an active row; a soft-deleted Ide is not found here.
            CustomReportDAL db = new CustomReportDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND ("
                       + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create( SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create( SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.NaoInformado.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// Retorna os registros de forma assíncrona.
        /// </summary>
        /// <param name="search_criteria"></param>
        /// <param name="order_by"></param>
        /// <param name="skip">skip</param>
        /// <param name="take">take</param>
        /// <returns>Lista do objeto</returns>
        public static async Task<List<CustomReport>> listAsync(string search_criteria, string order_by, int skip, int take) {
            CustomReportDAL db = new CustomReportDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            // A non-empty order_by string is used as given. Otherwise the list is sorted ascending
            // by Nome.
            db.orderby = !string.IsNullOrEmpty(order_by) ? order_by : SqlOrderBy.ascending(() => db.tbl.Nome) ?? "";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create( SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.NaoInformado.toInt())
            };
            // A leading "*" switches to a multi-term search. For example, "*ven*mes" is uppercased
            // to "*VEN*MES", the first "*" is dropped, and it splits into VEN and MES for likeAll.
            // Any other text is a prefix match: "Ven" becomes a Nome parameter of "Ven%".
            if (!string.IsNullOrEmpty(search_criteria))
                if (search_criteria.Substring(0, 1).Equals("*")) {
                    // Substring(0, 1) above cannot fail, because the empty check runs first.
                    var filtros = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND (" + SqlFilter.likeAll(() => db.tbl.Nome, filtros, true, null, "", null, true) + ")";
                } else {
                    db.where += " AND (" + SqlFilter.like(() => db.tbl.Nome) + ")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, search_criteria + "%"));
                }
            db.skip = skip;
            db.take = take;
            // skip and take are applied by the DAL pagination call. Status and search filters
            // limit the rows before paging.
            return db.listOrderByPagination();
        }

        /// <summary>
        /// Lista o objeto.
        /// </summary>
        /// <returns>Objeto</returns>
        public static List<CustomReport> listAll() {
            CustomReportDAL db = new CustomReportDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create( SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.NaoInformado.toInt())
            };
            return db.list();
        }

        /// <summary>
        /// Lista por lista de Ides.
        /// </summary>
        /// <param name="ides">ides</param>
        /// <returns>Lista do objeto</returns>
        public static List<CustomReport> listByListIde(List<Guid> ides) {
            List<CustomReport> list = new List<CustomReport>();
            // An empty id list returns an empty list without touching the database.
            if (ides.Any()) {
                CustomReportDAL db = new CustomReportDAL();
                // The select list is set explicitly to all fields of the table.
                db.select = db.tbl.allFields() ?? "";
                db.where = SqlFilter.inForGuid(() => db.tbl.Ide, ides) + " AND "
                           + SqlFilter.notEqual(() => db.tbl.Status);
                db.param = new List<SqlParameter> {
                   SqlDbParameter.create( SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.NaoInformado.toInt())
                };
                list = db.list();
            }
            return list;
        }

        /// <summary>
        /// Lista os registros alterados no período de sincronização do modo bridge.
        /// </summary>
        /// <returns>Objeto</returns>
        public static List<CustomReport> listAllBridge() {
            CustomReportDAL db = new CustomReportDAL();
            // There is no Status filter here, so soft-deleted rows are included. Their deletion
            // reaches the other side through the bridge range from StartDate to EndDate.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create( SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create( SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        /// <summary>
        /// Lita um data table default para custom reports.
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable listCustom(string sql, List<FilterCustomReport> filters) {
            // Validation throws before any parameter is built or any SQL is run.
            isValidListCustom(sql, filters);
            DataTable t = new DataTable();
            CustomReportDAL db = new CustomReportDAL();
            foreach (var filter in filters) {
                SqlDbType type;
                // Int, ComboBox and SearchControl filters are sent as Int. Date, DateTime, Decimal
                // and Bool each map to their own SQL type. An id-type filter becomes
                // UniqueIdentifier only when it has a value; with a null value it falls through to
                // VarChar, like every remaining type.
                if (filter.Tipo.Equals(FilterCustomReport.TipoParametro.Int) || filter.Tipo.Equals(FilterCustomReport.TipoParametro.ComboBox) || filter.Tipo.Equals(FilterCustomReport.TipoParametro.SearchControl))
                    type = SqlDbType.Int;
                else if (filter.Tipo.Equals(FilterCustomReport.TipoParametro.Date))
                    type = SqlDbType.Date;
                else if (filter.Tipo.Equals(FilterCustomReport.TipoParametro.DateTime))
                    type = SqlDbType.DateTime;
                else if (filter.Tipo.Equals(FilterCustomReport.TipoParametro.Decimal))
                    type = SqlDbType.Decimal;
                else if (filter.Tipo.Equals(FilterCustomReport.TipoParametro.Bool))
                    type = SqlDbType.Bit;
                else if (FilterCustomReport.tiposParametroIde().Contains(filter.Tipo) && filter.Value != null)
                    type = SqlDbType.UniqueIdentifier;
                else
                    type = SqlDbType.VarChar;
                // Each parameter is named by filter.Nome. A null value is sent as DBNull, so an
                // optional parameter is still defined when the query references it.
                db.param.Add(SqlDbParameter.create(filter.Nome, type, filter.Value ?? DBNull.Value));
            }
            // The user SQL runs as written with the collected parameters, and the returned reader
            // is loaded into the DataTable.
            t.Load(db.executeQuery(sql));
            return t;
        }

        /// <summary>
        /// Tira o xls.
        /// </summary>
        /// <param name="fileName">Nome do arquivo</param>
        /// <param name="tableView">Tabela</param>
        /// <returns>Retorna se o arquivo xls foi gerado</returns>
        public static bool callExportXls(string fileName, TableView tableView) {
            // When the dialog returns an empty path, nothing is exported and the method returns
            // false.
            string fileNameWithPath = CommonBLL.saveFileDialog(fileName, "xls");
            if (fileNameWithPath.isNotEmpty())
                tableView.ExportToXls(fileNameWithPath);
            return fileNameWithPath.isNotEmpty();
        }

        /// <summary>
        /// Exporta relatório
        /// </summary>
        /// <param name="obj">Entity.CustomReport</param>
        /// <returns>Retorna se o arquivo do relatório foi gerado</returns>
        public static bool exportReport(CustomReport obj) {
            isValidExport(obj);
            // The dialog is offered with the report name and CustomReport.FileExtension.
            string fileNameWithPath = CommonBLL.saveFileDialog(obj.Nome, CustomReport.FileExtension);
            if (fileNameWithPath.isNotEmpty()) {
                // The whole entity is written as JSON with Newtonsoft JsonSerializer, and
                // File.CreateText replaces any existing file at that path. The using block closes
                // the file before the method returns.
                using (StreamWriter file = File.CreateText(fileNameWithPath)) {
                    var serializer = new Newtonsoft.Json.JsonSerializer();
                    serializer.Serialize(file, obj);
                }
            }
            return fileNameWithPath.isNotEmpty();
        }

        /// <summary>
        /// Importa relatório
        /// </summary>
        /// <param name="caminho">Caminho</param>
        /// <returns>Retorna o CustomReport</returns>
        public static CustomReport import(string caminho) {
            CustomReport obj = new CustomReport();
            // Reads the file that exportReport writes and deserializes it back into a
            // CustomReport.
            using (StreamReader file = File.OpenText(caminho)) {
                var serializer = new Newtonsoft.Json.JsonSerializer();
                obj = (CustomReport)serializer.Deserialize(file, typeof(CustomReport));
            }
            // A fresh Ide and an Id of 0 mean a later save inserts a new row instead of
            // overwriting the exported report. The name must still be unique when that save runs.
            obj.Ide = Guid.NewGuid(); // Gerar um novo Ide para a importação
            obj.Id = 0;
            return obj;
        }

        public static void formatCaseAllowedCommands(DevExpress.Xpf.Editors.TextEdit txtComandoSql) {
            // The caret position is stored because assigning Text below moves the caret. It is
            // restored at the end either way.
            int initialCursorPosition = txtComandoSql.SelectionStart;
            // Only the text before the character just left of the caret is used, so the character
            // just typed is excluded. For example, "select " with the caret at 7 gives "select",
            // whose last word is "select". Tabs and line breaks count as spaces.
            var lastWord = Regex.Replace(txtComandoSql.Text.Substring(0, txtComandoSql.SelectionStart - 1), @"\t|\n|\r", " ").Split(' ').Last();
            // Only words found in CustomReport.Allowed, compared in upper case, are rewritten.
            if (CustomReport.Allowed.Contains(lastWord.ToUpper())) {
                // The last occurrence of the word in DisplayText is replaced by its uppercase
                // form, and the rest of the text is kept.
                txtComandoSql.Text = txtComandoSql.DisplayText.Substring(0, txtComandoSql.DisplayText.LastIndexOf(lastWord))
                                     + lastWord.ToUpper()
                                     + txtComandoSql.DisplayText.Substring(txtComandoSql.DisplayText.LastIndexOf(lastWord) + lastWord.Length);
                txtComandoSql.Select(txtComandoSql.Text.Length, 0);
            }
            txtComandoSql.SelectionStart = initialCursorPosition;
        }

        public static List<FilterCustomReport> listFilterByQuery(string query) {
            List<FilterCustomReport> lista = new List<FilterCustomReport>();
            // Tokens come from CustomReport.sqlFormatter split on spaces. Only tokens starting
            // with "@" are kept, and repeats are removed by exact text.
            foreach (var item in CustomReport.sqlFormatter(query).Split(' ').Where(i => i.StartsWith("@")).ToList().Distinct()) {
                FilterCustomReport filter = new FilterCustomReport() {
                    Obrigatorio = !item.StartsWith(string.Format("@{0}", FilterCustomReport.OptionalParam)),
                    Nome = item.ToUpper(),
                    Label = formatFilterNome(item)
                };
                // The text after "#" is uppercased and converted to a TipoParametro value. A token
                // without "#" becomes String.
                if (item.Contains("#"))
                    filter.Tipo = item.Substring(item.IndexOf("#") + 1).ToUpper().toEnumValue<FilterCustomReport.TipoParametro>();
                else
                    filter.Tipo = FilterCustomReport.TipoParametro.String;
                lista.Add(filter);
            }
            return lista;
        }

        /// <summary> Recebe o nome do filtro e retorna formatado para ser exibido no label </summary>
        /// <param name="nome"> Recebe o nome do filtro </param>
        /// <returns> Retorna o nome do filtro formatado </returns>
        /// <example> _Valor_Venda#Int retornara Valor Venda </example>
        private static string formatFilterNome(string nome) {
            // Formata o nome
            // Substitui o @ e o indicador de parametro opcional por "" e _ por " "
            // Coloca todas as letras em maiúsculo
            nome = nome.Replace("@", "")
                .Replace(FilterCustomReport.OptionalParam.ToString(), "")
                .Replace("_", " ")
                .ToUpper();

            // Caso tiver # é para identificar o tipo do filtro, neste caso, remove a parte do texto com #TIPO do nome
            return nome.Contains("#") ? nome.Substring(0, nome.IndexOf("#")) : nome;
        }
    }
}
