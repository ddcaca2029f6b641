using DAL;
using DAL.DataRecords;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using Util.Collections;
using System.Windows.Forms;
using Util;
using Entity;
using Microsoft.Win32;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using System.Data;

namespace BLL.AjusteSped
{
    /// <summary>
    /// Lists and replaces the IPI status code on goods-receipt product lines.
    /// </summary>
    public class AjusteSpedIpiCstBLL : AjusteSpedBLL
    {
        public override ObservableCollection<FromToCollection> getFields(DateRange periodo) => listBetweenDateAsObservbleCollection(periodo);

        public override void updateFields(ObservableCollection<FromToCollection> fromTo, DateRange periodo)
        {
            // An empty list makes no database call.
            if (fromTo.Any()) update(fromTo, periodo);
        }

        public static ObservableCollection<FromToCollection> listBetweenDateAsObservbleCollection(DateRange periodo) => new ObservableCollection<FromToCollection>(listBetweenDate(periodo));

        public static List<FromToCollection> listBetweenDate(DateRange periodo)
        {
            AjusteSpedDAL db = createDalForListMovimentoEntradaBetweenDate(periodo);

            db.select = $"{SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.IPI_CST)} AS {SqlField.asTableAndField(() => db.tbl.From)}";
            // Grouping by the code returns each distinct value once, so each row is one code that
            // can be replaced.
            db.groupby = SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.IPI_CST) ?? "";

            return db.listJoinGroupBy();
        }

        public static void update(ObservableCollection<FromToCollection> configs, DateRange periodo)
        {
            // All pairs run in one update, so each line is matched by the code it had before it;
            // a later pair never rewrites a line that an earlier one changed, and swaps hold.
            updateOnDataBase(configs, periodo);
        }

        public static void updateOnDataBase(IEnumerable<FromToCollection> configs, DateRange periodo)
        {
            AjusteSpedDAL db = new AjusteSpedDAL();
            // The SET target takes the new value of the pair whose old value the line holds; each
            // pair's parameters end in its position, the old value's after the "old" suffix.
            db.field = $"{SqlField.onlyField(() => db.tbl.Movimento_ProdutoDR.IPI_CST)} = CASE {SqlField.onlyField(() => db.tbl.Movimento_ProdutoDR.IPI_CST)} {string.Join(" ", configs.Select((conf, i) => $"WHEN {SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.IPI_CST, "old" + i)} THEN {SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.IPI_CST, i.ToString())}"))} END";

            createJoin(db);
            // Like the listing, only goods-receipt lines in the period with an old code are
            // changed.
            db.where = $"(({string.Join(" OR ", configs.Select((conf, i) => SqlFilter.equalOnlyField(() => db.tbl.Movimento_ProdutoDR.IPI_CST, "old" + i)))}) AND {SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo)})";
            db.param = configs.SelectMany((conf, i) => new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.IPI_CST, i.ToString()), SqlDbType.VarChar, conf.To),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.IPI_CST, "old" + i), SqlDbType.VarChar, conf.From),
            }).ToList();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo), SqlDbType.VarChar, Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()));

            getPeriodo(db, periodo);

            db.updateSpedFieldFromJoin(); //Este Método executa a Query de Update de informações na Tabela Movimento_Produto
        }
    }
}
