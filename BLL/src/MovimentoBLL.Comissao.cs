/*
 * Writes only the two commissioned-client columns of one movement row, matched by its Ide, without
 * saving the rest of the movement; the DAL's field, where and param are filled first and then
 * handed to updateField.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Writes the movement's two commissioned clients (ClienteComissionado1/2) straight away, found by Ide,
        /// apart from the movement's save.
        /// </summary>
        public static void updateClienteComissao(Movimento movimento)
        {
            MovimentoDAL db = new MovimentoDAL();

            // The two columns set here must each have a parameter with the name SqlFilter.get
            // gives, built in the list below.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.ClienteComissionado1__Ide) + ", " +
                       SqlFilter.equalOnlyField(() => db.tbl.ClienteComissionado2__Ide);

            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteComissionado1__Ide), SqlDbType.UniqueIdentifier, movimento.ClienteComissionado1__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteComissionado2__Ide), SqlDbType.UniqueIdentifier, movimento.ClienteComissionado2__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, movimento.Ide),
            };

            // Runs last, after field, where and param have all been assigned.
            db.updateField();
        }
    }
}
