/*
 * Applies the business rules for mesa records, covering tables, comandas and entregador entries:
 * validation, saving one number or a numbered range, deletion, lookups, search, open-mesa checks
 * and delivery listings. Each query method builds a new MesaDAL or MovimentoDAL and fills its
 * select, join, where and param members with text from the SqlFilter, SqlField and SqlJoin
 * helpers. The parameters are named with SqlFilter.get on the same field expression, and then one
 * DAL execution method runs the query. Most reads leave out rows whose Status equals
 * Status.Apagado. The range save and del wrap their work in a transaction opened through
 * DbHelper.get, and they commit at the end or roll back and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using System.Linq.Expressions;
using System.Data;
using System.Data.SqlClient;
using Util.Enumerators;
using static Util.Enumerators.Registro;
using DALCore.Databases;
using DAL;
using System.Threading.Tasks;
using DALCore;

namespace BLL
{
    public class MesaBLL
    {
        private static DAL.Repositorys.MesaRepository linq = new DAL.Repositorys.MesaRepository();

        /// <summary>
        /// Throws an ExceptionFP for the first rule that fails, checked in order: the number must
        /// be non-zero, an entregador mesa needs a funcionário, and that funcionário must not be
        /// linked to another live mesa. setMesaReserva, both save overloads and the bridge branch
        /// of del all call this before writing.
        /// </summary>
        public static void isValid(Mesa obj)
        {
            if (obj.Numero.isZero())
                throw new ExceptionFP("Número é obrigatório.");
            if (obj.isEntregador() && obj.Funcionario__Ide.isEmpty())
                throw new ExceptionFP("Obrigatório o preenchimento do funcionário em mesas do tipo Entregador.");
            // The database query runs only for entregador mesas, and it runs before the Status
            // test. A mesa being marked Apagado passes even when another mesa shares its
            // funcionário, so a soft delete is never blocked by this rule.
            if (obj.isEntregador() && valExistsEntregadorAssociado(obj) && !obj.Status.Equals(Status.Apagado.toInt()))
                throw new ExceptionFP("Entregador já cadastrado em outra mesa.");
        }

        /// <summary>
        /// The association lookup in Movimento_MesaBLL runs only when isMesa is true, because of
        /// short-circuit evaluation. Entregador mesas are rejected without any query, and mesas of
        /// any other type pass.
        /// </summary>
        public static void validMesaForOperacoesGourmet(Mesa mesa)
        {
            if ((mesa.isMesa() && Movimento_MesaBLL.returnMesaIfAssociada(mesa).HasComandasAssociadas) || mesa.isEntregador()) //Valida tipo mesa e se mesa selecionada possui associações com comanda
                throw new ExceptionFP("Operação inválida para entregadores ou mesas com associação.");
        }

        /// <summary>
        /// The selection check comes first, so an empty funcionário Ide is reported even when the
        /// edit-mode flag is also false.
        /// </summary>
        public static void validActionsEntregador(Funcionario entregador, bool isValidChangeStatusDelivery)
        {
            if (entregador.Ide.isEmpty())
                throw new ExceptionFP("Selecione ao menos um registro.");
            if (!isValidChangeStatusDelivery)
                throw new ExceptionFP("Não é possível alterar o delivery status de um pedido em modo de edição.");
        }

        /// <summary>
        /// retorna true caso o registro não exista
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool valNotExists(Mesa obj)
        {
            // The where clause has no Status condition, so a mesa already marked Apagado still
            // counts as existing. save relies on this: it updates that row instead of inserting a
            // second row with the same number.
            MesaDAL db = new MesaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Numero) + ")";
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Numero), SqlDbType.Int, obj.Numero)
             };
            return db.notExists();
        }

        /// <summary>
        /// Returns true when some other mesa links to the same funcionário. That mesa must have a
        /// different Ide, a funcionário other than Guid.Empty and a Status other than Apagado. For
        /// example, mesa X and mesa Y both pointing to funcionário F with Y not deleted gives true
        /// while X is being validated. Mesa X alone gives false, because its own Ide is excluded.
        /// </summary>
        public static bool valExistsEntregadorAssociado(Mesa obj)
        {
            MesaDAL db = new MesaDAL();
            // The "Empty" argument goes to both SqlFilter.notEqual and SqlFilter.get. This gives
            // the second condition on Funcionario__Ide its own parameter, which is bound to
            // Guid.Empty below, separate from the one bound to obj.Funcionario__Ide.
            db.where = SqlFilter.equal(() => db.tbl.Funcionario__Ide) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Funcionario__Ide, null, "Empty") + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Ide) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Funcionario__Ide), SqlDbType.UniqueIdentifier, obj.Funcionario__Ide),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Funcionario__Ide, null, "Empty"), SqlDbType.UniqueIdentifier, Guid.Empty),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
             };
            return db.exists();
        }

        /// <summary>
        /// Validates the mesa and always updates it, with no insert path, so the row must already
        /// exist under obj.Ide. When Login.get.IsSyncBridge is set, the Data_Alteracao already on
        /// obj is written unchanged.
        /// </summary>
        public static void setMesaReserva(Mesa obj)
        {
            isValid(obj);
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;
            MesaDAL db = new MesaDAL();
            db.update(obj);
        }

        /// <summary>
        /// Saves one mesa numbered inicio or, in SEQUENCIA mode, one mesa for each number from
        /// inicio to fim, all inside one transaction. Any exception from validation, saving or
        /// logging undoes every row written so far.
        /// </summary>
        public static void save(Mesa obj, Mesa.TIPO_CADASTRO tipo, int inicio = 0, int fim = 0)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                if (tipo == Mesa.TIPO_CADASTRO.SEQUENCIA)
                {
                    // The existing non-deleted mesas in the range are loaded once, before the
                    // loop. For example, inicio 1, fim 5 and a live mesa numbered 3 save numbers
                    // 1, 2, 4 and 5. A deleted mesa is not in this list, so its number is passed
                    // to save, which updates the deleted row with obj's fields.
                    var listMesas = BLL.MesaBLL.list(inicio, fim);
                    // When fim is lower than inicio the loop body never runs, but the log entry
                    // below is still written and the transaction still commits.
                    for (int i = inicio; i <= fim; i++)
                    {
                        obj.Numero = i;
                        // The same obj instance is reused on every pass, so it needs a new Ide
                        // each time. Without it, the second insert would carry the first row's
                        // key.
                        obj.Ide = Guid.NewGuid();
                        if (!listMesas.Any(o => o.Numero.Equals(i)))
                            save(obj);
                    }
                    // A single log entry describes the whole range. It is recorded under
                    // Tela.PermiteCadastrarSequenciaMesas rather than Tela.Mesa.
                    LogBLL.save(Tipo.Gravar, Tela.Mesa.logGravou(string.Format("{0} - Número: {1} até {2}, Limite: {3}, Lugares: {4}, SetorIde: {5}",
                                    (Mesa.TIPO_MESA)obj.Tipo, inicio, fim, obj.Limite, obj.Lugares, obj.SetorIde)), Tela.PermiteCadastrarSequenciaMesas);
                }
                else
                {
                    // In single mode the number to save arrives through inicio, so callers must
                    // pass it there. fim is ignored.
                    obj.Numero = inicio;
                    save(obj);

                    // The two branches log different details. The first records the entregador's
                    // funcionário Ide from obj.Funcionario, and the second records the limit,
                    // seats and sector.
                    if (obj.Equals(Mesa.TIPO_MESA.ENTREGADOR))
                        LogBLL.save(Tipo.Gravar, Tela.Mesa.logGravou(string.Format("{0} - Número: {1}, Entregador: {2}", (Mesa.TIPO_MESA)obj.Tipo, obj.Numero, obj.Funcionario.Ide)), Tela.Mesa);
                    else
                        LogBLL.save(Tipo.Gravar, Tela.Mesa.logGravou(string.Format("{0} - Número: {1}, Limite: {2}, Lugares: {3}, SetorIde: {4}",
                                       (Mesa.TIPO_MESA)obj.Tipo, obj.Numero, obj.Limite, obj.Lugares, obj.SetorIde)), Tela.Mesa);
                }
                // Reached only after every save and the log write have succeeded.
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                // The bare throw rethrows the original exception with its stack trace once the
                // transaction has been undone.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Inserts or updates a single mesa, keyed by Numero rather than by Ide. For example, if
        /// obj has Ide X and number 7 and a stored row Y already has number 7, obj.Ide becomes Y
        /// and row Y is updated. This overload opens no transaction itself, so the range save and
        /// del supply one.
        /// </summary>
        public static void save(Mesa obj)
        {
            isValid(obj);

            MesaDAL db = new MesaDAL();
            // A new Ide is assigned before the existence check. It is kept only on the insert path
            // and is replaced at the getAll call when the number already exists.
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;

            if (valNotExists(obj))
                db.insert(obj);
            else
            {
                // getAll filters by number without a Status condition, the same as valNotExists,
                // so both calls see the same row even when it is marked Apagado.
                obj.Ide = getAll(obj.Numero).Ide;
                db.update(obj);
            }
        }

        /// <summary>
        /// The delete permission is checked before the transaction begins. BridgeOn then chooses
        /// between a physical delete by Ide and a soft delete that sets Status to Apagado.
        /// </summary>
        public static void del(Guid ide)
        {
            try
            {
                MesaDAL db = new MesaDAL();

                CommonBLL.valPermissao(Tela.Mesa, Tipo.Apagar);

                DbHelper.get.BeginTransaction();
                // Without the bridge, the row is removed outright by its Ide.
                if (!Login.get.BridgeOn)
                {
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>() { 
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), SqlDbType.UniqueIdentifier, ide)
                          };
                    db.del();
                }
                else
                {
                    // get(Guid) leaves out Apagado rows, so this branch works on a record that is
                    // not yet marked deleted.
                    Mesa temp = BLL.MesaBLL.get(ide);
                    temp.Status = Status.Apagado.toInt();
                    // Validation runs here and again inside save. Because Status is already
                    // Apagado, the entregador duplicate rule in isValid does not block the change.
                    isValid(temp);
                    // save locates the row by Numero and, unless IsSyncBridge is set, gives it a
                    // new Data_Alteracao. That is the column listAllBridge filters on, so the soft
                    // delete falls inside a later sync window.
                    save(temp);
                }
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void delAll()
        {
            // Removes every mesa row through MesaDAL.delAll. It applies no filter and opens no
            // transaction here.
            new MesaDAL().delAll();
        }

        //Metodos de mesas/comandas

        public static List<Mesa> listAllBridge()
        {
            // The connection is switched to the bridge before the query runs, and this method does
            // not switch it back.
            MesaDAL db = new MesaDAL();
            Connection.Instance.changeToBridge();
            db.select = db.tbl.allFields();
            // Reads every mesa changed between the StartDate and EndDate of
            // BridgeBLL.DateRangeToSync. Apagado rows are included, since there is no Status
            // filter. The "IN" and "FN" suffixes give the two bounds separate parameter names.
            db.where = "(" + SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BLL.BridgeBLL.DateRangeToSync.StartDate),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BLL.BridgeBLL.DateRangeToSync.EndDate)
             };

            return db.list();
        }

        /// <summary>
        /// Returns non-deleted mesas whose number lies between inicio and fim. The range save calls
        /// this to skip numbers already in use.
        /// </summary>
        public static List<Mesa> list(int inicio, int fim)
        {
            MesaDAL db = new MesaDAL();
            db.select = db.tbl.allFields();
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + " AND " + SqlFilter.between(() => db.tbl.Numero, null, "IN", "FN") + " ";
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Numero, "IN"), SqlDbType.Int, inicio),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Numero, "FN"), SqlDbType.Int, fim)
             };
            return db.list();
        }

        /// <summary>
        /// retorna a lista limitada para ser exibida no pesquisa. Ordenado pelo nome.
        /// </summary>
        /// <returns></returns>
        public static List<Mesa> list(string search_criteria, string order_by = "", int skip = 0, int take = 0)
        {
            // Runs the paged search behind the lookup screen, using skip and take. Setor and
            // Funcionario are left-joined, so mesas without either are still returned. Deleted
            // mesas are excluded.
            MesaDAL db = new MesaDAL();
            db.skip = skip;
            db.take = take;
            db.select = db.tbl.allFields() + ", " + db.tbl.SetorDR.allFields() + ", " + db.tbl.FuncionarioDR.allFields();
            db.join = @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.SetorDR.TABLE_ALIAS, () => db.tbl.SetorIde, () => db.tbl.SetorDR.Ide, db.tbl.TABLE_ALIAS) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Funcionario__Ide, () => db.tbl.FuncionarioDR.Ide, "") + @"
                        ";
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            // An order_by supplied by the caller is inserted as raw SQL text. getCustomOrderByName
            // converts UI property names into column names for it. When order_by is empty, results
            // sort by setor name ascending.
            db.orderby = (order_by.isNotEmpty() ? order_by : SqlOrderBy.ascending(() => db.tbl.SetorDR.Nome)) ?? "";
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
             };

            // A leading "*" switches to multi-term search. For example, "*sal*2" becomes "SAL*2"
            // and is split into the terms "SAL" and "2", each matched by likeAll against the setor
            // name or the number. Any other text is a prefix match, so "12" becomes the pattern
            // "12%".
            if (search_criteria.isNotEmpty())
            {
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    List<string> loCriteria = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND (" + SqlFilter.likeAll(() => db.tbl.SetorDR.Nome, loCriteria, true, null, "", null, true) + @" OR " +
                                          SqlFilter.likeAll(() => db.tbl.Numero, loCriteria, false, null, "", null, true) + @") ";
                }
                else
                {
                    db.where += " AND (" + SqlFilter.like(() => db.tbl.SetorDR.Nome, null, "", true) + @" OR " +
                                  SqlFilter.like(() => db.tbl.Numero) + ")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.SetorDR.Nome), SqlDbType.VarChar, search_criteria + "%"));
                    // The number is bound as VarChar because it is compared with LIKE against a
                    // text pattern such as "12%".
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Numero), SqlDbType.VarChar, search_criteria + "%"));
                }
            }
            return db.listJoinOrderByPagination();
        }

        /// <summary>
        /// Loads one non-deleted mesa by Ide, with its setor and funcionário filled through left
        /// joins.
        /// </summary>
        public static Mesa get(Guid pk)
        {
            MesaDAL db = new MesaDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.SetorDR.allFields() + ", " + db.tbl.FuncionarioDR.allFields();
            db.join = @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.SetorDR.TABLE_ALIAS, () => db.tbl.SetorIde, () => db.tbl.SetorDR.Ide, db.tbl.TABLE_ALIAS) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Funcionario__Ide, () => db.tbl.FuncionarioDR.Ide, "") + @"
                        ";
            db.where = SqlFilter.equal(() => db.tbl.Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
             };
            return db.getJoin();
        }

        /// <summary>
        /// Looks up a non-deleted mesa by number without joins, so the setor and funcionário fields
        /// are not loaded.
        /// </summary>
        public static Mesa getByNumero(int numero)
        {
            MesaDAL db = new MesaDAL();
            db.where = SqlFilter.equal(() => db.tbl.Numero) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Numero), SqlDbType.Int, numero),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
             };
            return db.get();
        }

        /// <summary>
        /// Unlike getByNumero, this has no Status filter and can return an Apagado row. save uses
        /// it to recover the stored Ide for a number.
        /// </summary>
        public static Mesa getAll(Int32 numero)
        {
            MesaDAL db = new MesaDAL();
            db.where = SqlFilter.equal(() => db.tbl.Numero) ?? "";

            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Numero), SqlDbType.Int, numero)
             };
            return db.get();
        }

        /// <summary>
        /// Treats an empty Ide on the result as "not found" and turns that case into an
        /// ExceptionFP. The catch block only rethrows.
        /// </summary>
        public static Mesa getAndValidMesa(int numero)
        {
            try
            {
                var temp = BLL.MesaBLL.getByNumero(numero);
                if (temp.Ide.isEmpty())
                    throw new ExceptionFP("Não foi possível identificar a mesa/comanda selecionada.");
                return temp;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// The same query as get(Guid), but keyed by a non-deleted mesa's number.
        /// </summary>
        public static Mesa get(Int32 numero)
        {
            MesaDAL db = new MesaDAL();

            //CASO EXISTA QUALQUER ALTERAÇÃO NESSA CONSULTA, DEVERÁ SER ALTERADO TAMBÉM O MÉTODO RETORNAMESADATAFROMDATABASE
            db.select = db.tbl.allFields() + ", " + db.tbl.SetorDR.allFields() + ", "
                + db.tbl.FuncionarioDR.allFields();
            db.join = @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.SetorDR.TABLE_ALIAS, () => db.tbl.SetorIde, () => db.tbl.SetorDR.Ide, db.tbl.TABLE_ALIAS) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Funcionario__Ide, () => db.tbl.FuncionarioDR.Ide, "") + @"
                        ";
            db.where = SqlFilter.equal(() => db.tbl.Numero) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Numero), SqlDbType.Int, numero),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
             };
            return db.getJoin();
        }

        /// <summary>
        /// Retorna todos os idMovimento contidas em mesas abertas
        /// </summary>
        /// <returns></returns>
        public static List<Guid> listIdeMovFromMesasAbertas()
        {
            // Uses the open-mesa query from genMovimentoDALMesasAbertas and reads back only the
            // Movimento Ide column.
            MovimentoDAL db = genMovimentoDALMesasAbertas();
            db.field = SqlField.get(() => db.tbl.Ide) ?? "";

            return db.listJoinField();
        }

        public static bool verifyMesaAberta()
        {
            // Shares the open-mesa query with listIdeMovFromMesasAbertas but only asks whether any
            // row exists.
            MovimentoDAL db = genMovimentoDALMesasAbertas();

            return db.existsJoin();
        }

        /// <summary>
        /// For each mesa, OUTER APPLY picks the one latest Movimento_Mesa without a parent
        /// movimento, ordered by Data_Abertura and then Id descending. The Id tiebreak makes the
        /// pick deterministic when two openings share a timestamp. Movimento is then left-joined on
        /// that Movimento_Mesa. The where clause keeps MESA and COMANDA mesas whose latest status
        /// is ABERTA or EM_FECHAMENTO and whose movimento is a non-deleted SAIDA.
        /// </summary>
        private static MovimentoDAL genMovimentoDALMesasAbertas()
        {
            MovimentoDAL db = new MovimentoDAL();
            List<int> lstTipo = new List<int>() { ((int)Mesa.TIPO_MESA.COMANDA), ((int)Mesa.TIPO_MESA.MESA) };
            List<int> lstStatus = new List<int>() { (int)Movimento_Mesa.STATUS_MESA.ABERTA, (int)Movimento_Mesa.STATUS_MESA.EM_FECHAMENTO };

            db.join = @" " + db.tbl.Movimento_MesaDR.MesaDR.TABLE_ALIAS + @"
                          OUTER APPLY (SELECT TOP 1 * FROM " + db.tbl.Movimento_MesaDR.TABLE_ALIAS + @" 
                            WHERE 
                                (" + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Mesa__Ide) + @" = " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.MesaDR.Ide) + @" AND 
                                (" + SqlFilter.isNull(() => db.tbl.Movimento_MesaDR.Movimento_Pai__Ide) + @" OR " + SqlFilter.equal(() => db.tbl.Movimento_MesaDR.Movimento_Pai__Ide) + @"))
                            ORDER BY " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Data_Abertura) + @" DESC, " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Id) + @" DESC) " + SqlField.onlyTableAlias(() => db.tbl.Movimento_MesaDR.Ide) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Ide, () => db.tbl.Movimento_Mesa__Ide);
            db.where = SqlFilter.inForInt(() => db.tbl.Movimento_MesaDR.MesaDR.Tipo, lstTipo) + @" AND 
                          " + SqlFilter.inForInt(() => db.tbl.Movimento_MesaDR.StatusMesa, lstStatus) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Tipo) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            // Movimento_Pai__Ide is bound to Guid.Empty, so "no parent" means either null or the
            // empty guid. Tipo is compared as text from toStringDescription, which is why it is
            // typed VarChar.
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Movimento_MesaDR.Movimento_Pai__Ide), SqlDbType.UniqueIdentifier, Guid.Empty),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
                                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription())
            };
            return db;
        }

        /// <summary>
        /// Builds the base query for pending orders outside mesas: non-deleted SAIDA movimentos
        /// with either no Movimento_Mesa row or a Movimento_Mesa whose mesa is null or Guid.Empty.
        /// Callers append more conditions starting with " AND " and add parameters to the returned
        /// list.
        /// </summary>
        private static MovimentoDAL createDalParaVerificacaoMovimentoPendente()
        {
            MovimentoDAL db = new MovimentoDAL();
            db.join = @" " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Ide, () => db.tbl.Movimento_Mesa__Ide, db.tbl.TABLE_ALIAS);
            db.where = "(" + SqlFilter.equal(() => db.tbl.Movimento_MesaDR.Mesa__Ide) + @" OR " +  SqlFilter.isNull(() => db.tbl.Movimento_MesaDR.Mesa__Ide) + @") AND
                           " + SqlFilter.equal(() => db.tbl.Tipo) + @" AND
                           " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Movimento_MesaDR.Mesa__Ide), SqlDbType.UniqueIdentifier, Guid.Empty),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Tipo), SqlDbType.VarChar, Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
            };

            return db;
        }

        public static bool verifyPedidoAberto()
        {
            MovimentoDAL db = createDalParaVerificacaoMovimentoPendente();

            // An order counts as open when it is neither efetivado nor desefetivado and its
            // Movimento_Mesa status is not FECHADA, or there is no status at all because the left
            // join found nothing.
            db.where += @" AND " + SqlFilter.equal(() => db.tbl.Efetivado) + @" 
                            AND " + SqlFilter.equal(() => db.tbl.Desefetivado) + @"
                            AND (" + SqlFilter.notEqual(() => db.tbl.Movimento_MesaDR.StatusMesa) + @" OR " + SqlFilter.isNull(() => db.tbl.Movimento_MesaDR.StatusMesa) + ")";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, false));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, false));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_MesaDR.StatusMesa), SqlDbType.Int, (int)Movimento_Mesa.STATUS_MESA.FECHADA));

            return db.existsJoin();
        }

        public static bool verifyDeliveryAberto()
        {
            MovimentoDAL db = createDalParaVerificacaoMovimentoPendente();

            // inForInt receives the status list directly, so no parameter is added for it. Any
            // pending order whose Delivery_Status is in ListStatusDefault makes the result true.
            db.where += @" AND " + SqlFilter.inForInt(() => db.tbl.Delivery_Status, Movimento_Delivery_StatusBLL.ListStatusDefault);

            return db.existsJoin();
        }

        /// <summary>
        /// Returns the Movimento Ides of open mesas and comandas in a setor. Mesas whose SetorIde
        /// is Guid.Empty are included, because Guid.Empty is in the IN list next to ideSetor.
        /// Unlike genMovimentoDALMesasAbertas, the latest Movimento_Mesa is chosen by Data_Abertura
        /// alone, with no parent filter, and only ABERTA counts as open.
        /// </summary>
        public static List<Guid> listIdeMovimentoFromMesasAbertas(Guid ideSetor)
        {
            MesaDAL db = new MesaDAL();
            // These members are assigned before any SQL text is built, because the field
            // expressions below reach through them.
            db.tbl.MovimentoDR = new MovimentoDR();
            db.tbl.Movimento_MesaDR = new Movimento_MesaDR();
            db.field = SqlField.get(() => db.tbl.MovimentoDR.Ide) ?? "";
            db.join = @" " + db.tbl.TABLE_ALIAS + @"
                          OUTER APPLY (SELECT TOP 1 * FROM " + db.tbl.Movimento_MesaDR.TABLE_ALIAS + @" WHERE " +
                                    SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Mesa__Ide) + @" = " +
                                    SqlField.tableAndField(() => db.tbl.Ide) + @" 
                          ORDER BY " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Data_Abertura) + @" DESC) " + SqlField.onlyTableAlias(() => db.tbl.Movimento_MesaDR.Ide) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Ide, () => db.tbl.MovimentoDR.Movimento_Mesa__Ide);
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + @" AND 
                          " + SqlFilter.equal(() => db.tbl.Movimento_MesaDR.StatusMesa) + @" AND 
                          (" + SqlFilter.inForInt(() => db.tbl.Tipo, new List<int>
                                                                { 
                                                                    Mesa.TIPO_MESA.MESA.toInt(),
                                                                    Mesa.TIPO_MESA.COMANDA.toInt()
                                                                }) + @") AND 
                          (" + SqlFilter.inForGuid(() => db.tbl.SetorIde, new List<Guid> { ideSetor, Guid.Empty }) + ")";
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Movimento_MesaDR.StatusMesa), SqlDbType.Int, (int)Movimento_Mesa.STATUS_MESA.ABERTA)
            };

            return db.listJoinField();
        }

        public static List<MesaWrapper> listMesasComandas(Guid ideSetor, string numeroMesa = "", Guid mesaAssociada = default(Guid), int skip = 0, int take = 0, Mesa.FILTRO_TIPO_MESA tipoFiltro = Mesa.FILTRO_TIPO_MESA.MESAS_E_COMADAS, int tipoListaComanda = 0)
        {
            // Lists mesas and comandas for the service screen. Each row carries its latest
            // top-level Movimento_Mesa together with the related reservation, waiter, movimento
            // total and client. Optional filters cover setor, number, associated mesa and type,
            // and skip and take give paging.
            MesaDAL db = new MesaDAL();
            db.tbl.Movimento_MesaDR = new Movimento_MesaDR();
            db.tbl.MovimentoDR = new MovimentoDR();
            db.tbl.CliForDR = new Cli_ForDR();
            List<int> loStatus = new List<int>();
            string adicional = string.Empty;

            // In Lancamentos mode PAGO counts alongside ABERTA and EM_FECHAMENTO. The extra
            // condition requires Data_Fechamento to still equal Util.Tool.getDefaultDateTime(),
            // whose parameter is added near the end. In every other mode only ABERTA and
            // EM_FECHAMENTO count.
            if (tipoListaComanda.Equals((int)Util.Enumerators.TipoListaComanda.Lancamentos))
            {
                loStatus = new List<int>() { (int)Movimento_Mesa.STATUS_MESA.ABERTA,
                                             (int)Movimento_Mesa.STATUS_MESA.EM_FECHAMENTO,
                                             (int)Movimento_Mesa.STATUS_MESA.PAGO};
                adicional += " AND " + SqlFilter.equal(() => db.tbl.Movimento_MesaDR.Data_Fechamento);
            }
            else
                loStatus = new List<int>() { (int)Movimento_Mesa.STATUS_MESA.ABERTA,
                                             (int)Movimento_Mesa.STATUS_MESA.EM_FECHAMENTO};

            // Every selected column also appears in the groupby list below. Adding a column here
            // without adding it there would make the grouped query fail.
            db.select = SqlField.get(() => db.tbl.Ide) + @",
                               " + SqlField.get(() => db.tbl.Numero) + @",
                               " + SqlField.get(() => db.tbl.Limite) + @",
                               " + SqlField.get(() => db.tbl.ReservaData) + @", 
                               " + SqlField.get(() => db.tbl.Reserva__Ide) + @", 
                               " + SqlField.get(() => db.tbl.Tipo) + @",
                               " + SqlField.get(() => db.tbl.Lugares) + @", 
                               " + SqlField.get(() => db.tbl.Movimento_MesaDR.Ide) + @", 
                               " + SqlField.get(() => db.tbl.Movimento_MesaDR.Data_Abertura_Original) + @", 
                               " + SqlField.get(() => db.tbl.Movimento_MesaDR.Data_Fechamento) + @", 
                               " + SqlField.get(() => db.tbl.Movimento_MesaDR.Qtde_Pessoas) + @", 
                               " + SqlField.get(() => db.tbl.Movimento_MesaDR.StatusMesa) + @",
                               " + SqlField.get(() => db.tbl.Movimento_MesaDR.Mesa_Associada__Ide) + @",
                               " + SqlField.get(() => db.tbl.FuncionarioDR.Apelido) + @",
                               " + SqlField.get(() => db.tbl.MesaReservaDR.Obs) + @",
                               " + SqlField.get(() => db.tbl.MesaReservaDR.QtdePessoa) + @",
                               " + SqlField.get(() => db.tbl.MesaReservaDR.Data) + @",
                               " + SqlField.get(() => db.tbl.MovimentoDR.Data_Alteracao) + @",
                               " + SqlField.get(() => db.tbl.MovimentoDR.Total_Final) + @",
                               " + SqlField.get(() => db.tbl.CliForDR.Nome);
            // OUTER APPLY keeps mesas that have no Movimento_Mesa, leaving its columns null. For
            // mesas that have one, it takes the most recent by Data_Abertura among those with no
            // parent movimento. The following left joins hang off that single row, so a mesa
            // appears once for its latest opening.
            db.join = @" " + db.tbl.TABLE_ALIAS + @"
                          OUTER APPLY (SELECT TOP 1 * FROM " + db.tbl.Movimento_MesaDR.TABLE_ALIAS + @" WHERE " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Mesa__Ide) + @" = " + SqlField.tableAndField(() => db.tbl.Ide) + @"
                          AND (" + SqlFilter.isNull(() => db.tbl.Movimento_MesaDR.Movimento_Pai__Ide) + @" OR " + SqlFilter.equal(() => db.tbl.Movimento_MesaDR.Movimento_Pai__Ide) + @")
                          ORDER BY " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Data_Abertura) + @" DESC) " + SqlField.onlyTableAlias(() => db.tbl.Movimento_MesaDR.Ide) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MesaReservaDR.TABLE_ALIAS, () => db.tbl.Reserva__Ide, () => db.tbl.MesaReservaDR.Ide) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Garcom_Abertura__Ide, () => db.tbl.FuncionarioDR.Ide) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Ide, () => db.tbl.MovimentoDR.Movimento_Mesa__Ide) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.CliForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.CliForDR.Ide);
            db.where = " " + SqlFilter.notEqual(() => db.tbl.Status) + @" ";
            // The Movimento_Pai__Ide parameter serves the condition inside the OUTER APPLY, not
            // the outer where clause.
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Movimento_MesaDR.Movimento_Pai__Ide), SqlDbType.UniqueIdentifier, Guid.Empty),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
            };

            // The grouping contains every selected column plus the mesa Status.
            db.groupby = SqlField.tableAndField(() => db.tbl.Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.Numero) + @",
                            " + SqlField.tableAndField(() => db.tbl.Limite) + @",
                            " + SqlField.tableAndField(() => db.tbl.ReservaData) + @",
                            " + SqlField.tableAndField(() => db.tbl.Reserva__Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.Tipo) + @",
                            " + SqlField.tableAndField(() => db.tbl.Lugares) + @",
                            " + SqlField.tableAndField(() => db.tbl.Status) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Data_Abertura_Original) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Data_Fechamento) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Qtde_Pessoas) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.StatusMesa) + @",
                            " + SqlField.tableAndField(() => db.tbl.Movimento_MesaDR.Mesa_Associada__Ide) + @",
                            " + SqlField.tableAndField(() => db.tbl.FuncionarioDR.Apelido) + @",
                            " + SqlField.tableAndField(() => db.tbl.MesaReservaDR.Obs) + @",
                            " + SqlField.tableAndField(() => db.tbl.MesaReservaDR.QtdePessoa) + @",
                            " + SqlField.tableAndField(() => db.tbl.MesaReservaDR.Data) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Data_Alteracao) + @",
                            " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Total_Final) + @",
                            " + SqlField.tableAndField(() => db.tbl.CliForDR.Nome);

            // Number search follows the same two modes as the lookup search. In prefix mode the
            // text passes through toInt first, so "05" becomes the pattern "5%".
            if (numeroMesa.isNotEmpty())
            {
                if (numeroMesa.Substring(0, 1).Equals("*"))
                {
                    List<string> lst = numeroMesa.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND " + SqlFilter.likeAll(() => db.tbl.Numero, lst, true, null, "", null, true);
                }
                else
                {
                    db.where += " AND " + SqlFilter.like(() => db.tbl.Numero);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Numero), SqlDbType.VarChar, ((string.Format("{0}%", numeroMesa.toInt())))));
                }
            }

            // Restricts the list to rows whose latest Movimento_Mesa points to the given
            // associated mesa.
            if (mesaAssociada.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.like(() => db.tbl.Movimento_MesaDR.Mesa_Associada__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_MesaDR.Mesa_Associada__Ide), SqlDbType.UniqueIdentifier, mesaAssociada));
            }

            // Builds (MESA conditions) OR (COMANDA conditions). Mesas are listed whatever their
            // status, except in Lancamentos mode, and the setor filter applies to them alone.
            // Comandas appear only with a status in loStatus. For example, a free mesa in the
            // setor is listed, while a closed comanda is not.
            if (tipoFiltro.Equals(Mesa.FILTRO_TIPO_MESA.MESAS_E_COMADAS))
            {
                db.where += " AND (( " + SqlFilter.equal(() => db.tbl.Tipo, null, "Mesa");
                if (tipoListaComanda.Equals((int)Util.Enumerators.TipoListaComanda.Lancamentos))
                {
                    db.where += " AND " + SqlFilter.inForInt(() => db.tbl.Movimento_MesaDR.StatusMesa, loStatus) + " " + adicional;
                }
                if (ideSetor.isNotEmpty())
                {
                    db.where += " AND " + SqlFilter.inForGuid(() => db.tbl.SetorIde, new List<Guid> { ideSetor, Guid.Empty });
                }
                db.where += ") OR (" + SqlFilter.equal(() => db.tbl.Tipo, null, "Comanda") + @" 
                                AND " + SqlFilter.inForInt(() => db.tbl.Movimento_MesaDR.StatusMesa, loStatus) + " " + adicional + "))";
                // The "Mesa" and "Comanda" suffixes give the two Tipo comparisons distinct
                // parameter names within the same where clause.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo, null, "Mesa"), SqlDbType.Int, ((int)Mesa.TIPO_MESA.MESA)));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo, null, "Comanda"), SqlDbType.Int, ((int)Mesa.TIPO_MESA.COMANDA)));
            }
            else if (tipoFiltro.Equals(Mesa.FILTRO_TIPO_MESA.MESAS))
            {
                // The MESAS filter keeps only MESA rows, with no status condition, restricted to
                // the setor and mesas with no setor when a setor is given.
                db.where += " AND (" + SqlFilter.inForInt(() => db.tbl.Tipo, new List<int> { (int)Mesa.TIPO_MESA.MESA }) + ")";
                if (ideSetor.isNotEmpty())
                {
                    db.where += " AND " + SqlFilter.inForGuid(() => db.tbl.SetorIde, new List<Guid> { ideSetor, Guid.Empty });
                }
            }
            else if (tipoFiltro.Equals(Mesa.FILTRO_TIPO_MESA.COMANDAS))
            {
                // The COMANDAS filter keeps only COMANDA rows whose latest status is in loStatus.
                // No setor filter applies.
                db.where += @" AND (" + SqlFilter.inForInt(() => db.tbl.Tipo, new List<int> { ((int)Mesa.TIPO_MESA.COMANDA) }) + @" 
                                AND " + SqlFilter.inForInt(() => db.tbl.Movimento_MesaDR.StatusMesa, loStatus) + " " + adicional + ")";
            }

            if (tipoListaComanda.Equals((int)Util.Enumerators.TipoListaComanda.Lancamentos))
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_MesaDR.Data_Fechamento), SqlDbType.DateTime, Util.Tool.getDefaultDateTime()));

            // Rows sort by type and then by number, and the skip and take paging is applied to
            // this order.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Tipo) + ", " + SqlOrderBy.ascending(() => db.tbl.Numero);
            db.skip = skip;
            db.take = take;

            List<MesaWrapper> listRtrn = db.listMesasComandas();

            // For comandas, the Mesa_Associada__Ide values are compared with MovimentoMesa.Ide, so
            // they name Movimento_Mesa rows. All linked mesas are loaded in one query and matched
            // to their comandas. A comanda whose link is not found gets a new empty Mesa. When the
            // query returns nothing, Mesa_Associada is left as it was.
            if (tipoFiltro.Equals(Mesa.FILTRO_TIPO_MESA.COMANDAS))
            {
                List<MesaWrapper> lists = BLL.MesaBLL.listMesaByMovimentoMesaIde(listRtrn.Where(i => i.MovimentoMesa.Mesa_Associada__Ide.isNotEmpty()).Select(i => i.MovimentoMesa.Mesa_Associada__Ide).ToList());
                if (lists.Any())
                {
                    foreach (var item in listRtrn)
                    {
                        item.Mesa_Associada = lists.FirstOrDefault(i => i.MovimentoMesa.Ide.Equals(item.MovimentoMesa.Mesa_Associada__Ide))?.Mesa ?? new Mesa();
                    }
                }
            }

            return listRtrn;
        }

        /// <summary>
        /// An empty input returns an empty list without touching the database. Otherwise the inner
        /// join keeps only mesas that own one of the listed Movimento_Mesa rows.
        /// </summary>
        private static List<MesaWrapper> listMesaByMovimentoMesaIde(List<Guid> loIdeMovimentoMesa)
        {
            if (!loIdeMovimentoMesa.Any())
                return new List<MesaWrapper>();

            MesaDAL db = new MesaDAL();
            db.tbl.Movimento_MesaDR = new Movimento_MesaDR();

            db.select = db.tbl.allFields() + @", 
                           " + db.tbl.Movimento_MesaDR.allFields();
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Mesa__Ide, () => db.tbl.Ide, db.tbl.TABLE_ALIAS) ?? "";
            db.where = "(" + SqlFilter.inForGuid(() => db.tbl.Movimento_MesaDR.Ide, loIdeMovimentoMesa) + ")";

            return db.listJoinMovimentoMesaRetornaOnlyMesa();
        }

        private static List<Mesa> fillDeliverys(List<Mesa> listEntregador)
        {
            // Every entregador's delivery movimentos are fetched in one call and then shared out
            // by Delivery.Entregador__Ide. The list passed in is modified in place and returned.
            var loFuncionarioIde = listEntregador.Select(i => i.Funcionario__Ide).ToList();
            var listAllDelivery = MovimentoBLL.listMovimentosByEntregador(loFuncionarioIde, true);

            foreach (var entregador in listEntregador)
            {
                entregador.ListMovimentoDelivery = listAllDelivery.Where(i => i.Delivery.Entregador__Ide.Equals(entregador.Funcionario__Ide)).ToList();
            }
            return listEntregador;
        }

        /// <summary>
        /// Task.Run moves the synchronous query and the grouping onto a pool thread, and the result
        /// is awaited before it is returned.
        /// </summary>
        public static async Task<List<Mesa>> listEntregadoresForDeliveryGourmetAsync(List<Movimento> listPedidosSelecionadosForDelivery, bool isResumo = false) =>
              await Task.Run(() => BLL.MesaBLL.makeResumoEntregas(BLL.MesaBLL.listEntregadoresForDeliveryGourmet(), listPedidosSelecionadosForDelivery, isResumo));

        public static List<Mesa> makeResumoEntregas(List<Mesa> listMesaEntregador , List<Movimento> listPedidosSelecionadosForDelivery, bool isResumo)
        {
            // When isResumo is false the list comes back unchanged, with the deliveries that
            // fillDeliverys attached. When it is true, only entregadores with a selected order are
            // kept, and their delivery list is replaced by those selected orders. For example,
            // orders for A, A and B keep mesas A and B, each with its own orders, and drop C.
            if (isResumo)
            {
                // Taking the first key of each group yields each distinct Entregador__Ide once.
                var listIdeEntregadorGroupByDelivery = listPedidosSelecionadosForDelivery.GroupBy(i => i.Delivery.Entregador__Ide).Select(i => i.FirstOrDefault().Delivery.Entregador__Ide).ToList();

                listMesaEntregador = listMesaEntregador.Where(i => listIdeEntregadorGroupByDelivery.Contains(i.Funcionario__Ide)).ToList();
                foreach (var mesaEntregador in listMesaEntregador)
                {
                    mesaEntregador.ListMovimentoDelivery = listPedidosSelecionadosForDelivery.Where(i => i.Delivery.Entregador__Ide.Equals(mesaEntregador.Funcionario__Ide)).ToList();
                }
            }
            return listMesaEntregador;
        }

        public static List<Mesa> listEntregadoresForDeliveryGourmet()
        {
            MesaDAL db = new MesaDAL();
            // Loads the non-deleted ENTREGADOR mesas with their funcionário and vehicle, and
            // fillDeliverys then attaches each one's delivery movimentos.
            db.select = db.tbl.allFields() + ", " + db.tbl.FuncionarioDR.allFields() + ", " + db.tbl.FuncionarioDR.VeiculoDR.allFields();
            db.join = @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Funcionario__Ide, () => db.tbl.FuncionarioDR.Ide, db.tbl.TABLE_ALIAS) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FuncionarioDR.VeiculoDR.TABLE_ALIAS, () => db.tbl.FuncionarioDR.Veiculo__Ide, () => db.tbl.FuncionarioDR.VeiculoDR.Ide, "") + @"
                        ";
            db.where = SqlFilter.equal(() => db.tbl.Tipo) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Tipo), SqlDbType.Int, Mesa.TIPO_MESA.ENTREGADOR.toInt()),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
             };

            var listAuxFuncionario = fillDeliverys( db.listJoinForDelivery());
            return listAuxFuncionario;
        }

        public static bool valExistsEntregadorCadastrado(Guid ide)
        {
            MesaDAL db = new MesaDAL();
            // Unlike valExistsEntregadorAssociado, this excludes neither a given mesa nor
            // Guid.Empty. It reports whether any live mesa uses the funcionário.
            db.where = SqlFilter.equal(() => db.tbl.Funcionario__Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Funcionario__Ide), SqlDbType.UniqueIdentifier, ide),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
             };
            return db.exists();
        }

        public static Int32 nextCodigo()
        {
            MesaDAL db = new MesaDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Numero) ?? "";
            // Deleted mesas and numbers of 0 or below are ignored. A deleted mesa's number can
            // therefore be offered again, and save would then reuse that deleted row by number.
            db.where = " " + SqlFilter.notEqual(() => db.tbl.Status) + " AND " + SqlFilter.greater(() => db.tbl.Numero, null, "min") + " ";
            db.param = new List<SqlParameter>(){                                             
                                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()),
                                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Numero, "min"),  SqlDbType.Int, 0)
    };
            // Adds 1 to the Numero value that getLast returns. For example, a last value of 7
            // yields 8.
            return db.getLast() + 1;
        }

        public static Boolean existJoinMesaSetor(Guid setorIde)
        {
            MesaDAL db = new MesaDAL();
            // Reports whether any non-deleted mesa belongs to the setor.
            db.where = SqlFilter.equal(() => db.tbl.SetorIde) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>() {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.SetorIde), SqlDbType.UniqueIdentifier, setorIde),
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
             };
            return db.exists();
        }

        /// <summary>
        /// Método que converte o campo de pesquisa no nome da UI para o campo a ser pesquisado no database
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static string getCustomOrderByName(string field)
        {
            // Maps three UI property names to qualified database columns. SetorNome becomes the
            // setor name, getTipoMesa becomes the numeric Tipo column and
            // getFuncionarioCodigoWithNome becomes the funcionário code. Any other name is
            // returned unchanged and used as given.
            MesaDR tbl = new MesaDR();
            if (field.Equals(SqlField.onlyField<String>(() => new Mesa().SetorNome)))
                return SqlField.tableAndField(() => tbl.SetorDR.Nome);
            else if (field.Equals(SqlField.onlyField<String>(() => new Mesa().getTipoMesa)))
                return SqlField.tableAndField(() => tbl.Tipo);
            else if (field.Equals(SqlField.onlyField<String>(() => new Mesa().getFuncionarioCodigoWithNome)))
                return SqlField.tableAndField(() => tbl.FuncionarioDR.Codigo);
            else
                return field;
        }
    }
}
