using System;
using System.Collections.Generic;
using System.Linq;
using DALCore.Databases.SqlRecords;
using Entity;

namespace BLL
{
    public partial class Financeiro_ContaBLL
    {
        /// <summary>
        /// The entries with those ides, read from their own table only (no joins), deleted ones
        /// included, since links may point at them.
        /// </summary>
        public static List<Financeiro_Conta> listOnlyFinanceiroConta(List<Guid> ides)
        {
            if (ides == null || !ides.Any()) return new List<Financeiro_Conta>();
            var db = new DAL.Financeiro_ContaDAL();
            db.where = SqlFilter.inForGuid(() => db.tbl.Ide, ides.Distinct());
            return db.list();
        }
    }
}
