/*
 * Applies the business rules for product grade rows: it validates them, saves them, rewrites their
 * foreign keys, deletes them and queries them. Nearly every method builds a fresh ProdutoGradeDAL,
 * fills its field, where and param strings, then calls one terminal operation such as get, list,
 * exists, updateField or del. In each method the placeholders in the where text pair with
 * parameters named by SqlFilter.get for the same column. An "old" suffix tells apart the two
 * parameters when a column is both set and matched. The only state shared between methods is
 * Login.get, whose flags choose between soft and hard deletes and decide whether to stamp the row,
 * and DbHelper.get, which owns the transaction. In save the order of steps matters: stamp the row,
 * validate it, re-link it by Ide, then insert or update.
 */
using DAL;
using DAL.DataRecords;
using DAL.Repositorys;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;

namespace BLL
{
    /// <summary>
    /// Classe contendo as regras de negócio do objeto.
    /// </summary>
    public class ProdutoGradeBLL
    {
        /// <summary>
        /// Valida o objeto com as principais regras para gravação no banco de dados.
        /// </summary>
        /// <param name="obj">Objeto a ser validado.</param>
        public static void isValid(ProdutoGrade obj)
        {
            // Checks run in order and the first failure throws ExceptionFP, so only one message
            // reaches the user. A grade needs an Ide, a product code, a product Ide, its own code
            // and a non-default change date.
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (obj.Produto__Codigo.isEmpty()) throw new ExceptionFP("Não foi conseguimos localizar o produto da grade");
            if (obj.Produto__Ide.isEmpty()) throw new ExceptionFP("Produto Ide não preenchido");
            if (obj.Codigo.isEmpty()) throw new ExceptionFP("Código da grade não foi formado corretamente.");
            if (obj.AlteracaoData.isDefaultDate()) throw new ExceptionFP("Data de alteração da grade é obrigatório");
        }

