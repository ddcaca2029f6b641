/*
 * Builds the parameterised queries behind the manifest screens. One query lists, a page at a time,
 * the movements that have a manifest, together with the manifest and the vehicle. A second maps a
 * grid sort field to a column. A third finds movements whose note is authorised and so can be
 * loaded onto a manifest. Each query method creates a MovimentoDAL, sets select, join, where and
 * param, then appends optional filters; every filter adds both a condition and its matching
 * parameter. Results are always limited to the logged-in branch and always exclude the Apagado
 * status. The "IN" and "FN" suffixes keep the two bounds placed on one column apart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// One page of the branch's MDF-e movements (with their manifest and vehicle) dated in the range,
        /// optionally within a manifest number range; newest first unless an ORDER BY is given.
        /// </summary>
        public static List<Movimento> listMDFe(int skip, int take, DateTime dataIN, DateTime dataFN, int notaInicial, int notaFinal, string orderBy)
        {
            MovimentoDAL db = new MovimentoDAL();
            // Selects the movement, vehicle and manifest fields together so that listJoinMDFe can
            // fill all three objects from each row.
            db.select = db.tbl.allFields() + ", " + db.tbl.VeiculoDR.allFields() + ", " + db.tbl.MDFeDR.allFields();
            // The inner join drops movements that have no manifest. The left join keeps movements
            // that have no vehicle.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MDFeDR.TABLE_ALIAS, () => db.tbl.MDFeIdentificador, () => db.tbl.MDFeDR.Ide, db.tbl.TABLE_ALIAS) + "\r\n" +
                      SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.VeiculoDR.TABLE_ALIAS, () => db.tbl.Veiculo__Ide, () => db.tbl.VeiculoDR.Ide, "");
            // The base filter is the branch, a status other than Apagado, and a Data inside the
            // range. It holds three parameters, and the list below supplies them in the same
            // terms.
            db.where = $"({SqlFilter.equal(() => db.tbl.Filial__Codigo)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)}) AND " +
                       SqlFilter.betweenOnlyDate(() => db.tbl.Data, null, "IN", "FN");
            // Parameter names come from SqlFilter.get with the same field and suffix used in the
            // filter. If a suffix changes in only one of the two places, the parameter no longer
            // matches its placeholder.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), SqlDbType.DateTime, dataIN),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), SqlDbType.DateTime, dataFN)
            };
            // A zero number means that bound is open. For example, notaInicial 0 with notaFinal 50
            // adds only the "at most 50" condition.
            if (notaInicial.isNotZero())
            {
                db.where += $" AND {SqlFilter.greaterEqual(() => db.tbl.MDFeDR.Numero_Nota)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MDFeDR.Numero_Nota), SqlDbType.Int, notaInicial));
            }
            if (notaFinal.isNotZero())
            {
                // The "FN" suffix gives the upper bound its own parameter name, so it can sit
                // beside the lower bound on the same Numero_Nota column.
                db.where += $" AND {SqlFilter.lessEqual(() => db.tbl.MDFeDR.Numero_Nota, null, "FN")}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MDFeDR.Numero_Nota, "FN"), SqlDbType.Int, notaFinal));
            }
            // A caller's orderBy string is used exactly as given. Otherwise the newest Data comes
            // first, and the ?? turns a null result into an empty clause.
            db.orderby = orderBy.isNotEmpty() ? orderBy : SqlOrderBy.descending(() => db.tbl.Data) ?? "";
            // skip and take select the page; for example, skip 40 with take 20 gives rows 41 to
            // 60.
            db.skip = skip;
            db.take = take;
            return db.listJoinMDFe();
        }

        /// <summary>The MDF-e grid's sort fields as columns: the manifest's number and dates, else the movement's own.</summary>
        public static string getCustomOrderByMDFe(string field)
        {
            // The record instance is used only so the lambdas can name its columns.
            MovimentoDR tbl = new MovimentoDR();
            // EndsWith also matches a field path that carries a prefix before the column name.
            if (field.EndsWith("Numero_Nota"))
                return SqlField.tableAndField<int>(() => tbl.MDFeDR.Numero_Nota);
            if (field.EndsWith("Data_Emissao"))
                return SqlField.tableAndField<int>(() => tbl.MDFeDR.Data_Emissao);
            if (field.EndsWith("Data_Autorizacao"))
                return SqlField.tableAndField<int>(() => tbl.MDFeDR.Data_Autorizacao);
            return getCustomOrderByName(field);
        }

        /// <summary>
        /// The branch's movements with an NF-e that a manifest can carry: dated in the range by emission
        /// (tipoData MovimentoMDFe.TIPO_BUSCA.EMISSAO) or by the note's authorisation, optionally by sequence,
        /// note number range and vehicle plate.
        /// </summary>
        public static List<Movimento> listSearchMovByMDFe(int tipoData, DateTime dataIN, DateTime dataFN, int sequencia, int notaInicial, int notaFinal, string placa)
        {
            MovimentoDAL db = new MovimentoDAL();
            // Only movement and note fields are selected; the vehicle is joined just so the plate
            // filter can reach it.
            db.select = db.tbl.allFields() + ", " + db.tbl.NFeDR.allFields();
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.NFeDR.TABLE_ALIAS, () => db.tbl.NFe_Identificador, () => db.tbl.NFeDR.Ide, db.tbl.TABLE_ALIAS) + "\r\n" +
                      SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.VeiculoDR.TABLE_ALIAS, () => db.tbl.Veiculo__Ide, () => db.tbl.VeiculoDR.Ide, "");
            // The where clause ends in " AND ", so one of the two date branches below must always
            // append its condition to complete it.
            db.where = $"({SqlFilter.equal(() => db.tbl.Filial__Codigo)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)}) AND ({SqlFilter.equal(() => db.tbl.NFeDR.Codigo_Status)}) AND ";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                // 100: the note is authorised.
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Codigo_Status), SqlDbType.Int, 100)
            };
            // Any tipoData other than AUTORIZACAO, EMISSAO included, filters by the note's
            // emission date.
            if (tipoData == (int)MovimentoMDFe.TIPO_BUSCA.AUTORIZACAO)
            {
                db.where += SqlFilter.betweenOnlyDate(() => db.tbl.NFeDR.Data_Autorizacao, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Autorizacao, "IN"), SqlDbType.DateTime, dataIN));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Autorizacao, "FN"), SqlDbType.DateTime, dataFN));
            }
            else
            {
                db.where += SqlFilter.betweenOnlyDate(() => db.tbl.NFeDR.Data_Emissao, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Emissao, "IN"), SqlDbType.DateTime, dataIN));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Data_Emissao, "FN"), SqlDbType.DateTime, dataFN));
            }
            // A zero sequencia adds no filter. A non-zero one keeps only that movement.
            if (sequencia.isNotZero())
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Sequencia)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, sequencia));
            }
            if (notaInicial.isNotZero())
            {
                db.where += $" AND {SqlFilter.greaterEqual(() => db.tbl.NFeDR.Numero_Nota)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Numero_Nota), SqlDbType.Int, notaInicial));
            }
            if (notaFinal.isNotZero())
            {
                db.where += $" AND {SqlFilter.lessEqual(() => db.tbl.NFeDR.Numero_Nota, null, "FN")}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NFeDR.Numero_Nota, "FN"), SqlDbType.Int, notaFinal));
            }
            // Because the vehicle is left-joined, giving a plate also drops every movement that
            // has no vehicle.
            if (placa.isNotEmpty())
            {
                db.where += $" AND {SqlFilter.equal(() => db.tbl.VeiculoDR.Placa)}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.VeiculoDR.Placa), SqlDbType.VarChar, placa));
            }
            // Sorted by ascending note number so the notes come in issue order for picking.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.NFeDR.Numero_Nota) ?? "";
            // listJoinNf is the read that matches this select: movement plus note fields.
            return db.listJoinNf();
        }
    }
}
