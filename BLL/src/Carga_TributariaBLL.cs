/*
 * Manages tax-burden records (Carga_Tributaria): lookup by Ide or NCM, insert-or-update saves,
 * deletion, listing, date-window paging for bridge sync, and import from a semicolon-separated
 * file. Two data paths coexist: a static Carga_TributariaRepository shared by old_save,
 * saveToBridge, del, nextOrdem and the list methods, and a fresh Carga_TributariaDAL per call with
 * a parameterized where clause for get, getByNcm, valNotExists and save. Saves stamp
 * Data_Alteracao unless the login is the sync bridge, and the date-window methods select rows by
 * that same field. The import resolves each row through getByNcm and then save, so existing rows
 * are updated rather than duplicated.
 */
using DAL;
using DAL.Repositorys;
using DALCore.Databases;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Enumerators;
using Util.Exceptions;
using static Util.Extensions.ArrayExtension;
using static Util.Extensions.EnumExtension;
using static Util.Extensions.IntExtension;
using static Util.Extensions.StringExtension;
using static Util.Tool;
using SqlRecords = DALCore.Databases.SqlRecords;

namespace BLL
{
    /// <summary>
    /// Business rules for Carga_Tributaria; all members are static, so the repository field below
    /// is one instance shared by every caller.
    /// </summary>
    public class Carga_TributariaBLL
    {
        // Acessa o banco de dados
        static Carga_TributariaRepository db = new Carga_TributariaRepository();

        /// <summary>
        /// The "XX" segment is replaced with the branch's UF in importCargaTributaria to form the
        /// state-specific address.
        /// </summary>
        public static string UrlImport = "http://downloads.example/files/ibptXX.csv";

        #region NOVODAL

        /// <summary>
        /// Verifica se existe o objeto informado na tabela
        /// </summary>
        public static bool valNotExists(Carga_Tributaria obj)
        {
            // A new DAL per call keeps its where and param state separate from other queries; the
            // filter matches on Ide only.
            DAL.Carga_TributariaDAL db = new DAL.Carga_TributariaDAL();
            db.where = "(" + SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param.Add(SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide));
            return db.notExists();
        }

        #endregion

        /// <summary>
        /// Executa um Get que busca a aliquota na tabela de carga tributária
        /// </summary>
        /// <param name="ncm"></param>
        /// <param name="unitOfWork"></param>
        /// <returns></returns>
        public static decimal old_getCarga_Trib(string ncm, UnitOfWork unitOfWork = null)
        {
            // The initial instance is replaced by the query result, so only the null check below
            // decides the outcome.
            Carga_Tributaria cargaTributaria = new Carga_Tributaria();
            // When a unit of work is given, the query runs in its context, so it sees that
            // context's pending changes.
            if (unitOfWork == null)
                cargaTributaria = db.First(i => i.NCM.Equals(ncm));
            else
                cargaTributaria = db.First(i => i.NCM.Equals(ncm), unitOfWork.Context);
            // Returns the national rate of the first matching NCM, or 0 when no record matches.
            if (cargaTributaria != null) return cargaTributaria.Aliq_Nacional;
            return 0;
        }