        /// <summary>
        /// Matches by Ide alone, with no Status filter, so a soft-deleted row still counts as
        /// existing and save updates it instead of inserting.
        /// </summary>
        public static bool valNotExists(ProdutoGrade obj)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.where = $"{SqlFilter.equal(() => db.tbl.Ide)}";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }
        /// <summary>
        /// Fills Ide and Codigo first because isValid rejects either one when empty. The change
        /// stamp is skipped when the session is a sync bridge, so the incoming date and user are
        /// kept, and isValid then needs that incoming date to be set.
        /// </summary>
        public static void save(ProdutoGrade obj)
        {
            // Keeps an Ide that is already set and only generates one when it is empty.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            if (obj.Codigo.isEmpty()) obj.genCodigo();

            if (!Login.get.IsSyncBridge)
            {
                obj.AlteracaoData = DateTime.Now;
                obj.AlteracaoFuncionario = Login.get.User.Codigo;
                obj.AlteracaoFuncionario__Ide = Login.get.User.Ide;
            }
            // Validation runs after stamping, so an object saved locally with no change date still
            // passes the date check.
            isValid(obj);
            // Must run before valNotExists. In sync mode it can move an existing row with the same
            // Codigo onto the incoming Ide, and the check below then finds that row and updates it
            // rather than inserting a second row with the same Codigo.
            upRelacionadosByNewIde(obj);

            ProdutoGradeDAL dbInsertUpdate = new ProdutoGradeDAL();

            if (valNotExists(obj))
                dbInsertUpdate.insert(obj);
            else
                dbInsertUpdate.update(obj);
        }
        /// <summary>
        /// Wraps save in the shared DbHelper transaction. Any exception rolls back, and the bare
        /// throw rethrows it with its original stack.
        /// </summary>
        public static void saveTransaction(ProdutoGrade obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        /// <summary>
        /// Moves every grade row from one product Ide to another, deleted rows included, since the
        /// where clause has no Status filter. Two parameters on the same column are told apart by
        /// the "old" suffix: one sets the new value and one matches the old value.
        /// </summary>
        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide)}";
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo),
            };
            db.updateField();
        }
        /// <summary>
        /// Generates the stock record for the product and grade first, then saves the grade through
        /// saveTransaction. Only the save is inside that transaction here.
        /// </summary>
        public static void saveComInicializacaoEstoque(Produto produto, ProdutoGrade grade)
        {
            Estoque_AtualBLL.genEstoque(produto, grade);
            saveTransaction(grade);
        }

        /// <summary>
        /// Employee Ides appear in this table only in AlteracaoFuncionario__Ide, so this call
        /// forwards to that single rewrite.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo)
        {
            updateAlteracao_Funcionario__Ide(ideAntigo, ideNovo);
        }
        /// <summary>
        /// Rewrites the changing employee's Ide on every row that holds the old one, with the same
        /// set/"old" pairing used in updateProdutoIde.
        /// </summary>
        public static void updateAlteracao_Funcionario__Ide(Guid ideAntigo, Guid ideNovo)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.AlteracaoFuncionario__Ide)}";
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.AlteracaoFuncionario__Ide, "old")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.AlteracaoFuncionario__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.AlteracaoFuncionario__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo),
            };
            db.updateField();
        }

        /// <summary>
        /// Sets Status and AlteracaoData on every grade of the product code, including rows already
        /// marked deleted. The changing employee is not stamped.
        /// </summary>
        public static void updateStatusByProduto(string produto, Registro.Status novoStatus)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.field = $"{SqlFilter.equalOnlyField(()=> db.tbl.Status)}, {SqlFilter.equalOnlyField(() => db.tbl.AlteracaoData)}";
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Produto__Codigo)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, novoStatus.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.AlteracaoData), System.Data.SqlDbType.DateTime, DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Codigo), System.Data.SqlDbType.VarChar, produto)
            };

            db.updateField();
        }
        /// <summary>
        /// Runs the EAN format check only when the EAN is non-empty and validarEan is true. An
        /// empty EAN is written as is, which clears it.
        /// </summary>
        public static void updateCodigoEan(Guid ideGrade, string ean, bool validarEan)
        {
            if (ean.isNotEmpty() && validarEan && !ProdutoBLL.isValidEan(ean))
                throw new ExceptionFP("EAN inválido.");

            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.field = $@"{SqlFilter.equalOnlyField(()=>db.tbl.CodigoEan)}, 
                          {SqlFilter.equalOnlyField(() => db.tbl.AlteracaoData)}";

            db.where = $"{SqlFilter.equalOnlyField(() => db.tbl.Ide)}";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CodigoEan), System.Data.SqlDbType.VarChar, ean),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.AlteracaoData), System.Data.SqlDbType.DateTime, DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideGrade)
            };

            // The UPDATE runs before the duplicate check, so a duplicate found below throws after
            // the new EAN has been written. Whether it stays depends on a surrounding transaction.
            db.updateField();

            if (ean.isNotEmpty())
            {
                // checkEanDuplicado excludes this grade's own Ide, so the row just updated cannot
                // match itself.
                string codigoGradeDuplicado = checkEanDuplicado(ideGrade, ean);
                if (codigoGradeDuplicado.isNotEmpty())
                    throw new ExceptionFP("Já existe um produto cadastrado com esse EAN. Produto: " + codigoGradeDuplicado);
            }
        }
        /// <summary>
        /// isValidDelete runs before the transaction begins, so a refused delete throws without
        /// opening one.
        /// </summary>
        public static void del(ProdutoGrade grade)
        {
            try
            {
                isValidDelete(grade);
                DbHelper.get.BeginTransaction();
                // BridgeOn is a different flag from the IsSyncBridge flag that save reads. When it
                // is off, the row is physically deleted by Ide.
                if (!Login.get.BridgeOn)
                {
                    ProdutoGradeDAL db = new ProdutoGradeDAL();
                    db.where = $"({SqlFilter.equalOnlyField(()=> db.tbl.Ide)})";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, grade.Ide)
                    };

                    db.del();
                }
                else
                {
                    // The soft delete goes through save, which restamps AlteracaoData (unless
                    // IsSyncBridge is set) and requires the grade to pass isValid. The new date
                    // lets listAllBridge select the deletion by date range.
                    grade.Status = Registro.Status.Apagado.toInt();
                    save(grade);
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
        /// Deletes or soft-deletes every grade of a product, with no transaction and no
        /// isValidDelete checks. The where text and the Produto__Ide parameter are built once and
        /// shared by both branches.
        /// </summary>
        public static void delByProdutoIde(Guid ideProduto)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, ideProduto)
            };

            if (!Login.get.BridgeOn)
                db.del();
            else
            {
                db.field = $"{SqlFilter.equalOnlyField(()=> db.tbl.Status)}, {SqlFilter.equalOnlyField(() => db.tbl.AlteracaoData)}";
                // Appends to the same parameter list, so the Produto__Ide filter parameter stays
                // bound alongside the new Status and date values.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.AlteracaoData), System.Data.SqlDbType.DateTime, DateTime.Now));
                db.updateField();
            }
        }

        /// <summary>
        /// Same Ide-only query as valNotExists, with its result positive, and it counts
        /// soft-deleted rows as well.
        /// </summary>
        public static bool valExists(ProdutoGrade obj)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.where = $"{SqlFilter.equal(()=>db.tbl.Ide)}";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.exists();
        }

        /// <summary>
        /// Runs only for a sync bridge session, and only when the incoming Ide is unknown locally.
        /// Example: local active row Codigo X with Ide A, incoming Codigo X with Ide B. B is not
        /// found, so A is rewritten to B here and in five related BLLs, and save then updates that
        /// row.
        /// </summary>
        internal static void upRelacionadosByNewIde(ProdutoGrade grade)
        {
            if (!Login.get.IsSyncBridge) return;
            if (valExists(grade)) return;

            ProdutoGrade grade_saved = get(grade.Codigo);

            // If no active row has this Codigo, the returned Ide is empty and nothing is re-linked.
            // Re-linking runs only when that Ide differs from the incoming one.
            if (grade_saved.Ide.isEmpty() || grade_saved.Ide.Equals(grade.Ide)) return;

            // The grade row's own Ide changes first, then each related table's reference moves
            // from the old Ide to the new one.
            updateProdutoGradeIde(grade_saved.Ide, grade.Ide);
            Movimento_ProdutoBLL.updateProdutoGradeIde(grade_saved.Ide, grade.Ide);
            Estoque_AtualBLL.updateProdutoGradeIde(grade_saved.Ide, grade.Ide);
            EtiquetaBLL.updateProdutoGradeIde(grade_saved.Ide, grade.Ide);
            Transferencia_ProdutoBLL.updateProdutoGradeIde(grade_saved.Ide, grade.Ide);
            Produto_FornecedoresBLL.updateProdutoGradeIde(grade_saved.Ide, grade.Ide);
        }

        /// <summary>
        /// Changes the key of the matching row itself, setting Ide to the new value where it equals
        /// the old one.
        /// </summary>
        public static void updateProdutoGradeIde(Guid ideAntigo, Guid ideNovo)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Ide)}";
            db.where = $"{SqlFilter.equalOnlyField(() => db.tbl.Ide, "old")}";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        /// <summary>
        /// Refuses deletion when the grade code has an adicional, any movement, or a use as an
        /// input in production. The first match throws.
        /// </summary>
        private static void isValidDelete(ProdutoGrade pg)
        {
            if (AdicionalBLL.hasAnyByProduto(pg.Codigo))
                throw new ExceptionFP("Não é possível apagar o produto pois existe adicional relacionado");

            if (Movimento_ProdutoBLL.countByGrade(pg.Codigo) > 0)
                throw new ExceptionFP("Não é possível apagar a grade, pois existem um ou mais movimentos relacionados a ele.");

            if (ProducaoProdutoBLL.hasAnyByProduto__Codigo(pg.Codigo))
                throw new ExceptionFP("Não é possível apagar a grade. Ele é insumo de uma ou mais fabricações.");
        }

        /// <summary>
        /// True when any non-deleted grade uses the given Tamanho code.
        /// </summary>
        public static bool valExistsTamanho(int pk)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.where = $@"({SqlFilter.equal(()=>db.tbl.Tamanho__Codigo)} 
                        AND {SqlFilter.notEqual(()=> db.tbl.Status)})";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Tamanho__Codigo), System.Data.SqlDbType.Int, pk),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }

        #region Metodos de consulta
        /// <summary>
        /// Selects rows whose AlteracaoData falls between the sync range's start and end, bound
        /// through the "IN" and "FN" parameters. With no Status filter, soft-deleted rows are
        /// included.
        /// </summary>
        public static List<ProdutoGrade> listAllBridge()
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.where = $"({SqlFilter.between(()=>db.tbl.AlteracaoData)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.AlteracaoData, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.AlteracaoData, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }
        /// <summary>
        /// Looks up a non-deleted grade by its full code, with the Tamanho and Cor data joined in.
        /// </summary>
        public static ProdutoGrade get(string codigoCompletoGrade)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.select = db.tbl.selectJoinTamCor();
            db.join = db.tbl.joinTamCor();

            db.where = $@"({SqlFilter.equal(() => db.tbl.Codigo)}) AND
                          ({SqlFilter.notEqual(()=> db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), System.Data.SqlDbType.VarChar, codigoCompletoGrade),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };

            return db.getJoin();
        }
        /// <summary>
        /// Same lookup as get by code, but matched on the EAN stored on the grade.
        /// </summary>
        public static ProdutoGrade getByEanGrade(string codigoEan)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.select = db.tbl.selectJoinTamCor();
            db.join = db.tbl.joinTamCor();

            db.where = $@"{SqlFilter.equal(() => db.tbl.CodigoEan)} AND
                          {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.CodigoEan), System.Data.SqlDbType.VarChar, codigoEan),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };

            return db.getJoin();
        }
        /// <summary>
        /// Same joined lookup, keyed by Ide and skipping deleted rows.
        /// </summary>
        public static ProdutoGrade get(Guid ideGrade)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.select = db.tbl.selectJoinTamCor();
            db.join = db.tbl.joinTamCor();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)}) AND 
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideGrade),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.getJoin();
        }
        /// <summary>
        /// Counts only the product's grades whose Status is not deleted.
        /// </summary>
        public static int countByProduto(string produto)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.where = $@"{SqlFilter.equal(() => db.tbl.Produto__Codigo)} AND 
                          {SqlFilter.notEqual(() => db.tbl.Status)}";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Codigo), System.Data.SqlDbType.VarChar, produto),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.count();
        }

        /// <summary>
        /// The codes are written into an IN list by inForString, so the parameter list stays empty.
        /// No Status filter is applied, so deleted grades are returned too.
        /// </summary>
        public static List<ProdutoGrade> listByCodigosGrade(List<string> codigos)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.select = db.tbl.selectJoinTamCor();
            db.join = db.tbl.joinTamCor();
            db.where = SqlFilter.inForString(() => db.tbl.Codigo, codigos.Select(i => i.ToString()).ToList());
            db.param = new List<SqlParameter>();

            return db.listJoin();
        }
        /// <summary>
        /// The Ides are written into an IN list and no parameters are bound. Deleted rows are
        /// included.
        /// </summary>
        public static List<ProdutoGrade> listByIde(List<Guid> ideGrade)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.select = db.tbl.selectJoinTamCor();
            db.join = db.tbl.joinTamCor();
            db.where = SqlFilter.inForGuid(()=> db.tbl.Ide, ideGrade);
            db.param = new List<SqlParameter>();

            return db.listJoin();
        }

        public static List<ProdutoGrade> list(string produto, string order_by = "", int skip = 0, int take = 0)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            // Configuração para trazer dados de estoque quando C#
            db.tbl.Estoque_AtualDR = new Estoque_AtualDR();
            db.select = db.tbl.selectJoinTamCor() + ", " + SqlField.get(() => db.tbl.Estoque_AtualDR.Qtde);

            // The INNER join on the grade code, limited to the logged-in filial's code, drops
            // grades that have no stock row for that filial. The filial code is written into the
            // join text, not bound as a parameter.
            string joinFilial = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Estoque_AtualDR.TABLE_ALIAS, () => db.tbl.Codigo, () => db.tbl.Estoque_AtualDR.Produto__Codigo_Grade);
            string whereFilial = $"{SqlField.tableAndField(() => db.tbl.Estoque_AtualDR.Filial)} = {Login.get.Filial.Codigo}";
            db.join = $"{db.tbl.joinTamCor()}\r\n {joinFilial} AND {whereFilial}";

            db.where = $@"{SqlFilter.equal(() => db.tbl.Produto__Codigo)} AND 
                          {SqlFilter.notEqual(() => db.tbl.Status)}";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Codigo), System.Data.SqlDbType.VarChar, produto),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            // With no grid column given, rows sort by size name and then color name. Otherwise the
            // grid column is mapped by getOrderbyField.
            db.orderby = order_by.isEmpty() ? $"{SqlOrderBy.ascending(()=> db.tbl.TamanhoDR.Nome)}, {SqlOrderBy.ascending(()=> db.tbl.CorDR.Nome)}" : getOrderbyField(order_by, db);

            db.skip = skip;
            db.take = take;
            return db.listJoinWithEstoqueAtual();
        }
        /// <summary>
        /// Returns the active grades of any listed product with size and color joined in, without
        /// the stock quantity.
        /// </summary>
        public static List<ProdutoGrade> list(List<string> produtos)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            // Configuração para trazer dados de estoque quando C#
            db.tbl.Estoque_AtualDR = new Estoque_AtualDR();
            db.select = $"{db.tbl.selectJoinTamCor()}";

            db.join = $"{db.tbl.joinTamCor()}";

            db.where = $@"{SqlFilter.inForString(() => db.tbl.Produto__Codigo, produtos)} AND 
                          {SqlFilter.notEqual(() => db.tbl.Status)}";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };

            return db.listJoin();
        }
        /// <summary>
        /// Matches by prefix and always sorts ascending. For example, "Estoque_Atual DESC" still
        /// gives Qtde ascending, and an unknown column falls back to size then color.
        /// </summary>
        private static string getOrderbyField(string orderByGrid, ProdutoGradeDAL db)
        {
            if (orderByGrid.StartsWith("Codigo"))
                return SqlOrderBy.ascending(() => db.tbl.Codigo);
            else if (orderByGrid.StartsWith("getTamanho"))
                return SqlOrderBy.ascending(() => db.tbl.TamanhoDR.Nome);
            else if (orderByGrid.StartsWith("getCor"))
                return SqlOrderBy.ascending(() => db.tbl.CorDR.Nome);
            else if (orderByGrid.StartsWith("Estoque_Atual"))
                return SqlOrderBy.ascending(()=> db.tbl.Estoque_AtualDR.Qtde);
            else
                return $"{SqlOrderBy.ascending(()=> db.tbl.TamanhoDR.Nome)}, {SqlOrderBy.ascending(()=> db.tbl.CorDR.Nome)}";
        }

        /// <summary>
        /// All three IN lists and the non-deleted filter are ANDed. The INNER joins drop grades
        /// whose Tamanho or Cor row is missing.
        /// </summary>
        public static List<ProdutoGrade> listSQL(List<string> codigoGrade, List<int> tamanhos, List<int> cores)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.select = $"{db.tbl.allFields()}, {db.tbl.TamanhoDR.allFields()}, {db.tbl.CorDR.allFields()}";
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.TamanhoDR.TABLE_ALIAS, () => db.tbl.Tamanho__Codigo, () => db.tbl.TamanhoDR.Codigo, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.CorDR.TABLE_ALIAS, () => db.tbl.Cor__Codigo, () => db.tbl.CorDR.Codigo)}";
            db.where = $@" ({SqlFilter.inForString(()=> db.tbl.Codigo, codigoGrade)} AND {SqlFilter.inForInt(()=> db.tbl.Tamanho__Codigo, tamanhos)} AND {SqlFilter.inForInt(()=> db.tbl.Cor__Codigo, cores)} AND {SqlFilter.notEqual(()=> db.tbl.Status)}) ";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.listJoin();
        }
        /// <summary>
        /// True when any non-deleted grade uses the given Cor code.
        /// </summary>
        public static bool valExistsCor(int pk)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.where = $@"{SqlFilter.equal(()=> db.tbl.Cor__Codigo)} AND 
                          {SqlFilter.notEqual(()=> db.tbl.Status)}";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Cor__Codigo), System.Data.SqlDbType.Int, pk),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }
        /// <summary>
        /// Returns the code of another active grade with this EAN. If there is none, it returns the
        /// code of an active product whose Codigo_EAN matches. Callers treat an empty result as no
        /// duplicate.
        /// </summary>
        public static string checkEanDuplicado(Guid ideGrade, string ean)
        {
            ProdutoGradeDAL db = new ProdutoGradeDAL();
            db.where = $@"{SqlFilter.equal(() => db.tbl.CodigoEan)} AND 
                          {SqlFilter.notEqual(()=> db.tbl.Ide)} AND
                          {SqlFilter.notEqual(() => db.tbl.Status)}";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.CodigoEan), System.Data.SqlDbType.VarChar, ean),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideGrade),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };

            ProdutoGrade grade = db.get();
            if (grade.Codigo.isEmpty()) // Caso nao encontre uma grade com mesmo EAN, verificar na tabela Produtos se nao existe EAN cadastrado para outro produto
            {
                ProdutoDAL dbProd = new ProdutoDAL();
                dbProd.where = $@"{SqlFilter.equal(()=>dbProd.tbl.Codigo_EAN)} AND
                                  {SqlFilter.notEqual(()=>dbProd.tbl.Status)}";

                dbProd.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(()=> dbProd.tbl.Codigo_EAN), System.Data.SqlDbType.VarChar, ean),
                    SqlDbParameter.create(SqlFilter.get(()=> dbProd.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
                };
                return dbProd.get().Codigo;
            }
            else
                return grade.Codigo;
        }
        #endregion
        #region OLDs

        /// <summary>
        /// With no unitOfWork the repository's own context is used; otherwise the query runs in the
        /// unit's context. A miss yields a new ProdutoGrade, which is then passed to fill.
        /// </summary>
        [Obsolete]
        public static ProdutoGrade old_get(string codigo, UnitOfWork unitOfWork = null)
        {
            ProdutoGradeRepository repo = new ProdutoGradeRepository();
            int apagado = Registro.Status.Apagado.toInt();
            return unitOfWork == null
                ? fill(repo.First(i => i.Codigo.Equals(codigo) && !i.Status.Equals(apagado)) ?? new ProdutoGrade())
                : fill(repo.First(i => i.Codigo.Equals(codigo) && !i.Status.Equals(apagado), unitOfWork.Context) ?? new ProdutoGrade());
        }

        /// <summary>
        /// When BridgeOn is set, it soft-deletes through saveTransaction in its own transaction.
        /// Otherwise it hard-deletes every row with the code in the unitOfWork's context and
        /// commits, which dereferences unitOfWork.
        /// </summary>
        [Obsolete]
        public static void old_del(string codigo, UnitOfWork unitOfWork)
        {
            ProdutoGradeRepository repo = new ProdutoGradeRepository();
            if (Login.get.BridgeOn)
            {
                var grade = old_get(codigo, unitOfWork);
                grade.Status = Registro.Status.Apagado.toInt();
                saveTransaction(grade);
            }
            else
            {
                repo.Delete(i => i.Codigo.Equals(codigo), unitOfWork.Context);
                repo.Commit();
            }
        }
        #endregion

        /// <summary>
        /// Replaces Tamanho and Cor with the full records that TamanhoBLL and CorBLL load by the
        /// codes already on the object.
        /// </summary>
        private static ProdutoGrade fill(ProdutoGrade obj)
        {
            obj.Tamanho = TamanhoBLL.get(obj.Tamanho.Codigo);
            obj.Cor = CorBLL.get(obj.Cor.Codigo);
            return obj;
        }
    }
}
