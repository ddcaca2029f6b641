using System;
using Util;
using Util.Extensions;
using System.Linq;
using DAL;
using Entity;
using System.Data.SqlClient;
using System.Data;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>Checks whether the branch has NFCe movements from the previous day onward that are still pending authorization, including those issued in contingency.</summary>
        /// <remarks>47502, 2023-01-09</remarks>
        public static Boolean valLastContingenciaPendente()
        {
            //Converting to SQL because as of now DbContext isn't able to do external join in if you don't declare 
            //all joins. I mean in the SQL BQuery this class use y can specify only the join and the DbContext return
            //a exception.
            //Also, because after the specified construction of the queries we'll need to inject the name parameters 
            //and his values we want to have a source of reference of the columns so we create all names with code. 

            MovimentoDAL db = new MovimentoDAL();
            // LEFT join keeps movements with no NFCe row, but the NFCeDR conditions in the where
            // clause then drop those rows, since their columns come back null.
            db.join = $"{DALCore.Databases.SqlRecords.SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.LEFT, db.tbl.NFCeDR.TABLE_ALIAS, () => db.tbl.Ide, () => db.tbl.NFCeDR.Movimento__Ide, db.tbl.TABLE_ALIAS)}";

            // Two accepted shapes: a normal emission still at status 0 with a note number above 0,
            // or a type-9 emission whose status is neither 100 nor 150. Both must be not
            // inutilizada. Every filter below reuses its column name as the parameter name.
            db.where = $@"({DALCore.Databases.SqlRecords.SqlFilter.greaterEqualOnlyDate(() => db.tbl.Data)}) AND 
                          ({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Filial__Codigo)}) AND
                          ({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Tipo)}) AND
                          ({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.NFCeDR.Modelo)}) AND
                          (({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.NFCeDR.Codigo_Status)} AND {DALCore.Databases.SqlRecords.SqlFilter.greater(() => db.tbl.NFCeDR.Numero_Nota)} AND {DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.NFCeDR.Tipo_Emissao)} AND {DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.NFCeDR.Inutilizada)}) OR
                                ({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.NFCeDR.Tipo_Emissao)} AND {DALCore.Databases.SqlRecords.SqlFilter.notInForInt(() => db.tbl.NFCeDR.Codigo_Status, new System.Collections.Generic.List<int>() { 100, 150 })} AND {DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.NFCeDR.Inutilizada)}))
                        ";
            // Parameters are bound by name, so each column can carry only one value. Codigo_Status
            // and Tipo_Emissao appear in both branches and share the values 0 and 9 here; the
            // 100/150 list is built inline instead.
            db.param = new System.Collections.Generic.List<SqlParameter>()
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Data), SqlDbType.DateTime, DateTime.Now.Date.AddDays(-1)),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.NFCeDR.Modelo), SqlDbType.Int, Movimento_NFe.MODELO.NFCe.toInt()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.NFCeDR.Codigo_Status), SqlDbType.Int, 0),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.NFCeDR.Numero_Nota), SqlDbType.Int, 0),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.NFCeDR.Tipo_Emissao), SqlDbType.Int, 9),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.NFCeDR.Inutilizada), SqlDbType.Bit, false)
            };
            // Only existence is checked, so one matching row is enough to return true.
            return db.existsJoin();
        }
    }
}
