/*
 * Sends price tables changed within MercosBLL.DateRangeToSync to the Mercos API, excluding tables
 * flagged as cost tables. The entry point runs the sync and records the outcome in MercosBLL's
 * shared step counter and histories. Each table is created remotely if it has no Mercos id yet,
 * and the returned id is then saved locally. Otherwise it is updated.
 */
using ApiMercos.Providers;
using ApiMercos.Requests;
using BLL.Mercos;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using Util.Extensions;

namespace BLL.Mercos
{
    public class TabelaPrecoMercosBLL
    {
        /// <summary>
        /// This follows the same pattern as the product sync. The first failing table stops the
        /// loop, the error is appended to the histories, and progress and the switch back to the
        /// local connection happen in finally either way.
        /// </summary>
        public static void upTabelaPreco(BackgroundWorker workerMercos)
        {
            try
            {
                syncTabelaPrecoMercos();
                MercosBLL.step++;
                MercosBLL.logHistory += string.Format("{0}>------ Tabela TABELA PRECO sincronizada com sucesso!{1}", MercosBLL.step, Environment.NewLine);
            }
            catch (Exception ex)
            {
                MercosBLL.logHistory += string.Format("{0}>------ Erro: Falha em uma tabela preco - {1} {2}", MercosBLL.step, ex.getExceptionMessage(), Environment.NewLine);
                MercosBLL.errorHistory += "Erro: Falha em uma tabela preco - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                MercosBLL.worker.ReportProgress(10);
                Connection.Instance.changeToLocal();
            }
        }
        public static List<TabelaPreco> listTabelaPrecoForMercos()
        {
            TabelaPrecoDAL db = new TabelaPrecoDAL();
            // The notEqual filter with a true bit parameter leaves out tables whose Custo flag is
            // set.
            db.where = SqlFilter.between(() => db.tbl.DataAlteracao) + " AND\r\n                          " + SqlFilter.notEqual(() => db.tbl.Custo);
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, MercosBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, MercosBLL.DateRangeToSync.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Custo), System.Data.SqlDbType.Bit, true)
            };
            return db.list();
        }
        public static void syncTabelaPrecoMercos()
        {
            List<TabelaPreco> tbply = listTabelaPrecoForMercos() ?? new List<TabelaPreco>();

            foreach (var tb in tbply)
                saveTabelaPrecoMercos(tb);
        }
        /// <summary>
        /// Creation requires no id, a status that is not deleted, and an active table. An
        /// already-linked table is updated even when inactive or deleted. An unlinked table that is
        /// inactive or deleted is skipped.
        /// </summary>
        public static void saveTabelaPrecoMercos(TabelaPreco tabela)
        {
            if (tabela.IdMercos.isZero() && tabela.Status.isNotApagado() && !tabela.Inativo)
                insertTabelaPreco(tabela);

            else if (tabela.IdMercos.isNotZero())
                updateTabelaPreco(tabela);
        }
        private static void insertTabelaPreco(TabelaPreco tabela)
        {
            TabelaPrecoProvider tbp = new TabelaPrecoProvider();
            // A missing id in the response throws and aborts the remaining tables. Otherwise the
            // id is stored through a full save of the table record.
            var tbpr = tbp.insertTabelaPreco(new TabelaPrecoRequest().createTabelaPrecoRequest(tabela));

            if (tbpr.IdMercos.isNotEmpty())
            {
                tabela.IdMercos = tbpr.IdMercos.toInt();
                TabelaPrecoBLL.save(tabela);
            }
            else
                throw new Exception("A integração não está retornando com o valor do Id Mercos, por favor entrar em contato com o suporte.");
        }
        private static void updateTabelaPreco(TabelaPreco tabela)
        {
            TabelaPrecoProvider tbp = new TabelaPrecoProvider();
            tbp.putTabelaPreco(new TabelaPrecoRequest().createTabelaPrecoRequest(tabela));
        }
    }
}
