/*
 * Provides the shared query setup for the tax-code adjustment classes. A static helper fills an
 * AjusteSpedDAL with an inner join from product lines to their movement, a filter that keeps only
 * entry movements, and an optional date-range filter. The join and the entry filter must be set
 * before getPeriodo runs, because getPeriodo adds to the existing where clause and parameter list.
 * Which date column bounds the period depends on the logged-in user's setting.
 */
using DALCore.Databases.SqlRecords;
using DAL;
using DAL.DataRecords;
using Entity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Util;
using Util.Collections;
using Util.Extensions;

namespace BLL.AjusteSped
{
    /// <summary>
    /// In each shown subclass, getFields groups the lines by one tax-code column, and updateFields
    /// maps each From value to its To value inside the same period.
    /// </summary>
    public abstract class AjusteSpedBLL
    {
        public abstract ObservableCollection<FromToCollection> getFields(DateRange periodo);

        public abstract void updateFields(ObservableCollection<FromToCollection> fromTo, DateRange periodo);

        /// <summary>
        /// Appends to db.where and db.param rather than replacing them, so both must already be
        /// set; a null range or a default start or end date adds nothing, and then every date
        /// matches.
        /// </summary>
        public static void getPeriodo(AjusteSpedDAL db, DateRange periodo)
        {
            if (periodo != null && periodo.StartDate.isNotDefaultDate() && periodo.EndDate.isNotDefaultDate())
            {
                // The user's setting picks the column: the emission date, the receipt date, or
                // otherwise the movement's own Data.
                if (Login.get.FiltroEntradasSpedSintegra.Equals(Movimento.FiltroDataSpedSintegra.Emissao))
                {
                    // Placeholder and parameter names are built by SqlFilter from the same field
                    // and suffix, so the "IN"/"FN" suffixes here must match those in the two
                    // parameters below.
                    db.where += " AND " + SqlFilter.betweenOnlyDate(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Nota_Entrada_Emissao, null, "IN", "FN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Nota_Entrada_Emissao, "IN"), SqlDbType.DateTime, periodo.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Nota_Entrada_Emissao, "FN"), SqlDbType.DateTime, periodo.EndDate));
                }
                else if (Login.get.FiltroEntradasSpedSintegra.Equals(Movimento.FiltroDataSpedSintegra.Recebimento))
                {
                    db.where += " AND " + SqlFilter.betweenOnlyDate(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.NotaEntradaRecebimento, null, "IN", "FN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.NotaEntradaRecebimento, "IN"), SqlDbType.DateTime, periodo.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.NotaEntradaRecebimento, "FN"), SqlDbType.DateTime, periodo.EndDate));
                }
                else
                {
                    // This fallback branch uses the suffixes "EntradaIN"/"EntradaFN" instead of
                    // "IN"/"FN", and its where text and parameters must keep the same pair.
                    db.where += " AND " + SqlFilter.betweenOnlyDate(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Data, null, "EntradaIN", "EntradaFN");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Data, "EntradaIN"), SqlDbType.DateTime, periodo.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Data, "EntradaFN"), SqlDbType.DateTime, periodo.EndDate));
                }
            }
        }

        public static AjusteSpedDAL createDalForListMovimentoEntradaBetweenDate(DateRange periodo)
        {
            AjusteSpedDAL db = new AjusteSpedDAL();

            createJoin(db);
            // Assigned, not appended, so the " AND ..." that getPeriodo adds always has a left
            // operand.
            db.where = $"({SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo), SqlDbType.VarChar, Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription())
            };

            // Must run after where and param are set, since it appends to both.
            getPeriodo(db, periodo);

            return db;
        }

        /// <summary>
        /// The ?? "" keeps db.join from ever being null.
        /// </summary>
        public static void createJoin(AjusteSpedDAL db) => db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Movimento_ProdutoDR.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.Movimento_ProdutoDR.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) ?? "";

    }
}
