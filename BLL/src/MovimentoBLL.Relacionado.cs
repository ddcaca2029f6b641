using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// The movement generated from this one (its MovimentoRelacionadoPai__Ide, not deleted), complete with its
        /// tax documents, so a service order shows the notes issued on its sale; an empty movement when there is none.
        /// </summary>
        public static Entity.Movimento getDadosNFParaMovRelacionado(Guid idePai)
        {
            var db = createDalForMovimentoComplete();
            db.where = $@"({SqlFilter.equal(() => db.tbl.MovimentoRelacionadoPai__Ide)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param.AddRange(new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoRelacionadoPai__Ide), SqlDbType.UniqueIdentifier, idePai),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            });
            return fill(db.getJoin()) ?? new Entity.Movimento();
        }

        /// <summary>
        /// The complete movement whose tax document of this model, series and number the branch issued (not
        /// deleted); an empty movement when there is none.
        /// </summary>
        public static Entity.Movimento get(int filial, Entity.Movimento_NFe.MODELO modelo, int serie, int numeroNota)
        {
            var db = new DAL.Movimento_NFeDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Filial)}) AND ({SqlFilter.equal(() => db.tbl.Modelo)}) AND
                          ({SqlFilter.equal(() => db.tbl.Serie)}) AND ({SqlFilter.equal(() => db.tbl.Numero_Nota)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Modelo), SqlDbType.Int, (int)modelo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Serie), SqlDbType.Int, serie),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Numero_Nota), SqlDbType.Int, numeroNota),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };
            Entity.Movimento_NFe nota = db.get();
            return nota == null || nota.Movimento__Ide.isEmpty() ? new Entity.Movimento() : get(nota.Movimento__Ide);
        }
    }
}
