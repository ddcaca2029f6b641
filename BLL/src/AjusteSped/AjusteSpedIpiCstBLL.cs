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
            // Each pair runs its own update, in list order; a later pair can match values written
            // by an earlier one.
            foreach (var conf in configs) updateOnDataBase(conf.From, conf.To, periodo);
        }

        public static void updateOnDataBase(string from, string to, DateRange periodo)
        {
            AjusteSpedDAL db = new AjusteSpedDAL();
            // The SET target takes the new value from the parameter without suffix, and the where
            // matches the old value by the "old" suffix.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Movimento_ProdutoDR.IPI_CST) ?? "";

            createJoin(db);
            // Like the listing, only goods-receipt lines in the period with the old code are
            // changed.
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Movimento_ProdutoDR.IPI_CST, "old")} AND {SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.IPI_CST), SqlDbType.VarChar, to),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.IPI_CST, "old"), SqlDbType.VarChar, from),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.MovimentoDR.Tipo), SqlDbType.VarChar, Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()),
            };

            getPeriodo(db, periodo);

            db.updateSpedFieldFromJoin(); //Este Método executa a Query de Update de informações na Tabela Movimento_Produto
        }
    }
}
