/*
 * Produces the detailed deliveries report as a list of Rel_Entregas_Detalhado rows, in one of two
 * ways. The period method hands its two dates straight to a shared DeliveryRepository. The
 * parameter method builds a query piece by piece on a fresh report DAL: the selected columns,
 * three left joins from the movement table, base filters with matching SQL parameters, and one
 * date filter picked by TipoData. It then runs the join. The branch filter comes from the global
 * Login state, not from the parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Entity;
using Entity.Reports;
using DALCore.Databases.SqlRecords;
using Entity.Parameters.Reports.Gourmet;
using Util.Extensions;

namespace BLL.Reports.GerencialRelatorioBLL
{
    public class Rel_Entregas_DetalhadoBLL
    {
      /// <summary>
      /// One repository instance shared by all calls; only listEntregasDetalhadoPorPeriodo uses it,
      /// because listEntregaDetalhado declares a local db that hides this field.
      /// </summary>
      private static DAL.Repositorys.DeliveryRepository db = new DAL.Repositorys.DeliveryRepository();

      public static List<Rel_Entregas_Detalhado> listEntregasDetalhadoPorPeriodo(DateTime dtInicio, DateTime dtFinal)
      {
         return db.getEntregasDetalhadas(dtInicio, dtFinal);
      }

      public static List<Rel_Entregas_Detalhado> listEntregaDetalhado(RelEntregaParameter parameter)
      {
         // A new DAL per call keeps one call's select, join, where and param values from leaking
         // into another call, which would happen if they were set on the shared static instance.
         var db = new DAL.Reports.RelEntregaDetalhadoDAL();

         #region Select 
         db.select = db.tbl.MovimentoDR.allFields() + @",
                           " + db.tbl.Cli_ForDR.allFields() + @",
                           " + db.tbl.DeliveryDR.allFields() + @",
                           " + db.tbl.FuncionarioDR.allFields() + @"
                           ";
         #endregion

         #region Join
         // LEFT JOINs keep movements that have no customer or no delivery, with nulls in those
         // columns. The third join reaches the employee through the delivery's Entregador__Codigo,
         // so it needs the delivery join before it.
         db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Codigo, () => db.tbl.Cli_ForDR.Codigo, db.tbl.MovimentoDR.TABLE_ALIAS, null, null) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.DeliveryDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Delivery__Ide, () => db.tbl.DeliveryDR.Ide, "", null, null) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.DeliveryDR.Entregador__Codigo, () => db.tbl.FuncionarioDR.Codigo,"", null, null) + @"
                         ";
         #endregion

         #region Where
         // Each placeholder here is matched by name to one entry in db.param below. Status uses
         // notEqual with Apagado, so a movement in any status except deleted passes.
         db.where = SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Filial__Codigo) + @"
                       AND " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Efetivado) + @"
                       AND " + SqlFilter.equal<int>(() => db.tbl.MovimentoDR.Desefetivado) + @"
                       AND " + SqlFilter.notEqual<int>(() => db.tbl.MovimentoDR.Status);

         db.param = new List<SqlParameter>() 
               {
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Efetivado),SqlDbType.Bit, true),
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Desefetivado),SqlDbType.Bit, false),
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Status),SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
                    
               };
         #region  Filter Data
            // The date condition is picked by TipoData. If TipoData matches neither value, no date
            // condition is added, and every active movement of the logged-in branch is returned.
            if (parameter.TipoData.Equals(Rel_Entregas_Detalhado.TIPO_DATA.DATA_MOVIMENTO.toInt()))
            {
               // The "IN" and "FN" suffixes give two different parameter names for the same Data
               // column; they must match the suffixes in the get calls below. endOfDay moves the
               // end date to the end of that day, so an end date with a midnight time still takes
               // in that whole day.
               db.where += " AND " + SqlFilter.betweenOnlyDate<int>(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
               db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.DateRange.StartDate));
               db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.DateRange.EndDate.endOfDay() ));
            }
            else if (parameter.TipoData.Equals(Rel_Entregas_Detalhado.TIPO_DATA.DATA_E_HORA_ENTREGA.toInt()))
            {
               // Start and end are passed with their exact times, so an end value at midnight
               // leaves out movements later on that day.
               db.where += " AND " + SqlFilter.between<int>(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
               db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.DateRange.StartDate));
               db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.DateRange.EndDate));
            }
         #endregion
         #endregion

         // Runs the select built above with the join clause and the where clause, binding
         // db.param.
         return db.listJoin();
      }
    }
}
