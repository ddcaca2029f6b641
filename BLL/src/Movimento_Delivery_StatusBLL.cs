/*
 * Keeps the delivery status history of a movement, one row per movement and status pair. save
 * stamps a row, validates it, then inserts it, or updates the existing row when that movement
 * already has that status. genNewDeliveryStatus is the short path into save. delByStatus removes
 * the rows beyond a given status. listMovimentosPendenteIfood and updateToNotPendenteIfood work as
 * a pair: the first reads rows flagged PendenteIfood, and the second clears that flag for a list
 * of row Ides.
 */
using DAL;
using DAL.DataRecords;
using DAL.Repositorys;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public class Movimento_Delivery_StatusBLL
    {
        /// <summary>
        /// Shared repository used only by listByMovimentoIde; every other method builds its own
        /// Movimento_Delivery_StatusDAL for each call, so their where and param settings are not
        /// shared.
        /// </summary>
        static Movimento_Delivery_StatusRepository db = new Movimento_Delivery_StatusRepository();

        /// <summary>
        /// Eight statuses exposed to callers. listMovimentosPendenteIfood declares a local list
        /// with the same name that hides this one, so editing this list does not change that query.
        /// </summary>
        public static List<int> ListStatusDefault = new List<int> {
            Movimento_Delivery_Status.DELIVERY_STATUS.CONFIRMACAO.toInt(),
            Movimento_Delivery_Status.DELIVERY_STATUS.EM_PREPARO.toInt(),
            Movimento_Delivery_Status.DELIVERY_STATUS.PRONTO_ENTREGA.toInt(),
            Movimento_Delivery_Status.DELIVERY_STATUS.AGUARDANDO_CONFIRMACAO_RETIRADA.toInt(),
            Movimento_Delivery_Status.DELIVERY_STATUS.AGUARDANDO_ENTREGADOR.toInt(),
            Movimento_Delivery_Status.DELIVERY_STATUS.ENTREGADOR_DESIGNADO.toInt(),
            Movimento_Delivery_Status.DELIVERY_STATUS.EM_ROTA.toInt(),
            Movimento_Delivery_Status.DELIVERY_STATUS.CHEGOU_DESTINO.toInt(),
        };

        /// <summary>
        /// Throws ExceptionFP at the first failing check. 1900-01-01 is treated as an unset Data.
        /// </summary>
        private static void isValid(Movimento_Delivery_Status o)
        {
            if (o.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Não foi gerado identificador para a mudança de status de delivery do movimento");
            if (o.Movimento__Ide.Equals(Guid.Empty)) throw new ExceptionFP("É obrigatório informar o Ide do movimento para alteração de status de delivery");
            if (o.Status_Delivery.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.INDEFINIDO.toInt())) throw new ExceptionFP("Não foi possvel identificar o status de delivery para o movimento");
            if (o.Data.Equals(new DateTime(1900, 1, 1))) throw new ExceptionFP("É necessário informar a hora da mudança de status de delivery para o movimento");
        }

        /// <summary>
        /// Returns true when no row has both this Movimento__Ide and this Status_Delivery. The
        /// row's own Ide and its record Status play no part, so save decides between insert and
        /// update by this pair alone.
        /// </summary>
        public static bool valNotExists(Movimento_Delivery_Status obj)
        {
            var db = new Movimento_Delivery_StatusDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Status_Delivery) + " AND " + SqlFilter.equal(() => db.tbl.Movimento__Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier,obj.Movimento__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status_Delivery), System.Data.SqlDbType.Int,obj.Status_Delivery)
            };

            return db.notExists();
        }

        /// <summary>
        /// Checks run in order and the first failure throws, so a movement with an empty Ide or no
        /// products reports that before the terminal-type or table-split rules.
        /// </summary>
        public static void isValidIniciarDeliveryGourmet(Movimento movimento, bool desmembramentoMesaAtivo)
        {
            if(movimento.Ide.isEmpty() || !movimento.ProdutosOnlyEntradaSaida.Any())
                throw new ExceptionFP("Antes de marcar o movimento como delivery é necessário lançar ao menos um produto");

            if (Login.get.Gourmet.Tipo.Equals(Gourmet_Config.TIPO_INICIA_GOURMET.LANCAMENTO_GOURMET.toInt()))
                throw new ExceptionFP("Terminal tipo lançamento não permite Delivery");

            if(desmembramentoMesaAtivo)
                throw new ExceptionFP("Não permite definir Delivery durante o desmebramento de mesa.");
        }

        public static void save(Movimento_Delivery_Status o)
        {
            try
            {
                // A fresh Ide is made only when none is given, so a caller-supplied Ide is kept.
                if (o.Ide.Equals(Guid.Empty)) o.Ide = Guid.NewGuid();
                // When running as the sync bridge, Data_Alteracao keeps the value it arrived with.
                if (!Login.get.IsSyncBridge) o.Data_Alteracao = DateTime.Now;

                // Data is always overwritten with the current time before isValid, so its 1900
                // check cannot fail on this path.
                o.Data = DateTime.Now;
                isValid(o);
                Movimento_Delivery_StatusDAL db = new Movimento_Delivery_StatusDAL();

                // Saving the same status twice for one movement updates the existing row instead
                // of adding a second one.
                if (valNotExists(o)) db.insert(o);
                else db.update(o);
            }
            catch { throw; }
        }

        public static void genNewDeliveryStatus(Guid ideMovimento, Movimento_Delivery_Status.DELIVERY_STATUS status_delivery, bool pendenteIfood = false)
        {
            // The new object has an empty Ide, so save always generates one.
            save(new Movimento_Delivery_Status { Movimento__Ide = ideMovimento, Status_Delivery = ((int)status_delivery), PendenteIfood = pendenteIfood });
        }

        public static void updateToNotPendenteIfood(List<Guid> listIde)
        {
            var db = new Movimento_Delivery_StatusDAL();
            // The ?? "" guards against a null from the SqlFilter helpers, as in the other queries
            // here.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.PendenteIfood) ?? "";
            db.where = SqlFilter.inForGuidOnlyField(() => db.tbl.Ide, listIde) ?? "";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.PendenteIfood), System.Data.SqlDbType.Bit, false),
            };

            db.updateField();
        }

        public static List<Movimento_Delivery_Status> listMovimentosPendenteIfood()
        {
            var db = new Movimento_Delivery_StatusDAL();
            // MovimentoDR must be assigned before allFields, the join and the filters below read
            // from it.
            db.tbl.MovimentoDR = new MovimentoCoreDR();
            List<int> ListStatusDefault = new List<int> {
                Movimento_Delivery_Status.DELIVERY_STATUS.CONFIRMACAO.toInt(),
                Movimento_Delivery_Status.DELIVERY_STATUS.PRONTO_ENTREGA.toInt(),
                Movimento_Delivery_Status.DELIVERY_STATUS.AGUARDANDO_CONFIRMACAO_RETIRADA.toInt(),
                Movimento_Delivery_Status.DELIVERY_STATUS.EM_ROTA.toInt(),
            };

            db.select   = db.tbl.allFields() + ", " + db.tbl.MovimentoDR.allFields();
            db.join     = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.TABLE_ALIAS) ?? "";

            db.where =
                    SqlFilter.notEqual(() => db.tbl.Status) + " AND \r\n                          " +
                    SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + " AND \r\n                          " +
                    SqlFilter.equal(() => db.tbl.PendenteIfood) + " AND \r\n                          " +
                    SqlFilter.inForInt(() => db.tbl.Status_Delivery, ListStatusDefault) + " AND\r\n                          " +
                    SqlFilter.notEqual(() => db.tbl.MovimentoDR.IdIfood);
            
            // Parameters are matched by field name, so each filter above needs exactly one entry
            // here.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.TODOS.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Registro.Status.TODOS.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.PendenteIfood), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.IdIfood), System.Data.SqlDbType.UniqueIdentifier, Guid.Empty),
            };

            // Oldest status changes come first.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Data) ?? "";

            return db.listJoinReferenceIfood();
        }

        public static List<Movimento_Delivery_Status> listByMovimentoIde(Guid movimentoIde)
        {
            // Rows are ordered by Data ascending, giving the movement's status changes in time
            // order.
            return db.Get(i => i.Movimento__Ide.Equals(movimentoIde)).OrderBy(i => i.Data).ToList() ?? new List<Movimento_Delivery_Status>();
        }

        public static void delByStatus(Guid ideMovimento, Movimento_Delivery_Status.DELIVERY_STATUS novoStatus)
        {
            var db = new Movimento_Delivery_StatusDAL();
            // The comparison is strictly greater, so rows at novoStatus itself are kept and only
            // this order's later statuses in the enum order are removed.
            db.where = @"
                         " + SqlFilter.equalOnlyField(() => db.tbl.Movimento__Ide) + @" AND
                         " + SqlFilter.greaterOnlyField(() => db.tbl.Status_Delivery) + @" AND
                         " + SqlFilter.notEqualOnlyField(() => db.tbl.Status) + @"
                         ";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier, ideMovimento),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status_Delivery), System.Data.SqlDbType.Int, novoStatus.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int,Registro.Status.TODOS.toInt()),
            };
            // Runs the delete with the filter and parameters set above.
            db.del();
        }
    }
}
