/*
 * Validates, saves, deletes, looks up and lists city records (Cidades). Each call builds a where
 * clause and a matching SqlParameter list on a fresh CidadesDAL, then runs one of its query
 * methods. Writes go through save or saveToBridge. Both run isValid, settle the Ide key, stamp
 * Data_Alteracao unless Login.get.IsSyncBridge is set, then insert when valNotExists finds no row
 * with that Ide and update otherwise. IsSyncBridge relaxes validation and timestamping, and
 * Login.get.BridgeOn turns deletion by key into a status change. importCidades feeds each row of a
 * downloaded semicolon-separated file through SaveAndValidPermissao.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util.Extensions;
using DAL;
using DAL.DataRecords;
using Entity;
using System.Linq.Expressions;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using Util.Exceptions;
using Util.Enumerators;
using DAL.Repositorys;
using Util;

namespace BLL
{
    public class CidadesBLL
    {
        /// <summary>
        /// Source passed to Tool.downloadCSV by importCidades; it is public and static, so it can
        /// be reassigned before an import starts.
        /// </summary>
        public static string UrlImport = "http://downloads.example/files/cidadesibge.csv";
        /// <summary>
        /// Throws ExceptionFP on the first rule that fails. Cidade, UF and Cod_UF are required in
        /// every case, while the Cod_Cidade requirement and the duplicate check apply only outside
        /// bridge sync.
        /// </summary>
        public static void isValid(Cidades obj)
        {
            if (String.IsNullOrEmpty(obj.Cidade))
                throw new ExceptionFP("Cidade é obrigatório.");
            if (String.IsNullOrEmpty(obj.UF))
                throw new ExceptionFP("UF é obrigatório");
            if (obj.Cod_UF == 0)
                throw new ExceptionFP("Código UF é obrigatório.");
            if (!Login.get.IsSyncBridge)
            {
                if (obj.Cod_Cidade == 0)
                    throw new ExceptionFP("Código cidade é obrigatório.");
                // This costs one database query per validation, because valExists runs its own
                // lookup.
                if (valExists(obj))
                    throw new ExceptionFP("Já existe uma cidade com o nome e UF informados");
            }
        }
        /// <summary>
        /// Returns true when no row carries obj.Ide; save and saveToBridge use it to choose between
        /// insert and update.
        /// </summary>
        public static bool valNotExists(Cidades obj)
        {
            CidadesDAL db = new CidadesDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide) };
            return db.notExists();
        }
        public static bool valExists(Cidades obj)
        {
            CidadesDAL db = new CidadesDAL();
            // Matches a row with a different Ide, a Status other than Deletado, and the same UF
            // and Cidade. A record therefore never collides with itself, and a deleted row does
            // not block reuse of its name.
            db.where = @"(" + SqlFilter.notEqual<int>(() => db.tbl.Ide) + @") AND 
                    (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + @") AND 
                    (" + SqlFilter.equal<int>(() => db.tbl.UF) + @") AND
                    (" + SqlFilter.equal<int>(() => db.tbl.Cidade) + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Cidade), SqlDbType.VarChar, obj.Cidade),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.UF), SqlDbType.VarChar, obj.UF),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Deletado.toInt())
            };
            return db.exists();
        }
        /// <summary>
        /// The lookup by UF and name runs before validation, so the stored key can be adopted
        /// below. Outside bridge sync, isValid already throws when a live same-name row has another
        /// Ide. Adoption therefore takes effect during bridge sync, or when the stored row is
        /// marked Deletado.
        /// </summary>
        public static void save(Cidades obj)
        {
            Cidades c = get(obj.UF, obj.Cidade);
            isValid(obj);
            // A Guid.Empty Ide on the lookup result is treated as no match. Example: the stored
            // row has Ide A and obj arrives with Ide B for the same UF and city; obj.Ide becomes
            // A, valNotExists returns false, and the row is updated instead of duplicated.
            if (!c.Ide.Equals(obj.Ide) && !c.Ide.Equals(Guid.Empty))
                obj.Ide = c.Ide;
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();
            // During bridge sync the incoming Data_Alteracao is kept rather than overwritten.
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;
            CidadesDAL db = new CidadesDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }
        /// <summary>
        /// The Gravar permission on the Cidades screen is checked only outside bridge sync, and
        /// before anything is written.
        /// </summary>
        public static void SaveAndValidPermissao(Cidades obj)
        {
            if (!Login.get.IsSyncBridge) CommonBLL.valPermissao(Tela.Cidades, Tipo.Gravar);
            save(obj);
        }
        /// <summary>
        /// Unlike save, this keeps the incoming Ide. It deletes any row with the same UF and city
        /// name under another Ide, then inserts or updates by Ide. Example: the stored row has Ide
        /// A and the incoming row has Ide B; the rows for that UF and city are deleted,
        /// valNotExists(B) is true, and B is inserted.
        /// </summary>
        public static void saveToBridge(Cidades obj)
        {
            isValid(obj);
            if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();
            if (!Login.get.IsSyncBridge) obj.Data_Alteracao = DateTime.Now;
            Cidades c = get(obj.UF, obj.Cidade);
            CidadesDAL db = new CidadesDAL();
            // This branch also runs when the lookup found nothing, since c.Ide is then empty while
            // obj.Ide was filled above.
            if (!obj.Ide.Equals(c.Ide))
            {
                string cidade = obj.Cidade;
                string uf = obj.UF;
                db.where = "(" + SqlFilter.upperEqualOnlyField<int>(() => db.tbl.UF) + ") AND (" + SqlFilter.upperEqualOnlyField<int>(() => db.tbl.Cidade) + ")";
                // Both the column side and the parameters are compared in upper case, so the
                // delete ignores case differences in UF and city.
                db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.UF), SqlDbType.VarChar, uf.ToUpper()), SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Cidade), SqlDbType.VarChar, cidade.ToUpper()) };
                db.del();
            }
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }
        /// <summary>
        /// With BridgeOn the row is kept and marked Deletado through save. That gives it a fresh
        /// Data_Alteracao outside sync, so it falls inside the listByBridge date range. Otherwise
        /// the row is removed physically.
        /// </summary>
        public static void del(Guid pk)
        {
            if (Login.get.BridgeOn)
            {
                Cidades obj = get(pk);
                obj.Status = Registro.Status.Deletado.toInt();
                save(obj);
            }
            else
            {
                CidadesDAL db = new CidadesDAL();
                db.where = "(" + SqlFilter.equalOnlyField<int>(() => db.tbl.Ide) + ")";
                db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk) };
                db.del();
            }
        }
        /// <summary>
        /// Targets the integer Id column, not the Guid Ide key, and always deletes physically,
        /// whatever the bridge state.
        /// </summary>
        public static void del(int ordem)
        {
            CidadesDAL db = new CidadesDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Id) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Id), SqlDbType.Int, ordem) };
            db.del();
        }
        /// <summary>
        /// Removes every row through CidadesDAL.delAll, regardless of Status or bridge state.
        /// </summary>
        public static void delAll()
        {
            CidadesDAL db = new CidadesDAL();
            db.delAll();
        }
        public static Cidades get(Guid pk)
        {
            CidadesDAL db = new CidadesDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk) };
            return db.get();
        }
        public static Cidades get(int ordem)
        {
            CidadesDAL db = new CidadesDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Id) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Id), SqlDbType.Int, ordem) };
            return db.get();
        }
        /// <summary>
        /// Matches on the city name alone. When several UFs share a name, which row comes back
        /// depends on db.get.
        /// </summary>
        public static Cidades get(String cidade)
        {
            CidadesDAL db = new CidadesDAL();
            db.where = "(" + SqlFilter.collateEqual<int>(() => db.tbl.Cidade) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Cidade), SqlDbType.VarChar, cidade) };
            return db.get();
        }
        /// <summary>
        /// Used by save, saveToBridge and importCidades. Both arguments are upper-cased, so a null
        /// uf or cidade raises NullReferenceException before any query runs.
        /// </summary>
        public static Cidades get(String uf, String cidade)
        {
            CidadesDAL db = new CidadesDAL();
            db.where = "(" + SqlFilter.collateEqual<int>(() => db.tbl.UF) + ") AND (" + SqlFilter.collateEqual<int>(() => db.tbl.Cidade) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.UF), SqlDbType.VarChar, uf.ToUpper()), SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Cidade), SqlDbType.VarChar, cidade.ToUpper()) };
            return db.get();
        }

        /// <summary>
        /// Queries through CidadesRepository instead of CidadesDAL. When First finds nothing it
        /// returns an empty Cidades, so callers never receive null.
        /// </summary>
        public static Cidades getByCodigoIBGE(int cod)
        {
            var db = new CidadesRepository();
            return db.First(i => i.Cod_Cidade == cod) ?? new Cidades();
        }
        public static List<Cidades> getAll()
        {
            CidadesDAL db = new CidadesDAL();
            return db.listAll();
        }
        /// <summary>
        /// Counts rows whose Data_Alteracao lies between BridgeBLL.DateRangeToSync.StartDate and
        /// EndDate, bound to the parameters suffixed "IN" and "FN". It uses the same filter as
        /// listByBridge, so the count matches the paged rows. No Status filter applies, so
        /// soft-deleted rows are counted.
        /// </summary>
        public static int countCidades()
        {
            CidadesDAL db = new CidadesDAL();
            db.where = "(" + SqlFilter.between<int>(() => db.tbl.Data_Alteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate), SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate) };

            return db.count();
        }
        /// <summary>
        /// Returns one page of the same date-range set, including rows marked Deletado. Ordering by
        /// Id gives a fixed order across pages, and BridgeBLL.SKIP and TAKE select the page.
        /// </summary>
        public static List<Cidades> listByBridge()
        {
            CidadesDAL db = new CidadesDAL();
            db.where = "(" + SqlFilter.between<int>(() => db.tbl.Data_Alteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate), SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate) };
            db.orderby = SqlField.onlyField<int>(() => db.tbl.Id) ?? "";
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }
        /// <summary>
        /// Excludes Deletado rows and sorts by city name. Unlike get(uf, cidade), the uf value is
        /// bound exactly as given, without upper-casing.
        /// </summary>
        public static List<Cidades> listByUF(String uf)
        {
            CidadesDAL db = new CidadesDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.UF) + ") AND (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.UF), SqlDbType.VarChar, uf), SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Deletado.toInt()) };
            db.orderby = SqlField.onlyField<int>(() => db.tbl.Cidade);
            return db.listOrderBy();
        }
        /// <summary>
        /// Always excludes Deletado rows. An empty order_by falls back to ascending Cod_Cidade;
        /// otherwise order_by is placed into the query text as given.
        /// </summary>
        public static List<Cidades> list(String search_criteria, String order_by, int skip, int take)
        {
            CidadesDAL db = new CidadesDAL();
            db.where = "(" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            db.orderby = (!String.IsNullOrEmpty(order_by) ? order_by : SqlOrderBy.ascending<int>(() => db.tbl.Cod_Cidade)) ?? "";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Deletado.toInt()) };
            if (!String.IsNullOrEmpty(search_criteria))
            {
                // Substring is safe here because the check above guarantees at least one
                // character.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    // With a leading '*', the rest is upper-cased and split on '*' into terms for
                    // likeAll over both Cidade and Cod_Cidade. Example: "*sao*paulo" gives the
                    // terms "SAO" and "PAULO".
                    List<string> values = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND ((" + SqlFilter.likeAll<int>(() => db.tbl.Cidade, values) + @")
                                OR (" + SqlFilter.likeAll<int>(() => db.tbl.Cod_Cidade, values, false) + "))";
                }
                else
                {
                    db.where += " AND ((" + SqlFilter.like<int>(() => db.tbl.Cidade) + @")
                                OR (" + SqlFilter.like<int>(() => db.tbl.Cod_Cidade, null, "", false) + "))";
                    // Without '*', the search is a prefix match on both columns. Example: "Camp"
                    // binds "Camp%" to each. Cod_Cidade is bound as VarChar, so leading digits of
                    // a code also match.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Cidade), SqlDbType.VarChar, search_criteria + '%'));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Cod_Cidade), SqlDbType.VarChar, search_criteria + '%'));
                }
            }
            db.skip = skip;
            db.take = take;
            return db.listPagination();
        }
        /// <summary>
        /// Maps a full state name to its two-letter code through equalsIgnoreCaseAccents; any name
        /// that matches none of the branches yields "EX".
        /// </summary>
        public static string convertToUf(string estado)
        {
            string uf = String.Empty;
            if (estado.equalsIgnoreCaseAccents("Acre"))
                uf = "AC";
            else if (estado.equalsIgnoreCaseAccents("Alagoas"))
                uf = "AL";
            else if (estado.equalsIgnoreCaseAccents("Amazonas"))
                uf = "AM";
            else if (estado.equalsIgnoreCaseAccents("Amapá"))
                uf = "AP";
            else if (estado.equalsIgnoreCaseAccents("Bahia"))
                uf = "BA";
            else if (estado.equalsIgnoreCaseAccents("Ceará"))
                uf = "CE";
            else if (estado.equalsIgnoreCaseAccents("Distrito Federal"))
                uf = "DF";
            else if (estado.equalsIgnoreCaseAccents("Espírito Santo"))
                uf = "ES";
            else if (estado.equalsIgnoreCaseAccents("Goiás"))
                uf = "GO";
            else if (estado.equalsIgnoreCaseAccents("Maranhão"))
                uf = "MA";
            else if (estado.equalsIgnoreCaseAccents("Minas Gerais"))
                uf = "MG";
            else if (estado.equalsIgnoreCaseAccents("Mato Grosso do Sul"))
                uf = "MS";
            else if (estado.equalsIgnoreCaseAccents("Mato Grosso"))
                uf = "MT";
            else if (estado.equalsIgnoreCaseAccents("Pará"))
                uf = "PA";
            else if (estado.equalsIgnoreCaseAccents("Paraíba"))
                uf = "PB";
            else if (estado.equalsIgnoreCaseAccents("Pernambuco"))
                uf = "PE";
            else if (estado.equalsIgnoreCaseAccents("Piauí"))
                uf = "PI";
            else if (estado.equalsIgnoreCaseAccents("Paraná"))
                uf = "PR";
            else if (estado.equalsIgnoreCaseAccents("Rio de Janeiro"))
                uf = "RJ";
            else if (estado.equalsIgnoreCaseAccents("Rio Grande do Norte"))
                uf = "RN";
            else if (estado.equalsIgnoreCaseAccents("Rondônia"))
                uf = "RO";
            else if (estado.equalsIgnoreCaseAccents("Roraima"))
                uf = "RR";
            else if (estado.equalsIgnoreCaseAccents("Rio Grande do Sul"))
                uf = "RS";
            else if (estado.equalsIgnoreCaseAccents("Santa Catarina"))
                uf = "SC";
            else if (estado.equalsIgnoreCaseAccents("Sergipe"))
                uf = "SE";
            else if (estado.equalsIgnoreCaseAccents("São Paulo"))
                uf = "SP";
            else if (estado.equalsIgnoreCaseAccents("Tocantíns"))
                uf = "TO";
            else
                uf = "EX";
            return uf;
        }
        /// <summary>
        /// Finds the UF, Cod_UF, Cod_Cidade and Cidade columns by name in the header line. If a
        /// header is missing, FindIndex returns -1 and indexing a row throws. status is passed by
        /// ref so the caller can read the current message, and progress is always reported as 23.
        /// Any exception is rethrown unchanged.
        /// </summary>
        public static void importCidades(BackgroundWorker worker, ref string status)
        {
            try
            {
                status = "Efetuando download do arquivo";
                worker.ReportProgress(23);
                var from = Tool.downloadCSV(UrlImport);
                Cidades obj = new Cidades();
                String[] columns = from.First().Split(';');
                int index_UF = Array.FindIndex(columns, i => i.Equals("UF"));
                int index_Cod_UF = Array.FindIndex(columns, i => i.Equals("Cod_UF"));
                int index_Cod_Cidade = Array.FindIndex(columns, i => i.Equals("Cod_Cidade"));
                int index_Cidade = Array.FindIndex(columns, i => i.Equals("Cidade"));
                int linha = 1;
                foreach (string line in from.Skip(1))
                {
                    // Cancellation is checked between rows; rows saved before it stay saved.
                    if (worker.CancellationPending) return;
                    status = "Importando linha " + linha;
                    worker.ReportProgress(23);
                    linha++;
                    String[] field = line.Split(';');
                    int parseIndexCodUF = 0;
                    int parseIndexCodCidade = 0;
                    // Rows whose Cod_UF or Cod_Cidade do not parse as integers are skipped
                    // silently.
                    if (Int32.TryParse(field[index_Cod_UF], out parseIndexCodUF) &&
                        Int32.TryParse(field[index_Cod_Cidade], out parseIndexCodCidade))
                    {
                        // Starting from the stored record keeps its Ide, so save updates that row
                        // rather than inserting a new one.
                        obj = get(field[index_UF], field[index_Cidade]);
                        if (field.Length >= index_UF) obj.UF = field[index_UF];
                        if (field.Length >= index_Cod_UF) obj.Cod_UF = Int32.Parse(field[index_Cod_UF]);
                        if (field.Length >= index_Cod_Cidade && Int32.TryParse(field[index_Cod_Cidade], out int val)) obj.Cod_Cidade = Int32.Parse(field[index_Cod_Cidade]);
                        if (field.Length >= index_Cidade) obj.Cidade = field[index_Cidade];
                        // Setting Status to Normal revives a row previously marked Deletado.
                        obj.Status = Registro.Status.Normal.toInt();
                        // Goes through the permission check and validation on every row, so one
                        // failing row aborts the rest of the import.
                        SaveAndValidPermissao(obj);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
