using System;
using System.Collections.Generic;
using DAL;
using DALCore.Databases;
using Entity;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;
using System.Data.SqlClient;
using Util.Enumerators;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public class InformacaoNutricionalBLL
    {
        #region Validation

        /// <summary>
        /// Verifica se o InformacaoNutricional é válido para salvar.<br />
        /// </summary>
        /// <param name="obj"></param>
        public static void isValid(InformacaoNutricional obj)
        {
            // An empty Guid is the only value rejected. The check runs after save fills in a
            // missing Ide, so through save it is a last guard rather than a user-facing error.
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
        }
        #endregion

        #region Valida na Base
        /// <summary>
        /// Matches on Ide only. Rows flagged as deleted still count as existing, so save updates
        /// them instead of inserting again.
        /// </summary>
        public static Boolean valNotExists(InformacaoNutricional obj)
        {
            var db = new InformacaoNutricionalDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }
        #endregion

        #region Métodos de Acesso a dados

        /// <summary>
        /// Salva ou atualiza um registro de InformacaoNutricional na base de dados.<br />
        /// Caso o registro já exista, o registro será atualizado com os dados da entidade InformacaoNutricional;<br />
        /// Caso contrário, um novo registro será criado.
        /// </summary>
        /// <param name="obj">InformacaoNutricional que contém os dados para serem salvos.</param>
        public static void save(InformacaoNutricional obj)
        {
            // The Ide has to be generated before isValid and valNotExists. An empty Ide would fail
            // validation, and otherwise every new record would be looked up under the same empty
            // key.
            obj.Ide = obj.Ide.genGuidIfEmpty();

            isValid(obj);

            // During a sync bridge run the received DataAlteracao is kept, so it is not picked up
            // again by the next sync window.
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;

            var db = new InformacaoNutricionalDAL();
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        /// <summary>
        /// Retorna um registro de InformacaoNutricional baseado no seu identificador. <see cref="InformacaoNutricional"/>
        /// </summary>
        /// <param name="pk">Identificador da InformacaoNutricional.</param>
        /// <returns>InformacaoNutricional da pesquisa.</returns>
        public static InformacaoNutricional get(Guid pk)
        {
            var db = new InformacaoNutricionalDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Deletado.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// Retorna uma lista de todas informações para sincronismo do Bridge.<br />
        /// Exclusivamente para uso do servidor.
        /// </summary>
        /// <returns>Lista InformacoesNutricionais Bridge.</returns>
        public static List<InformacaoNutricional> listByBridge()
        {
            var db = new InformacaoNutricionalDAL();
            // There is no Status filter, so records flagged as deleted are included in the sync as
            // well.
            db.where = $"({SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            // Paging needs a fixed order. Ordering by Id keeps SKIP and TAKE from returning the
            // same record twice, or skipping one, across pages.
            db.orderby = SqlField.onlyField(() => db.tbl.Id) ?? "";
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }

        /// <summary>
        /// Count do objeto.
        /// </summary>
        /// <returns>Integer com o count.</returns>
        public static int countInformacaoNutricional()
        {
            var db = new InformacaoNutricionalDAL();
            // This must use the same DataAlteracao window as listByBridge so the count matches the
            // records available to page through. If one filter changes, change the other to match.
            db.where = $"({SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        #endregion
    }
}
