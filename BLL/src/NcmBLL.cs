/*
 * Keeps NCM records through NcmDAL. Lookups, paged search, saving and deletion all build a
 * parameterized filter and then run a DAL call. save is an upsert keyed on Ide. It stamps
 * DataAlteracao, and countNcm and listByBridge select records by that date within the bridge sync
 * range. Deletion is physical when the bridge is off and a soft delete by status otherwise. The
 * importer reads a ';'-separated file and, for each line, fetches the live record with that code,
 * overwrites its fields and saves it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Util;
using Util.Exceptions;
using Util.Extensions;
using Util.Enumerators;

namespace BLL
{
    /// <summary>
    /// Business rules for the NCM table (tax classification codes and their validity).
    /// </summary>
    public class NcmBLL
    {
        /// <summary>
        /// Throws on a missing Ide or code. save generates the Ide before calling this, so only the
        /// code rule can fail there.
        /// </summary>
        public static void isValid(Ncm o)
        {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (o.Codigo.isEmpty()) throw new ExceptionFP("Código do NCM é obrigatório.");
        }

        public static bool valNotExists(Guid ide)
        {
            NcmDAL db = new NcmDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide)
            };
            // The query has no status filter, so a soft-deleted row still counts as existing.
            return db.notExists();
        }

        public static void save(Ncm obj)
        {
            // Generates the Ide before validating so that a new record passes the Ide rule.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            isValid(obj);
            // A sync bridge keeps the date it received, and any other login stamps the current
            // time. Without the stamp, an edit would fall outside the bridge date range and never
            // be sent.
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;

            NcmDAL db = new NcmDAL();
            // Inserts when no row has this Ide, otherwise updates. A soft-deleted row is therefore
            // updated, never duplicated.
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static Ncm get(Guid ide)
        {
            NcmDAL db = new NcmDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide)
            };
            return db.get();
        }

        /// <summary>
        /// The live record with the given code, or an empty Ncm when there is none.
        /// </summary>
        public static Ncm get(string codigo)
        {
            NcmDAL db = new NcmDAL();
            // Excludes rows marked Apagado. An import of a code whose only row is soft-deleted
            // therefore creates a new record rather than reviving the old one.
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Codigo)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// One page of live records whose code or description holds the text.
        /// </summary>
        public static List<Ncm> list(string nome, string orderBy, int skip, int take)
        {
            NcmDAL db = new NcmDAL();
            db.where = SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            // The text is wrapped in '%' for a substring match on code or description, so "8471"
            // matches "84713012". An empty text lists all live records.
            if (nome.isNotEmpty())
            {
                db.where += " AND (" + SqlFilter.like(() => db.tbl.Codigo) + " OR " + SqlFilter.like(() => db.tbl.Descricao) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, "%" + nome + "%"));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Descricao), SqlDbType.VarChar, "%" + nome + "%"));
            }
            // Without an orderBy, the page is ordered by Codigo.
            db.orderby = orderBy.isNotEmpty() ? orderBy : SqlField.onlyField(() => db.tbl.Codigo);
            db.skip = skip;
            db.take = take;
            return db.listPagination();
        }

        public static void del(Guid pk)
        {
            // The permission check comes before logging, so a refused user leaves no log entry.
            CommonBLL.valPermissao(Tela.Ncm, Tipo.Apagar);
            LogBLL.save(Tipo.Apagar, Tela.Ncm.logApagou(pk.ToString()), Tela.Ncm);

            // With the bridge off, the row is removed outright. With the bridge on, it is marked
            // Apagado and saved, which stamps DataAlteracao (unless the login is a sync bridge) so
            // that the deletion falls in the sync range.
            if (!Login.get.BridgeOn)
            {
                NcmDAL db = new NcmDAL();
                db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.Ide));
                db.param = new List<System.Data.SqlClient.SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk)
                };
                db.del();
            }
            else
            {
                Ncm ncm = get(pk);
                ncm.Status = Registro.Status.Apagado.toInt();
                save(ncm);
            }
        }

        /// <summary>
        /// Reads a ';'-separated file whose header names the columns (Codigo, Categoria, Descricao,
        /// InicioVigencia, FimVigencia, in any order) and saves each line over the record with the same code.
        /// </summary>
        public static void importNcm(IProgress<int> progress, ref string status, string caminhoArquivo)
        {
            status = "Processando...";
            progress.Report(1);

            // The whole file is read into memory, and the first line must be the header.
            string[] linhasArquivo = File.ReadAllLines(caminhoArquivo);
            string[] campos = linhasArquivo.First().Split(';');
            int codigo = campos.getIndex("Codigo");
            int categoria = campos.getIndex("Categoria");
            int descricao = campos.getIndex("Descricao");
            int inicio = campos.getIndex("InicioVigencia");
            int fim = campos.getIndex("FimVigencia");
            // Only Codigo is mandatory. A missing optional column gives index -1 and is skipped on
            // every line.
            if (codigo < 0) throw new ExceptionFP("Arquivo sem a coluna Codigo.");

            // The count leaves out the header, so for a file of 101 lines the status runs from "1
            // de 100" to "100 de 100".
            int qtdLinha = linhasArquivo.Length - 1;
            int linha = 1;
            foreach (string item in linhasArquivo.Skip(1))
            {
                status = string.Format("{0} {1} de {2}.", "Importando linha", linha, qtdLinha);
                progress.Report(23);
                linha++;

                string[] itemCSV = item.Split(';');
                // Lines too short to reach the code column, or with an empty code, are skipped but
                // still counted.
                if (itemCSV.Length <= codigo || itemCSV[codigo].isEmpty()) continue;

                // When no live record has the code, the returned record is filled from the line
                // and save then gives it an Ide and inserts it. Otherwise the existing row is
                // updated.
                Ncm ncm = get(itemCSV[codigo].Trim());
                ncm.Codigo = itemCSV[codigo].Trim();
                // Category and description have surrounding double quotes removed. The code is
                // trimmed of whitespace only.
                if (categoria >= 0 && itemCSV.Length > categoria) ncm.Categoria = itemCSV[categoria].Trim('"');
                if (descricao >= 0 && itemCSV.Length > descricao) ncm.Descricao = itemCSV[descricao].Trim('"');
                // Dates are parsed in the current culture. A date that fails to parse leaves the
                // stored value as it is.
                if (inicio >= 0 && itemCSV.Length > inicio && DateTime.TryParse(itemCSV[inicio], out DateTime dtIni)) ncm.InicioVigencia = dtIni;
                if (fim >= 0 && itemCSV.Length > fim && DateTime.TryParse(itemCSV[fim], out DateTime dtFim)) ncm.FimVigencia = dtFim;

                // Permission is checked before every save, so a refused user stops at the first
                // data line and nothing is written.
                CommonBLL.valPermissao(Tela.Ncm, Tipo.Gravar);
                save(ncm);
            }

            status = "Processo concluído.";
        }

        #region bridge
        public static int countNcm()
        {
            NcmDAL db = new NcmDAL();
            // Counts records changed within BridgeBLL.DateRangeToSync, matching the filter of
            // listByBridge.
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        public static List<Ncm> listByBridge()
        {
            NcmDAL db = new NcmDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            // A fixed order by Codigo keeps the pages taken with BridgeBLL.SKIP and TAKE
            // consistent between calls.
            db.orderby = SqlField.onlyField(() => db.tbl.Codigo);
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }
        #endregion
    }
}
