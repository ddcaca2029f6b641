using System;
using ApiMercos;
using System.Collections.Generic;
using ApiMercos.Requests;
using ApiMercos.Responses;
using ApiMercos.Providers;
using Entity;
using DAL;
using System.Data.SqlClient;
using System.Data;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using static BLL.Mercos.MercosBLL;
using System.ComponentModel;

namespace BLL.Mercos
{
    /// <summary>
    /// Pushes carriers changed within the sync date range to the remote service, one record at a
    /// time, creating those without a remote id and updating those that have one.
    /// </summary>
    public class TransportadoraMercosBLL
    {
        #region UP/PUT
        /// <summary>
        /// realiza o envio das informações para o Mercos
        /// </summary>
        /// <param name="workerMercos">Parametro para atualizar a barra de progresso da integração com o mercos
        /// <returns>Vazio</returns>
        public static void upTransportadora(BackgroundWorker workerMercos)
        {
            try
            {
                syncTransportadoraMercos();
                // The step counter only advances on success; the error line reuses the current
                // step number.
                step++; logHistory += string.Format("{0}>------ Tabela TRANSPORTADORA sincronizada com sucesso!{1}", step, Environment.NewLine);
            }
            catch (Exception excpt)
            {
                // Any failing carrier stops the rest of the carrier loop; the error is recorded in
                // both histories and not rethrown, so the overall sync run continues with the next
                // table.
                logHistory += string.Format("{0}>------ Erro: Falha em uma transportadora - {1} {2}", step, excpt.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha em uma transportadora - " + excpt.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                // Progress is reported through the shared worker rather than the workerMercos
                // parameter.
                worker.ReportProgress(10);
                // Runs on success and on failure, so the connection is always switched back to the
                // local database even when a carrier fails midway.
                Connection.Instance.changeToLocal();
            }
        }

        /// <summary>
        /// Busca no banco de dados as transportadoras que possuem a DataAlteração entre a DataInicial e a DataFinal e que o Tipo seja Transportadora
        /// <returns>Lista com as Transportadoras</returns>
        public static List<Cli_For> listTransportadoraForMercos()
        {
            Cli_ForDAL db = new Cli_ForDAL();
            // Only records whose change date falls inside the sync window and whose type is
            // carrier are picked, so unchanged carriers are never resent.
            db.where = $@"{SqlFilter.between<int>(() => db.tbl.DataAlteracao)} AND
                          {SqlFilter.equal<int>(() => db.tbl.Tipo)}
                         ";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, MercosBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, MercosBLL.DateRangeToSync.EndDate),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.Tipo), SqlDbType.VarChar, Cli_For.TIPO.transportadora.toStringDescription()),
            };

            return db.list();
        }

        /// <summary>
        /// Realiza a inserção e alteração das transportadoras para o Mercos
        /// <returns>Vazio</returns>
        public static void syncTransportadoraMercos()
        {
            List<Cli_For> listTransportadora = TransportadoraMercosBLL.listTransportadoraForMercos() ?? new List<Cli_For>();
            foreach (Cli_For transportadora in listTransportadora)
                TransportadoraMercosBLL.saveTransportadoraMercos(transportadora);
        }

        /// <summary>
        /// Realiza a inserção ou atualização das transportadoras para o Mercos dependendo se a Transportadora tem ou não foi ainda enviada, e depois atualiza a base local do IdMercos da transportadora
        /// <returns>Vazio</returns>
        public static void saveTransportadoraMercos(Cli_For transportadora)
        {
            // New records are sent only if they are not deleted and not inactive; a carrier
            // already known remotely is updated whatever its status, so deletions and
            // deactivations still reach the service.
            if (transportadora.IdMercos.isZero() && transportadora.Status.isNotApagado() && transportadora.Inativo == false)
                insertTransportadora(transportadora);
            else if(transportadora.IdMercos.isNotZero())
                updateTransportadora(transportadora);
        }

        /// <summary>
        /// Realiza a inserção das transportadoras no Mercos a partir do objeto criado no TransportadoraRequest
        /// <returns>Vazio</returns>
        private static void insertTransportadora(Cli_For transportadora)
        {
            TransportadoraProvider provider = new TransportadoraProvider();
            TransportadoraResponse response = provider.insertTransportadora(new TransportadoraRequest().createTransportadora(transportadora));
            // An insert without a returned id is treated as a failure, because saving an id of
            // zero would make the next run insert the same carrier again.
            if (response.IdMercos.isNotEmpty())
            {
                transportadora.IdMercos = response.IdMercos.toInt();
                // Saving the remote id locally is what turns later runs of this carrier into
                // updates instead of duplicate inserts.
                Cli_ForBLL.saveWithValidPermission(transportadora, Cli_For.VALIDACAO_CADASTRO_CLIENTE.SEM_VALIDACAO);
            }
            else
                throw new Exception("A integração não está retornando com o valor do Id Mercos, por favor entrar em contato com o suporte.");
        }

        /// <summary>
        /// Realiza a alteração das transportadoras no Mercos a partir do objeto criado no TransportadoraRequest
        /// <returns>Vazio</returns>
        private static void updateTransportadora(Cli_For transportadora)
        {
            TransportadoraProvider provider = new TransportadoraProvider();
            provider.putTransportadora(new TransportadoraRequest().createTransportadora(transportadora));
        }
        #endregion
    }
}
