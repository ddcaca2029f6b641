using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using DALCore.Databases;
using Entity;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlOrderBy;
using Util.Enumerators;
using Util.Exceptions;
using static Util.Extensions.EnumExtension;
using Util.Extensions;
using Status = Util.Enumerators.Registro.Status;

namespace BLL
{
    /// <summary>
    /// Business rules for third-level chart-of-accounts entries. A record whose Status is
    /// UtilizadoSistema counts as inactivated: get, list and listAll hide it, but its code stays
    /// reserved.
    /// </summary>
    public class PlanoConta3BLL
    {

        #region OPERACIONAlLS
        /// <summary>
        /// Metodo que faz as validações do objeto
        /// </summary>
        /// <param name="obj">Objeto de PlanoConta3</param>
        public static void isValid(PlanoConta3 obj)
        {
            //Valida se o campo código do PlanoConta3 não é nulo,lança uma exceção
            if (obj.Codigo.isZero())
                throw new ExceptionFP("Código é obrigatório.");
            // Codes are limited to 1..9999. nextCodigo relies on the same upper bound when it
            // suggests the next code.
            if (obj.Codigo < 1 || obj.Codigo > 9999)
                throw new ExceptionFP("Código deve ser entre 1 e 9999.");
            //Valida se o campo Nome do PlanoConta3 não é nulo,lança uma exceção
            if (obj.Nome.isEmpty())
                throw new ExceptionFP("Nome é obrigatório.");
            if (obj.Codigo > 9999)
                throw new ExceptionFP("Esse Plano de Contas não pode ser alterado porque é fixo do sistema");
            //Valida se o código já está sendo utilizado
            if (valExists(obj))
                throw new ExceptionFP("Não é possível utilizar esse código.");
        }
        /// <summary>
        /// Metodo responsavel por validar o PlanoConta3 antes de deletar
        /// </summary>
        /// <param name="pk">Codigo do PlanoConta3</param>
        public static void isValidDelete(int pk)
        {
           
        
            // A third-level entry cannot be removed or inactivated while any PlanoConta2 record
            // still points to it.
            if(PlanoConta2BLL.verifAnyByPlanoConta3(pk)){
                 throw new ExceptionFP("Não é possível deletar esse Plano Conta 3, pois existe um Plano Conta 2 relacionado a ele.");
            }
        }
        #region CRUD
        /// <summary>
        /// Verifica se um codigo já está sendo utilizado
        /// </summary>
        /// <param name="obj">Objeto para Valida se existe</param>
        public static bool valExists(PlanoConta3 obj)
        {
            // This only matches rows that have this code and are inactivated (Status
            // UtilizadoSistema). Reusing such a code is refused, while a code held by an active
            // row passes here and save updates that row instead.
            PlanoConta3DAL db = new PlanoConta3DAL();
            db.where = $@"({equal<int>(() => db.tbl.Codigo)}) AND
                          ({equal<int>(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                create(get<int>(() => db.tbl.Codigo), SqlDbType.Int, obj.Codigo),
                create(get<int>(() => db.tbl.Status), SqlDbType.Int, Status.UtilizadoSistema.toInt())
            };
            return db.exists();
        }
        /// <summary>
        /// Metodo que verifica se o registro está sendo utilizado
        /// </summary>
        /// <param name="obj">Objeto de PlanoConta3</param>
        /// <returns>True caso exista um registro com esse identificador e False caso não exista</returns>
        public static bool valNotExists(PlanoConta3 obj)
        {
            PlanoConta3DAL db = new PlanoConta3DAL();
            // The filter is on the code alone, whatever the status, so an inactivated row also
            // counts as existing and is updated rather than inserted again.
            db.where = $@"({equal<int>(() => db.tbl.Codigo)})";
            db.param = new List<SqlParameter>
            {
                create(get<int>(() => db.tbl.Codigo), SqlDbType.Int, obj.Codigo)
            };
            return db.notExists();
        }
        /// <summary>
        /// Metodo responsavel por executar o saveOrUpdate do PlanoConta3
        /// </summary>
        /// <param name="obj">Objeto de PlanoConta3</param>
        public static void save(PlanoConta3 obj)
        {
            // Validation runs before anything is written, so an invalid object never reaches
            // insert or update.
            isValid(obj);
   
            // Records arriving through the sync bridge keep the DataAlteracao they came with.
            // Local saves stamp the current time so listAllBridge picks them up in its date range.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;
            var dbo = new PlanoConta3DAL();
            // Insert or update is chosen by whether the code is already present, so the code acts
            // as the primary key.
            if (valNotExists(obj))
                dbo.insert(obj);
            else
            {
                dbo.update(obj);
            }
                
        }
        /// <summary>
        /// Metodo responsavel por executar uma transação do SaveOrUpdate do PlanoConta3
        /// </summary>
        /// <param name="obj">Objeto PlanoConta3</param>
        public static void saveTransaction(PlanoConta3 obj)
        {
            // The permission check, the log entry and the save all run inside one transaction. If
            // the save fails, the log row is rolled back with it.
            try
            {
                //Inicia uma Transaction no Banco
                DbHelper.get.BeginTransaction();

                //Se a pessoa estiver no Sistema o usuario terá que ter permissão de gravar
                if (!Login.get.IsSyncBridge)
                {
                    //Valida se o usuario tem permissão na Tela
                    CommonBLL.valPermissao(Tela.PlanoConta3, Tipo.Gravar);
                    //Salva o nome do Usuário e o Horario que fez o insert no Banco
                    LogBLL.save(Tipo.Gravar, Tela.PlanoConta3.logGravou(obj.Codigo.ToString()), Tela.PlanoConta3);
                }

                //Chama o metodo responsavel por salvar o objeto no banco
                save(obj);

                //Commita a Transaction, persistindo no Banco de Dados
                DbHelper.get.Commit();
            }
            catch
            {
                //Se ocorrer algum erro no caminho, ele faz o rollback das alterações no banco
                DbHelper.get.Rollback();
                //Manda a exceção para a tela
                throw;
            }
        }
        /// <summary>
        /// Metodo que realiza a exclusão (delete) do PlanoConta3
        /// </summary>
        /// <param name="pk">Código do PlanoConta3</param>
        public static void del(int pk)
        {
            try
            {
                // The dependency and permission checks run before the transaction is opened, so a
                // refused delete writes no log entry.
                isValidDelete(pk);
                //Da erro caso o usuario não tiver permissão de apagar na tela
                CommonBLL.valPermissao(Tela.PlanoConta3, Tipo.Apagar);

                //Inicia uma Transaction
                DbHelper.get.BeginTransaction();
                //Salva o nome do Usuário e o Horario que fez o delete no Banco
                LogBLL.save(Tipo.Apagar, Tela.PlanoConta3.logApagou(pk.ToString()), Tela.PlanoConta3);

                //CASO PLANOCONTA3BLL SEJA UM REGISTRO QUE DEVE EXCLUIR O REGISTRO, FAÇA ISSO
                if (!Login.get.BridgeOn) { 
                   var db = new PlanoConta3DAL();
                   // Without the bridge the row is physically deleted. The filter uses the bare
                   // column name and the code as the only parameter.
                   db.where = $@"({equalOnlyField<int>(() => db.tbl.Codigo)})";
                   db.param = new List<SqlParameter>
                   {
                       create(get<int>(() => db.tbl.Codigo), SqlDbType.Int, pk)
                   };
                   db.del();
                }
                //CASO PLANOCONTA3BLL SEJA UM REGISTRO QUE DEBE SER APENAS INATIVADO, FAÇA ISSO
                else
                {
                    // With the bridge on, the row is only inactivated. It stays in the table so
                    // the change can still be synchronised. Later, get, list and listAll skip it
                    // because of the UtilizadoSistema status.
                    PlanoConta3 obj = get(pk);
                    // get already excludes inactivated rows, so calling del again on an
                    // inactivated code gets no object back from get.
                    obj.Status = Status.UtilizadoSistema.toInt();
                    save(obj);
                }

                //Finaliza a Transaction commitando no Banco de dados
                DbHelper.get.Commit();
            }
            //Caso ocorra qualquer erro no caminho ele realiza um rollback no banco
            catch (Exception)
            {
                //Desfaz qualquer alteração no banco
                DbHelper.get.Rollback();
                //Manda a exceção para a tela
                throw;
            }
        }
        
        /// <summary>
        /// Metodo responsavel por excluir todos os dados de PlanoConta3
        /// </summary>
        public static void delAll()
        {
            // This removes every row without validation, permission check, log entry or
            // transaction.
            PlanoConta3DAL db = new PlanoConta3DAL();
            db.delAll();
        }
        /// <summary>
        /// Metodo que pega o próximo código de PlanoConta3 a ser cadastrado
        /// </summary>
        /// <returns>Retorna 0 caso não exista nenhum cadastro ou retorna o próximo número a ser cadastrado</returns>
        public static int nextCodigo()
        {
            var db = new PlanoConta3DAL();
            db.field = tableAndField<int>(() => db.tbl.Codigo) ?? "";
            // Only codes strictly between 0 and 9999 are considered. For example, existing codes
            // 1, 2 and 7 give the highest code 7, so the result is 8.
            db.where = $@"({greater<int>(() => db.tbl.Codigo, null, "min")}) AND 
                          ({less<int>(() => db.tbl.Codigo)})";
            db.param = new List<SqlParameter>
            {
                create(get<int>(() => db.tbl.Codigo),SqlDbType.Int, 9999),
                create(get<int>(() => db.tbl.Codigo,"min"),SqlDbType.Int, 0)
            };
            return db.getLast() + 1;
        }
        /// <summary>
        /// Metodo que pega um unico objeto de PlanoConta3
        /// </summary>
        /// <param name="pk">Codigo para ser filtrado</param>
        /// <returns>Objeto de PlanoConta3</returns>
        public static PlanoConta3 get(int pk)
        {
            var db = new PlanoConta3DAL();
            // Inactivated rows are treated as absent here, even though their codes remain taken.
            db.where = $@"({equal<int>(() => db.tbl.Codigo)}) AND
                          ({notEqual<int>(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                create(get<int>(() => db.tbl.Codigo),SqlDbType.Int, pk),
                create(get<int>(() => db.tbl.Status),SqlDbType.Int, Status.UtilizadoSistema.toInt())
            };
            return db.get();
        }
        /// <summary>
        /// Metodo que faz a busca de PlanoConta3 com paginação para trazer todos os registros existentes
        /// </summary>
        /// <param name="search_criteria">Parametro de busca ex: nome nescessita ser like</param>
        /// <param name="order_by">Ordenação da consulta ex: nome asc</param>
        /// <param name="skip">Quais linhas o resultado deve começa a ser retornando (útil para paginação)</param>
        /// <param name="take">Quantidade de linhas que retornado na consulta (útil para paginação)</param>
        /// <returns>Lista de Planoconta3</returns>
        public static List<PlanoConta3> list(string search_criteria, string order_by, int skip, int take)
        {
            var db = new PlanoConta3DAL();
            db.where = $@"({notEqual<int>(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                create(get<int>(() => db.tbl.Status), SqlDbType.Int, Status.UtilizadoSistema.toInt())
            };
            // A caller-supplied ordering is used only after it passes the whitelist in
            // validOrderBy. Anything rejected falls back to ascending by Nome.
            string orderByColumn = order_by.isEmpty() ? null : validOrderBy(db, order_by);
            db.orderby = orderByColumn ?? ascending<int>(() => db.tbl.Nome) ?? "";
            if (search_criteria.isNotEmpty())
            {
                //Verifica se o primeiro caracter é um "*", se for ele faz um contains com o nome e o codigo passado pelo usuario
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    // The leading asterisk is dropped and the rest is uppercased and split on
                    // asterisks. For example, "*caixa*banco" becomes ["CAIXA", "BANCO"], and each
                    // term is matched against both Nome and Codigo.
                    List<string> lst = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += $@" AND (({likeAll<int>(() => db.tbl.Nome, lst, true)})
                                    OR ({likeAll<int>(() => db.tbl.Codigo, lst)}))";
                }
                //Se não ele pesquisa por nome ou codigo que comece com o parametro passado pelo usuario
                else
                {
                    // Without a leading asterisk this is a prefix search. For example, "12" is
                    // sent as "12%" for both the name and the code.
                    db.where += $@" AND (({like<int>(() => db.tbl.Nome, null, "")})
                                    OR ({like<int>(() => db.tbl.Codigo, null, "")}))";
                    // The code is passed as VarChar so that the prefix pattern can also be applied
                    // to the numeric column.
                    db.param.Add(create(get<int>(() => db.tbl.Nome), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(create(get<int>(() => db.tbl.Codigo), SqlDbType.VarChar, search_criteria + "%"));
                }
            }
            db.skip = skip;
            db.take = take;
            return db.listOrderByPagination();
        }
        /// <summary>
        /// Retorna a ordenação informada caso seja uma coluna conhecida de PlanoConta3 com direção asc/desc opcional, senão null
        /// </summary>
        private static string validOrderBy(PlanoConta3DAL db, string order_by)
        {
            // Splitting on spaces and tabs with empty entries removed means extra whitespace is
            // ignored. For example, "  Nome \t DESC " splits into ["Nome", "DESC"].
            var parts = order_by.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // Only "column" or "column direction" is accepted. Any other shape gives null, which
            // makes the caller fall back to the default ordering.
            if (parts.Length < 1 || parts.Length > 2)
                return null;
            var columns = new[]
            {
                tableAndField<int>(() => db.tbl.Nome),
                tableAndField<int>(() => db.tbl.Codigo),
                tableAndField<int>(() => db.tbl.Tipo),
                onlyField<int>(() => db.tbl.Nome),
                onlyField<int>(() => db.tbl.Codigo),
                onlyField<int>(() => db.tbl.Tipo)
            };
            // The column must be one of Nome, Codigo or Tipo, written either with the table prefix
            // or as the bare field. The comparison ignores case.
            if (!columns.Any(c => c != null && string.Equals(c, parts[0], StringComparison.OrdinalIgnoreCase)))
                return null;
            // When a direction is given, it must be asc or desc, in any case.
            if (parts.Length == 2 &&
                !parts[1].Equals("asc", StringComparison.OrdinalIgnoreCase) &&
                !parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase))
                return null;
            // The accepted parts are rejoined with single spaces, so "  Nome \t DESC " becomes
            // "Nome DESC".
            return string.Join(" ", parts);
        }
        /// <summary>
        /// Metodo que faz a busca de todos os registros de PlanoConta3
        /// </summary>
        /// <returns>Lista de todos os registros de PlanoConta3</returns>
        public static List<PlanoConta3> listAll()
        {
            var db = new PlanoConta3DAL();
            db.where = $@"({notEqual<int>(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                create(get<int>(() => db.tbl.Status),SqlDbType.Int, Status.UtilizadoSistema.toInt())
            };
            return db.list();
        }
        /// <summary>
        /// Metodo para Busca Tudo inclusive os inativos, usado para a sincronização 
        /// </summary>
        /// <returns></returns>
        public static List<PlanoConta3> listAllBridge()
        {
            PlanoConta3DAL db = new PlanoConta3DAL();
            // No status filter is applied here, so inactivated rows are included. This is how an
            // inactivation made while the bridge is on still reaches the other side within the
            // sync date range.
            db.where = $@"({betweenOnlyDate<int>(() => db.tbl.DataAlteracao, 
                null, "IN" , "FN")})";
            db.param = new List<SqlParameter>
            {
                create(get<int>(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                create(get<int>(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }
        /// <summary>
        /// Metodo para apresentar o nome da coluna do banco de dados
        /// </summary>
        /// <param name="field">Nome do campo que deseja trazer o nome da coluna</param>
        /// <returns>Nome da coluna do banco de dados</returns>
        public static string getCustomOrderByName(string field)
        {
            var db = new PlanoConta3DAL();
            // This maps an entity property name to its qualified column name. getTipo maps to the
            // Tipo column.
            if (field.Equals(onlyField<string>(() => new PlanoConta3().Nome)))
                return tableAndField<int>(() => db.tbl.Nome);
            else if (field.Equals(onlyField<int>(() => new PlanoConta3().Codigo)))
                return tableAndField<int>(() => db.tbl.Codigo);
            else if (field.Equals(onlyField<string>(() => new PlanoConta3().getTipo)))
                return tableAndField<int>(() => db.tbl.Tipo);
            // An unknown name is returned unchanged rather than rejected.
            return field;
        }
        #endregion
        #endregion

    }
}