        #region METODOS PRINCIPAIS SAVE-DEL-GET-LIST
        /// <summary>
        /// Salva qualquer novo registro no banco de dados e informa a data e hora da ultima alteração
        /// </summary>
        public static void save(Carga_Tributaria obj)
        {
            try
            {
                // A record with an empty Ide is treated as new and given a fresh Guid before the
                // existence check, so that check then looks up the new key.
                if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();
                // During sync-bridge sessions the incoming Data_Alteracao is kept instead of being
                // overwritten with the local clock.
                if (!Login.get.IsSyncBridge) obj.Data_Alteracao = DateTime.Now;
                DAL.Carga_TributariaDAL db = new DAL.Carga_TributariaDAL();

                // The choice between insert and update rests only on whether the Ide already
                // exists in the table.
                if (valNotExists(obj))
                {
                    // Ordem is assigned only on insert, so updates keep their existing position.
                    obj.Ordem = nextOrdem();
                    db.insert(obj);
                }
                else
                    db.update(obj);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Salva qualquer novo registro no banco de dados e informa a data e hora da ultima alteração
        /// </summary>
        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências")]
        public static void old_save(Carga_Tributaria obj)
        {
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();
            if (!Login.get.IsSyncBridge) obj.Data_Alteracao = DateTime.Now;

            // Same insert-or-update rule as save, but through the shared repository; nothing is
            // persisted until the Commit below.
            if (db.Find(obj.Ide) == null)
            {
                obj.Ordem = nextOrdem();
                db.Add(obj);
            }
            else
                db.Update(obj);
            db.Commit();
        }

        /// <summary>
        /// Salva pelo uma atualização por NCM e altera o IDE para não perder a integridade dos dados
        /// </summary>
        public static void saveToBridge(Carga_Tributaria obj)
        {
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();
            if (!Login.get.IsSyncBridge) obj.Data_Alteracao = DateTime.Now;

            // An empty Ide on the record found for this NCM and Ex means no existing row, so the
            // incoming object is inserted.
            if (BLL.Carga_TributariaBLL.getByNcm(obj.NCM, obj.Ex).Ide.Equals(Guid.Empty))
            {
                obj.Ordem = nextOrdem();
                db.Add(obj);
            }
            else
            {
                // The stored row's Ide replaces the incoming one, so the update targets the
                // existing row for this NCM and Ex whatever Ide the caller sent.
                obj.Ide = BLL.Carga_TributariaBLL.getByNcm(obj.NCM, obj.Ex).Ide;
                db.Update(obj);
            }
            db.Commit();
        }

        /// <summary>
        /// Apaga um registro do banco de dados de acordo com a Ide informada ou atualiza o status caso o bridge esteja habilitado
        /// </summary>
        public static void del(Guid ide)
        {
            try
            {
                // Without the bridge the row is physically removed; with it the row is kept and
                // marked DELETE.
                if (!Login.get.BridgeOn)
                {
                    db.Delete(i => i.Ide.Equals(ide));
                    db.Commit();
                }
                else
                {
                    // Going through save refreshes Data_Alteracao (outside sync sessions), so the
                    // deletion falls inside the date windows read by the bridge listing methods.
                    Carga_Tributaria obj = get(ide);
                    obj.Status = (int)Registro.Status.DELETE;
                    save(obj);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Apaga um registro do banco de dados de acordo informada
        /// </summary>
        public static void del(Func<Carga_Tributaria, bool> expression)
        {
            // Deletes every row matching the predicate and commits immediately.
            db.Delete(expression);
            db.Commit();
        }

        /// <summary>
        /// Retorna a próxima ordem de acordo com a maior ordem já cadastrada
        /// </summary>
        /// <returns></returns>
        public static int nextOrdem()
        {
            // Rows with Ordem 9999 are ignored when taking the maximum, so they never push the
            // sequence up.
            int? ordem = db.Get(i => i.Ordem != 9999).Max(e => e.Ordem);
            // With no maximum, numbering starts at 1; otherwise a highest Ordem of 41 yields 42.
            return !ordem.HasValue ? 1 : ordem.Value + 1;
        }

        public static Carga_Tributaria get(Guid ide)
        {
            try
            {
                DAL.Carga_TributariaDAL db = new DAL.Carga_TributariaDAL();
                db.where = "(" + SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";
                // Clearing the parameters guarantees only the Ide parameter is bound to the
                // filter.
                db.param.Clear();
                db.param.Add(SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ide));

                return db.get();
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Busca o registro de acordo com o NCM informado
        /// </summary>
        public static Carga_Tributaria get(string ncm)
        {
            DAL.Carga_TributariaDAL db = new DAL.Carga_TributariaDAL();
            // Matches the NCM and excludes rows whose Status is DELETE.
            db.where = SqlRecords.SqlFilter.equal(() => db.tbl.NCM) + @" AND 
                           " + SqlRecords.SqlFilter.notEqual(() => db.tbl.Status);
            db.param.Clear();
            db.param.Add(SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.NCM), System.Data.SqlDbType.VarChar, ncm));
            db.param.Add(SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.VarChar, Registro.Status.DELETE.toInt()));
            return db.get();
        }

        public static Carga_Tributaria getByNcm(string ncm, string exportacao)
        {
            DAL.Carga_TributariaDAL db = new DAL.Carga_TributariaDAL();
            // Requires both NCM and Ex to match, so the same NCM with different Ex values are
            // separate records.
            db.where = "(" + SqlRecords.SqlFilter.equal(() => db.tbl.NCM) + " AND " + SqlRecords.SqlFilter.equal(() => db.tbl.Ex) + ")";
            db.param.Clear();
            db.param.Add(SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.NCM), System.Data.SqlDbType.VarChar, ncm));
            db.param.Add(SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Ex), System.Data.SqlDbType.VarChar, exportacao));
            return db.get();
        }

        /// <summary>
        /// Retorna um IQueryable de todos elementos que estão no banco de dados
        /// </summary>
        public static IQueryable<Carga_Tributaria> list(string search_criteria)
        {
            System.Linq.Expressions.Expression<Func<Carga_Tributaria, bool>> expression = null, result = null, expressionUrl = null;
            var apagado = Registro.Status.DELETE.toInt();
            // Deleted rows are always excluded, with or without a search term.
            expressionUrl = i => !i.Status.Equals(apagado);
            expression = expressionUrl;
            if (!string.IsNullOrEmpty(search_criteria))
            {
                // A leading "*" switches to a substring search on the remaining text ("*0210"
                // matches any NCM containing "0210"); otherwise the term is a prefix ("8471"
                // matches NCMs starting with it).
                if (search_criteria.Substring(0, 1).Equals("*"))
                    result = e => e.NCM.Contains(search_criteria.Substring(1));
                else
                    result = e => e.NCM.StartsWith(search_criteria);
                // The deletion filter and the search filter are combined into a single predicate.
                expression = Utility.And(expression, result);
            }
            // The query is returned unexecuted, so callers can filter or page it further before it
            // runs.
            return db.Get(expression);
        }

        /// <summary>
        /// Lista todas as cargaTributarias de acordo com a data_alteracao passada como parametro
        /// </summary>
        /// <param name="data_alteracao"></param>
        /// <returns></returns>
        public static List<Carga_Tributaria> listAll_Bridge(DateTime data_alteracao)
        {
            // Includes rows changed at exactly the given instant, and deleted-status rows as well.
            return db.Get(i => i.Data_Alteracao >= data_alteracao).ToList();
        }

        /// <summary>
        /// Busca o total de produtos para poder fazer o sync de acordo com a data da Carga_tributaria no servidor
        /// </summary>
        public static int countCargasTributarias()
        {
            // Counts the same inclusive date window that listByBridge pages through.
            return db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate).Count();
        }

        /// <summary>
        /// Lista parcialmente todas o setes de acordo com a data da Carga_tributaria no servidor
        /// </summary>
        public static List<Carga_Tributaria> listByBridge()
        {
            // Skip and Take are applied after ordering by Data_Alteracao and then NCM, so each
            // page is cut from that ordering.
            return db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate).OrderBy(i => i.Data_Alteracao).ThenBy(i => i.NCM).Skip(BridgeBLL.SKIP).Take(BridgeBLL.TAKE).ToList();
        }

        #endregion

        public static void importCargaTributaria(IProgress<int> progress, ref string status, string caminhoArquivo)
        {
            string UF = Login.get.Filial.UF;
            // A branch without a UF stops the import before any progress is reported or any file
            // is read.
            if (UF.isEmpty()) throw new ExceptionFP("Para efetuar a importação é necessário configurar a UF da filial");

            status = "Processando...";
            progress.Report(1);
            // The lines returned here form the whole input; the first line must be the header.
            string[] csv = downloadCsvOrCarregaArquivo(UrlImport.Replace("XX", UF), caminhoArquivo);
            // The header is excluded from the total; a file with a header and two data lines gives
            // a count of 2.
            int count = csv.Skip(1).Count();
            Carga_Tributaria obj = new Carga_Tributaria();
            // Column positions come from header names, so the column order in the file does not
            // matter; each field below is written only when its index is non-negative and within
            // the current row.
            string[] cabecalho = csv.First().Split(';');

            int posicaoCodigo = cabecalho.getIndex("codigo");
            int posicaoEx = cabecalho.getIndex("ex");
            int posicaoTipo = cabecalho.getIndex("tipo");
            int posicaoNacionalFederal = cabecalho.getIndex("nacionalfederal");
            int posicaoImportadosFederal = cabecalho.getIndex("importadosfederal");
            int posicaoEstadual = cabecalho.getIndex("estadual");
            int posicaoMunicipal = cabecalho.getIndex("municipal");
            int posicaoInicioVigencia = cabecalho.getIndex("vigenciainicio");
            int posicaoFimVigencia = cabecalho.getIndex("vigenciafim");
            int i = 1;
            foreach (string linha in csv.Skip(1))
            {
                // Produces text such as "Importando linha 1 de 2."; i starts at 1 and advances
                // once per data row.
                status = $"{"Importando linha"} {i} de {count}.";
                // Reports the same value of 23 for every row, not a value proportional to the row
                // number.
                progress.Report(23);
                i++;
                string[] valores = linha.Split(';');

                // Rows without a code column or with an empty code are skipped without saving.
                if (!posicaoCodigo.isGreaterThanEqualToZero() || valores.Length <= posicaoCodigo || valores[posicaoCodigo].isEmpty()) continue;
                // Ex is normalized through an integer, so "01" becomes "1" and a value of 0
                // becomes an empty string; this normalized value is the one used for the lookup.
                int exportacao = valores.Length > posicaoEx && posicaoEx.isGreaterThanEqualToZero() ? valores[posicaoEx].toInt() : 0;
                string ex = exportacao.isGreaterThanZero() ? exportacao.ToString() : string.Empty;
                // The record is looked up by NCM and Ex before the field guards below run.
                obj = getByNcm(valores[posicaoCodigo], ex);
                if (valores.Length > posicaoCodigo && posicaoCodigo.isGreaterThanEqualToZero()) obj.NCM = valores[posicaoCodigo];
                if (valores.Length > posicaoEx && posicaoEx.isGreaterThanEqualToZero()) obj.Ex = ex;
                if (valores.Length > posicaoTipo && posicaoTipo.isGreaterThanEqualToZero()) obj.Tabela = valores[posicaoTipo].toInt();
                // The dot in values such as "4.20" is replaced with a comma ("4,20") before
                // conversion; the same is done for the other three rates.
                if (valores.Length > posicaoNacionalFederal && posicaoNacionalFederal.isGreaterThanEqualToZero()) obj.Aliq_Nacional = valores[posicaoNacionalFederal].replacePontoPorVirgula().toDecimal();
                if (valores.Length > posicaoImportadosFederal && posicaoImportadosFederal.isGreaterThanEqualToZero()) obj.Aliq_Importado = valores[posicaoImportadosFederal].replacePontoPorVirgula().toDecimal();
                if (valores.Length > posicaoEstadual && posicaoEstadual.isGreaterThanEqualToZero()) obj.AliqEstadual = valores[posicaoEstadual].replacePontoPorVirgula().toDecimal();
                if (valores.Length > posicaoMunicipal && posicaoMunicipal.isGreaterThanEqualToZero()) obj.AliqMunicipal = valores[posicaoMunicipal].replacePontoPorVirgula().toDecimal();

                if (valores.Length > posicaoInicioVigencia && posicaoInicioVigencia.isGreaterThanEqualToZero()) obj.InicioVigencia = valores[posicaoInicioVigencia].toDateTime();
                if (valores.Length > posicaoFimVigencia && posicaoFimVigencia.isGreaterThanEqualToZero()) obj.FimVigencia = valores[posicaoFimVigencia].toDateTime();

                // Every imported row is marked CREATE, including rows that update an existing
                // record.
                obj.Status = (int)Registro.Status.CREATE;
                // An existing record keeps the Ide returned by getByNcm and is updated; a record
                // with an empty Ide gets a new Guid and the next Ordem.
                save(obj);
            }
            status = "Processo concluído.";
        }
    }
}
