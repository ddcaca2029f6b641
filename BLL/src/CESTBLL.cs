/*
 * Business rules for CEST records, each carrying a code, a name, a semicolon-separated NCM list,
 * an inactive flag and a status. Normal saves go through the static repository and commit straight
 * away, while bridge sync, delete-by-code and lookups build CESTDAL queries whose parameter names
 * come from the same column expressions as the filter. Deletion is a hard delete or a soft delete,
 * depending on whether the bridge is on. A CSV import merges rows into existing records by code.
 * NCM lookups try shorter and shorter prefixes until some CEST lists that exact prefix.
 */
namespace BLL
{
    using System.Linq;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Entity;
    using DAL;
    using DAL.DataRecords;
    using DAL.Repositorys;
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using Util;
    using Util.Exceptions;
    using Util.Enumerators;
    using Util.Extensions;
    using System;
    using System.Collections.ObjectModel;

    public class CESTBLL
    {
        /// <summary>
        /// Shared by every static method below, so Add/Update and Commit in save act on one
        /// repository instance for the whole process.
        /// </summary>
        static Repository<CEST> db = new CESTRepository();

        /// <summary>
        /// Source that the import downloads when no local file path is given.
        /// </summary>
        private static string UrlImport = "http://downloads.example/files/cest.csv";

        /// <summary>
        /// True when no row has obj.Ide; saveToBridge uses it to choose between insert and update.
        /// </summary>
        public static bool valNotExists(CEST obj)
        {
            var CESTDAL = new CESTDAL();
            CESTDAL.where = SqlFilter.parenteses(SqlFilter.equal(()=> CESTDAL.tbl.Ide));

            CESTDAL.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return CESTDAL.notExists();
        }
        /// <summary>
        /// Writes a record arriving from bridge sync. During sync the incoming Data_Alteracao is
        /// kept, because the timestamp is only overwritten outside sync.
        /// </summary>
        public static void saveToBridge(CEST obj)
        {
            // valida guid e gera novo
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();

            // atualiza a data de alteração
            if(!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;

            // If the stored row with this code has a different Ide, that row is deleted by code
            // first, so inserting obj does not clash on a duplicate code.
            var cest = getByCodigo(obj.Codigo);
            var CESTDAL = new CESTDAL();

            // se a guid for diferente do valor do servidor deleta pelo codigo para não dar erro de codigo duplicado
            if (!obj.Ide.Equals(cest.Ide))
                delByCodigo(cest.Codigo);

            if (valNotExists(obj))
                CESTDAL.insert(obj);
            else
                CESTDAL.update(obj);
        }
        /// <summary>
        /// An empty Ide means a new record: a Guid is assigned and the record is added, otherwise
        /// it is updated. An empty CEST returned by get() therefore becomes an insert.
        /// </summary>
        public static void save(CEST obj)
        {
            obj.Data_Alteracao = DateTime.Now;

            if (obj.Ide.Equals(Guid.Empty))
            {
                obj.Ide = Guid.NewGuid();
                db.Add(obj);
            }
            else
                db.Update(obj);

            db.Commit();
        }
        public static void SaveAndValidPermissao(CEST obj)
        {
            if(!Login.get.IsSyncBridge) CommonBLL.valPermissao(Tela.CEST, Tipo.Gravar);
            save(obj);
        }
        /// <summary>
        /// Checks that no product uses the CEST and that the user may delete, then logs and deletes
        /// in one transaction. Any exception rolls the transaction back and is rethrown.
        /// </summary>
        public static void del(Guid pk)
        {
            try
            {
                isValidDelete(pk);

                CommonBLL.valPermissao(Tela.CEST, Tipo.Apagar);

                DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Tela.CEST.logApagou(pk.ToString()), Tela.CEST);

                // With the bridge off the row is removed physically; with it on the row is kept
                // and marked as deleted, so the change is saved and its new timestamp falls inside
                // the sync range.
                if (!Login.get.BridgeOn)
                {
                    CESTDAL CESTDAL = new CESTDAL();
                    CESTDAL.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(()=> CESTDAL.tbl.Ide));

                    CESTDAL.param = new List<System.Data.SqlClient.SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk)
                    };

