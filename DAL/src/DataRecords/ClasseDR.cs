/*
 * Adds a narrow mapping for Classe that reads only its code and IdMercos columns, on top of the
 * inherited record.
 */
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class ClasseDR : ClasseCoreDR
    {


        /// <summary>
        /// Overwrites the Codigo and IdMercos fields with their column ordinals under the alias,
        /// for use by fillClasseForMercos.
        /// </summary>
        public void buildIndexClasseForMercos(SqlDataReader dr, string alias = null)
        {
            this.Codigo = SqlFunction.getIndex(() => this.Codigo, dr, alias);
            this.IdMercos = SqlFunction.getIndex(() => this.IdMercos, dr, alias);
        }
        /// <summary>
        /// Returns a Classe holding only Codigo and IdMercos, read as ints; every other property
        /// keeps its default.
        /// </summary>
        public Entity.Classe fillClasseForMercos(SqlDataReader dr)
        {
            Entity.Classe item = new Entity.Classe();
            item.Codigo = dr.toInt(this.Codigo);
            item.IdMercos = dr.toInt(this.IdMercos);
            return item;
        }
    }
}
