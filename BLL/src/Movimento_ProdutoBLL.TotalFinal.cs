/*
 * Sums the final values of a movement's product lines and collects tax situation codes from an XML
 * document. getTotalFinal builds a SQL SUM over Valor_Final, filtered by the movement's Ide and by
 * the entry/exit type list, and binds the Ide as a UniqueIdentifier parameter. old_getTotalFinal
 * applies the same filter in a LINQ query, optionally on a caller's unit of work.
 * getCstOrCsosnFromXml gathers CST and CSOSN texts and resolves the distinct codes through CstBLL.
 */
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorys;
using System.Data;
using Util;
using System.Xml;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public partial class Movimento_ProdutoBLL
    {
        public static decimal getTotalFinal(Entity.Movimento obj)
        {
            var db = new DAL.Movimento_ProdutoDAL();
            db.field = SqlFunction.getSum(() => db.tbl.Valor_Final) ?? "";
            db.where = $@"({SqlFilter.equal(() => db.tbl.Movimento__Ide)}) AND 
                          ({SqlFilter.inForString(() => db.tbl.Tipo, Entity.Movimento_Produto.getTipoEntradaSaida())})";
            // The parameter is named from the same column expression used in the equality filter
            // above.
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, obj.Ide) };
            return db.execScalarDecimal();
        }

        [Obsolete("Migrado para o getTotalFinal que está em SQL")]
        public static decimal old_getTotalFinal(Entity.Movimento obj, UnitOfWork unitOfWork = null)
        {
            var tipos = new List<string>
            {
                'E'.ToString(),
                'S'.ToString(),
            };
            // With a unit of work the query runs on that unit's Context; otherwise the default
            // context is used.
            decimal? ret = (unitOfWork == null) ? db.Get(i => i.Movimento__Ide.Equals(obj.Ide) && tipos.Contains(i.Tipo)).Sum(i => i.Valor_Final) :
                db.Get(i => i.Movimento__Ide.Equals(obj.Ide) && tipos.Contains(i.Tipo), unitOfWork.Context).Sum(i => i.Valor_Final);
            if (ret == null) ret = 0;
            return ret.Value;
        }

        private static List<Cst> getCstOrCsosnFromXml(System.Xml.XmlDocument xm)
        {
            var ret = new List<Cst>();
            var val = new List<string>();

            XmlNodeList nodeListCst = xm.GetElementsByTagName("CST");
            foreach (XmlNode xn in nodeListCst)
            {
                val.Add(xn.InnerText);
            }
            XmlNodeList nodeListCsosn = xm.GetElementsByTagName("CSOSN");
            foreach (XmlNode xn in nodeListCsosn)
            {
                val.Add(xn.InnerText);
            }

            // Duplicates are removed, so a code found in several elements is passed only once;
            // when no codes are found, the empty list is returned without calling CstBLL.
            val = val.GroupBy(i => i).Select(grp => grp.Key).ToList();
            if (val.Any()) ret = CstBLL.listJoinClasseImposto(val);

            return ret;
        }
    }
}