                    CESTDAL.del();
                }
                else
                {
                    var cest = get(pk);
                    // marca como apagado
                    cest.Status = ((Int16)Registro.Status.apagado).toInt();
                    CESTBLL.SaveAndValidPermissao(cest);
                }

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        /// <summary>
        /// Comparison is upper-cased on the column side and may match more than one row, all of
        /// which are removed.
        /// </summary>
        public static void delByCodigo(string codigo)
        {
            try
            {
                var CESTDAL = new CESTDAL();
                CESTDAL.where = SqlFilter.parenteses(SqlFilter.upperEqualOnlyField(()=> CESTDAL.tbl.Codigo));

                CESTDAL.param = new List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.Codigo), System.Data.SqlDbType.VarChar, codigo)
                };

                CESTDAL.del();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// A product with a non-empty Codigo linked to this CEST blocks deletion.
        /// </summary>
        public static void isValidDelete(Guid ide)
        {
            var prod = ProdutoBLL.getProdutobyCEST(ide);
            if(!String.IsNullOrEmpty(prod.Codigo))
                throw new ExceptionFP("O CEST não pode ser excluido pois está em uso no produto " + prod.Codigo);
        }
        /// <summary>
        /// Deleted records are skipped, and filtraInativos also skips inactive ones. When nothing
        /// matches, an empty CEST is returned instead of null, so callers check its fields.
        /// </summary>
        public static CEST get(string codigo, bool filtraInativos = false)
        {
            int apagado = ((Int32)Registro.Status.apagado).toInt();
            if (!filtraInativos)
                return db.First(i => i.Codigo == codigo && !i.Status.Equals(apagado)) ?? new CEST();
            else
                return db.First(i => i.Codigo == codigo && (i.Inativo == false) && !i.Status.Equals(apagado)) ?? new CEST();
        }
        public static CEST get(Guid ide, bool filtraInativos = false)
        {
            int apagado = ((Int32)Registro.Status.apagado).toInt();
            if (!filtraInativos)
                return db.First(i => i.Ide == ide && !i.Status.Equals(apagado)) ?? new CEST();
            else
                return db.First(i => i.Ide == ide && (i.Inativo == false) && !i.Status.Equals(apagado)) ?? new CEST();
        }
        /// <summary>
        /// Returns a deferred query: the predicates are only combined here, and run when the caller
        /// enumerates the result.
        /// </summary>
        public static IQueryable<CEST> list(string search_criteria, bool filtraInativos = false)
        {
            int apagado = ((Int32)Registro.Status.apagado).toInt();

            // outros filtros que acompanham
            System.Linq.Expressions.Expression<Func<CEST, bool>> predicate2 = null;
            System.Linq.Expressions.Expression<Func<CEST, bool>> predicate4 = null;
            System.Linq.Expressions.Expression<Func<CEST, bool>> predicate = null;
            System.Linq.Expressions.Expression<Func<CEST, bool>> predicate5 = null;


            // Code "0" is always left out of listings.
            predicate = e => !e.Codigo.Equals("0");
            // filtra ativo/inativo
            predicate5 = i => !i.Status.Equals(apagado);
            predicate = predicate.And(predicate5);

            if (!string.IsNullOrEmpty(search_criteria))
            {
                // A leading "*" switches to substring search on the rest of the text. For example,
                // "*agua" matches any Nome or Codigo containing "agua", while "agua" matches only
                // values that start with it.
                if (search_criteria.Substring(0, 1).Equals("*"))
                    predicate2 = e => e.Nome.Contains(search_criteria.Substring(1)) || e.Codigo.Contains(search_criteria.Substring(1)); //pega qualquer parte do campo
                else
                    predicate2 = e => e.Nome.StartsWith(search_criteria) || e.Codigo.StartsWith(search_criteria); //pega so do inicio do campo

                // adiciona no predicate
                predicate = predicate.And(predicate2);
            }

            if (filtraInativos)
            {
                predicate4 = e => e.Inativo == false;

                predicate = predicate.And(predicate4);
            }
            return db.Get(predicate);
        }

        /// <summary>
        /// Status is a ref parameter, so each assignment goes straight to the caller's variable
        /// while the import runs.
        /// </summary>
        public static void importCest(IProgress<int> progress, ref string status, string caminhoArquivo)
        {
            status = "Processando...";
            progress.Report(1);

            string[] linhasArquivo = Util.Tool.downloadCsvOrCarregaArquivo(UrlImport, caminhoArquivo);

            var cest = new CEST();
            // The header row gives the column positions. A missing column gets an index that fails
            // isGreaterThanEqualToZero, and every field guarded by that check is then skipped.
            var campos = linhasArquivo.First().Split(';');

            var qtdLinha = linhasArquivo.Skip(1).Count();

            var codigo = campos.getIndex("Codigo");
            var ncm = campos.getIndex("NCM");
            var nome = campos.getIndex("Nome");
            var inativo = campos.getIndex("Inativo");

            int linha = 1;
            // Each data row updates the record with the same padded code if one exists; otherwise
            // it fills a new CEST, which save inserts.
            foreach (var item in linhasArquivo.Skip(1))
            {
                status = string.Format("{0} {1} de {2}.", "Importando linha", linha, qtdLinha);
                progress.Report(23);
                linha++;

                //Quando está entre aspas deve retorna a string completa.
                //Exemplo: "Gasto de  saude e higiene ;Excluido outro uso  5406" não deve quebrar Gasto de Saúde e higiene também.
                var regex = new Regex(@";(?=(?:[^""]*""[^""]*"")*(?![^""]*""))");

                string[] itemCSV = regex.Split(item); 
                if (itemCSV.Length > nome && nome.isGreaterThanEqualToZero())
                    itemCSV[nome] = itemCSV[nome].Trim('"'); // tira as aspas

                // Codes are left-padded to seven digits, so "105300" becomes "0105300" and matches
                // stored codes.
                var codigoCsv = itemCSV.Length > codigo && codigo.isGreaterThanEqualToZero() ? itemCSV[codigo].PadLeft(7, '0') : ""; // 7 zeros antes do código

                cest = get(codigoCsv, false);

                //se for maior que zero pois o indice do array começa a contar do 0
                if (itemCSV.Length > codigo && codigo.isGreaterThanEqualToZero())
                    cest.Codigo = codigoCsv;

                if (itemCSV.Length > ncm && ncm.isGreaterThanEqualToZero())
                    cest.NCM = setCestComMaisDeUmNcm(cest.NCM, itemCSV[ncm]);

                if (itemCSV.Length > nome && nome.isGreaterThanEqualToZero())
                    cest.Nome = itemCSV[nome];

                if (itemCSV.Length > inativo && inativo.isGreaterThanEqualToZero())
                    cest.Inativo = itemCSV[inativo].Equals("1");

                SaveAndValidPermissao(cest);
            }

            status = "Processo concluído.";
        }

        /// <summary>
        /// Appends codigoNcm unless it is already in the list. For example, "2201;2202" plus "2202"
        /// stays unchanged, and plus "2203" gives "2201;2202;2203". An empty list simply becomes
        /// codigoNcm.
        /// </summary>
        private static string setCestComMaisDeUmNcm(string cestNcms, string codigoNcm)
        {
            if (cestNcms.isNotEmpty())
            {
                //SE O CÓDIGO ATUAL NÃO EXISTIR EM CASO DE CÓDIGOS REPETIDOS
                var array = cestNcms.Split(';');
                if (!array.Contains(codigoNcm))
                    cestNcms = cestNcms + ";" + codigoNcm;
            }
            else
            {
                cestNcms = codigoNcm;
            }

            return cestNcms;
        }

        public static ObservableCollection<NcmContainer> convertNcmStringToObservableCollection(string NCMs)
        {
            // Empty pieces are dropped, so "2201;;2202" yields two items.
            return new ObservableCollection<NcmContainer>(NCMs.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).Select(i => new NcmContainer { NCM = i }));
        }

        public static CEST getByCodigo(string codigo)
        {
            CESTDAL CESTDAL = new CESTDAL();
            CESTDAL.where = SqlFilter.parenteses(SqlFilter.equal(()=> CESTDAL.tbl.Codigo));

            CESTDAL.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.Codigo), System.Data.SqlDbType.VarChar, codigo)
            };

            return CESTDAL.get();
        }

        public static List<CEST> listByIde(List<Guid> idesCest)
        {
            // Returns early, so no query is built with an empty IN list, which SQL would reject.
            if (!idesCest.Any())
                return new List<CEST>();

            CESTDAL CESTDAL = new CESTDAL();
            CESTDAL.where = SqlFilter.parenteses(SqlFilter.inForGuid(()=> CESTDAL.tbl.Ide,idesCest));

            // The IN filter is built from idesCest itself, and the parameter list stays empty.
            CESTDAL.param = new List<System.Data.SqlClient.SqlParameter>();

            return CESTDAL.list();
        }

        /// <summary>
        /// Only 8-character NCMs are searched; any other length returns an empty CEST.
        /// </summary>
        public static CEST getByNCM(string ncm)
        {
            CEST cest = new CEST();

            if (ncm.Length == 8)
            {
                // Tries the full NCM and then shorter prefixes down to two characters, so the most
                // specific match wins. For "22021000" the order is "22021000", "2202100",
                // "220210", down to "22".
                for (int digitos = 8; digitos >= 2; digitos--)
                {
                    var ncms = ncm.Length == digitos ? ncm : ncm.Substring(0, digitos);
                    var resp = listByNcm(ncms);

                    foreach (var i in resp)
                    {
                        if (cest.Ide.isNotEmpty())
                            break;

                        // The LIKE query can return rows that contain the prefix only inside a
                        // longer NCM. A row is accepted only if one of its listed NCMs, reduced to
                        // digits, equals the prefix exactly. The first such row found is kept.
                        if (i.NCM.Split(';').Any(i1 => i1.removeCaracteresExcetoOnlyNumero().Equals(ncms)))
                            cest = i;
                    }

                    if (cest.Ide.isNotEmpty())
                        break;
                }
            }

            return cest;
        }
        /// <summary>
        /// Returns active, non-deleted CESTs whose NCM column contains the given text anywhere,
        /// since the value is wrapped in "%" on both sides.
        /// </summary>
        public static List<CEST> listByNcm(string ncm)
        {
            var CESTDAL = new CESTDAL();
            CESTDAL.where = SqlFilter.like(()=> CESTDAL.tbl.NCM, null, "", true, new List<string> { "." }) + @" AND
                          " + SqlFilter.equal(()=> CESTDAL.tbl.Inativo) + @" AND
                          " + SqlFilter.notEqual(()=> CESTDAL.tbl.Status);
            CESTDAL.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.NCM), System.Data.SqlDbType.VarChar, "%" + ncm + "%"),
                SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.Inativo), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.Status), System.Data.SqlDbType.Int, ((Int16)Registro.Status.apagado).toInt())
            };

            return CESTDAL.list();
        }

        /// <summary>
        /// The NCM must be 1 to 8 digits. It is rejected if getByNCM finds a CEST for it, which
        /// happens only for 8-digit input, or if it appears between semicolons in the joined
        /// current list. The message shows the other CEST's code, or codAtual when the clash is in
        /// the current list.
        /// </summary>
        public static void valNcm(ObservableCollection<NcmContainer> itemsNCM, string NcmIncluir, string codAtual)
        {
            string codNcm = getByNCM(NcmIncluir).Codigo;

            if (!new Regex(@"^[0-9]{1,8}$").IsMatch(NcmIncluir))
                throw new ExceptionFP("NCM inválido");
            else if (codNcm.isNotEmpty() || itemsNCM.join(";").Contains(string.Format(";{0};", NcmIncluir)))
                throw new ExceptionFP("NCM já está vinculado a outro CEST" + string.Format(" ({0})", codNcm.isEmpty() ? codAtual : codNcm));
        }

        /// <summary>
        /// Counts rows changed inside the bridge sync date range; the "IN" and "FN" suffixes tie
        /// the between placeholders to the two date parameters.
        /// </summary>
        public static int countCest()
        {
            int resultado;

            try
            {
                CESTDAL CESTDAL = new CESTDAL();
                CESTDAL.where = SqlFilter.parenteses(SqlFilter.between(()=> CESTDAL.tbl.Data_Alteracao, null, "IN","FN"));

                CESTDAL.param = new List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                    SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
                };

                resultado = CESTDAL.count();
            }
            catch (Exception)
            {
                throw;
            }
            return resultado;
        }
        /// <summary>
        /// Returns one page of the same rows that countCest counts.
        /// </summary>
        public static List<CEST> listByBridge()
        {
            CESTDAL CESTDAL = new CESTDAL();
            CESTDAL.where = SqlFilter.parenteses(SqlFilter.between(()=> CESTDAL.tbl.Data_Alteracao, null, "IN", "FN"));

            CESTDAL.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(()=> CESTDAL.tbl.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };

            // Ordering by code keeps the rows in a fixed order, so the skip/take pages from
            // BridgeBLL neither repeat nor miss rows.
            CESTDAL.orderby = SqlOrderBy.ascending(()=> CESTDAL.tbl.Codigo) ?? "";
            CESTDAL.skip = BridgeBLL.SKIP;
            CESTDAL.take = BridgeBLL.TAKE;
            return CESTDAL.listPagination();
        }
    }
}
