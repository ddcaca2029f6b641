/*
 * Sends the product classes changed within DateRangeToSync to the remote categories resource.
 * upClasse lists those classes, and saveClasseMercos decides for each one whether to create or
 * update it. A create writes the returned remote id back to the local row through updateIdMercos.
 * The run shares step, logHistory, errorHistory, worker and DateRangeToSync through the static
 * import of MercosBLL, and it leaves the connection set to local when it ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using ApiMercos;
using ApiMercos.Providers;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Enumerators;
using Util.Extensions;
using static BLL.Mercos.MercosBLL;

namespace BLL.Mercos
{
    /// <summary>
    /// Pushes the product classes changed within the sync date range to the remote service as
    /// product categories (the categoria_id that products are sent with), creating those without a
    /// remote id and updating those that have one.
    /// </summary>
    public class ClasseMercosBLL
    {
        /// <summary>
        /// A product category of the remote service.
        /// </summary>
        public class CategoriaMercos : ModelBaseMercos
        {
            public static string categoriaUri = "categorias";

            public int id { get; set; }
            public string nome { get; set; }
            public bool excluido { get; set; }

            /// <summary>
            /// A deleted class goes out with excluido true, and a class never sent carries id 0.
            /// </summary>
            public static CategoriaMercos create(Classe classe) =>
                new CategoriaMercos { id = classe.IdMercos, nome = classe.Nome, excluido = !classe.Status.isNotApagado() };
        }

        public class CategoriaProvider : CadastroProvider<CategoriaMercos, CategoriaMercos>
        {
            protected override string resourceUri => CategoriaMercos.categoriaUri;

            public CategoriaMercos insertCategoria(CategoriaMercos request) => insert(request);

            /// <summary>
            /// The remote record is addressed by request.id, so only classes that already hold an
            /// IdMercos can be put.
            /// </summary>
            public CategoriaMercos putCategoria(CategoriaMercos request) => put(request, request.id);
        }

        /// <summary>
        /// The first failing class ends the loop, so the classes after it are not sent in this run.
        /// </summary>
        public static void upClasse(BackgroundWorker workerMercos)
        {
            try
            {
                foreach (Classe classe in listClasseForMercos())
                    saveClasseMercos(classe);
                // step advances only when every class was sent without an exception.
                step++; logHistory += string.Format("{0}>------ Tabela CLASSE sincronizada com sucesso!{1}", step, Environment.NewLine);
            }
            catch (Exception excpt)
            {
                // Recorded and not rethrown, so the run goes on with the next table.
                logHistory += string.Format("{0}>------ Erro: Falha em uma classe - {1} {2}", step, excpt.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha em uma classe - " + excpt.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                // This runs on success and on failure alike, so progress 10 is reported and the
                // connection returns to local either way.
                worker.ReportProgress(10);
                Connection.Instance.changeToLocal();
            }
        }

        public static List<Classe> listClasseForMercos()
        {
            ClasseDAL db = new ClasseDAL();
            // The IN and FN suffixes name the two bounds, and the parameters below must use the
            // same suffixes.
            db.where = SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN");
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, DateRangeToSync.EndDate)
            };
            return db.list();
        }

        public static void saveClasseMercos(Classe classe)
        {
            // With IdMercos 0 and not deleted, the class is created; with IdMercos 0 and deleted,
            // it is never sent. Any other IdMercos is put, deleted or not, with excluido set from
            // the status.
            if (classe.IdMercos.isZero() && classe.Status.isNotApagado())
                insertClasse(classe);
            else if (classe.IdMercos.isNotZero())
                new CategoriaProvider().putCategoria(CategoriaMercos.create(classe));
        }

        private static void insertClasse(Classe classe)
        {
            var response = new CategoriaProvider().insertCategoria(CategoriaMercos.create(classe));
            // Without the remote id the next run would create the category again.
            if (response.IdMercos.isEmpty())
                throw new Exception("A integração não está retornando com o valor do Id Mercos, por favor entrar em contato com o suporte.");
            // The id in the response is converted with toInt before it is stored on the class.
            classe.IdMercos = response.IdMercos.toInt();
            updateIdMercos(classe);
        }

        /// <summary>
        /// Writes only the IdMercos column, matching the row by Codigo.
        /// </summary>
        public static void updateIdMercos(Classe classe)
        {
            ClasseDAL db = new ClasseDAL();
            // Only IdMercos is set, and the row is found by Codigo, so the class must already
            // exist locally with that code.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.IdMercos);
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Codigo);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdMercos), SqlDbType.Int, classe.IdMercos),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, classe.Codigo)
            };
            db.updateField();
        }
    }
}
