using ApiMercos;
using ApiMercos.Providers;
using ApiMercos.Requests;
using ApiMercos.Responses;
using Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;
using Util.Enumerators;
using static BLL.Mercos.MercosBLL;
using DAL;
using DALCore.Databases.SqlRecords;

namespace BLL.Mercos
{
    /// <summary>
    /// Pushes open receivable installments of clients already known remotely, and updates
    /// previously sent installments whose situation has since changed.
    /// </summary>
    public class FinanceiroContaMercosBLL
    {
        #region UP/PUT
        /// <summary>
        /// realiza o envio das informações para o Mercos
        /// </summary>
        /// <param name="workerMercos">Parametro para atualizar a barra de progresso da integração com o mercos
        /// <returns>Vazio</returns>
        public static void upFinanceiroConta(BackgroundWorker workerMercos)
        {
            try
            {
                syncFinanceiroContaMercos();
                // The step counter only advances on success; the error line reuses the current
                // step number.
                step++; logHistory += string.Format("{0}>------ Tabela FINANCEIRO CONTA sincronizada com sucesso!{1}", step, Environment.NewLine);
            }
            catch (Exception excpt)
            {
                // One failing installment aborts the remaining installments of this table; the
                // message carries the installment details added in the sync loop, and the error is
                // swallowed so the run goes on.
                logHistory += string.Format("{0}>------ Erro: Falha em um financeiro conta - {1} {2}", step, excpt.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha em um financeiro conta - " + excpt.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
                // Always switches back to the local database, even after a failure.
                Connection.Instance.changeToLocal();
            }
        }

        /// <summary>
        /// Busca no banco de dados as contas que possuem a DataAlteração entre a DataInicial e a DataFinal, Pagar_Receber sendo Receber, Situacao Aberta ou que possuem IdMercos diferente de 0 e que a situação não seja aberta, o Tipo ser Financeiro e que possuem cliente com IdMercos diferente de 0
        /// <returns>Lista com as contas</returns>
        public static List<Financeiro_Conta> listFinanceiroContaForMercos()
        {
            Financeiro_ContaDAL db = new Financeiro_ContaDAL();
            db.select = $@"{db.tbl.allFields()},
                           {SqlField.get<int>(()=> db.tbl.ClienteDR.Ide)},
                           {SqlField.get<int>(()=> db.tbl.ClienteDR.IdMercos)}";
            // The client columns come from this left join; the client filters below still drop
            // installments without a matching client.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS)??"";
            // Open installments are always picked; non-open ones only if they were sent before, so
            // closing or settling an installment reaches the service while closed ones never sent
            // stay local.
            db.where = $@"{SqlFilter.between<int>(() => db.tbl.Data_Alteracao)} AND
                          {SqlFilter.equal<int>(() => db.tbl.Pagar_Receber)} AND 
                          ({SqlFilter.equal<int>(() => db.tbl.Situacao)} OR ({SqlFilter.notEqual<int>(() => db.tbl.Situacao, null, "notAberta")} AND {SqlFilter.notEqual<int>(() => db.tbl.IdMercos)})) AND
                          {SqlFilter.equal<int>(() => db.tbl.Tipo)} AND 
                          {SqlFilter.notEqual<int>(() => db.tbl.Status)} AND 
                          {SqlFilter.notEqual<int>(() => db.tbl.ClienteDR.IdMercos)} AND 
                          {SqlFilter.notEqual<int>(() => db.tbl.ClienteDR.Status)} AND 
                          {SqlFilter.equal<int>(() => db.tbl.ClienteDR.Tipo)}
                         ";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, MercosBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, MercosBLL.DateRangeToSync.EndDate),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.Pagar_Receber), SqlDbType.VarChar, Financeiro_Conta.PAGAR_RECEBER.receber.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.Situacao), SqlDbType.VarChar, Financeiro_Conta.SITUACAO.aberta.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.Situacao, null, "notAberta"), SqlDbType.VarChar, Financeiro_Conta.SITUACAO.aberta.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.IdMercos), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.Tipo), SqlDbType.VarChar, Financeiro_Conta.TIPO.financeiro.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.ClienteDR.Tipo), SqlDbType.VarChar, Cli_For.TIPO.cliente.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.ClienteDR.IdMercos), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.ClienteDR.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
            };

            return db.listForMercos();
        }

        /// <summary>
        /// Busca os valores para colocar no campo NumeroDoc e concatena tudo
        /// </summary>
        /// <param name="financeiroConta">Financeiro que contem as informações que serão enviadas para o Mercos</param>
        /// <returns>String concatenada da Filial, Sequencia, NFe, NFCe, Fatura ou Id e da Parcela</returns>
        private static string getNumeroDocForMercos(Financeiro_Conta financeiroConta)
        {
            // Builds branch code, then the first nonzero document source in priority order
            // sequence, NFe, NFCe, invoice, id, then the installment description; e.g. branch 2,
            // sequence 0, NFe 1534 and installment 1/3 give 2-1534.1/3.
            string concat = $"{financeiroConta.Filial.Codigo}-";
            if (financeiroConta.Sequencia.isNotZero())
                concat += financeiroConta.Sequencia + ".";
            else if (financeiroConta.NFe.isNotZero())
                concat += financeiroConta.NFe + ".";
            else if (financeiroConta.NFCe.isNotZero())
                concat += financeiroConta.NFCe + ".";
            else if (financeiroConta.Fatura.isNotEmpty())
                concat += financeiroConta.Fatura + ".";
            else if (financeiroConta.Id.isNotZero())
                concat += $"{financeiroConta.Id}.";
            // If every source is empty, the result is only the branch code, a dash and the
            // installment description.
            concat += financeiroConta.Parcela_Descricao;

            return concat;
        }

        /// <summary>
        /// Faz a busca de todas as contas, e realiza a inserção e alteração de cada dependendo do valor no IdMercos
        /// <returns>Vazio</returns>
        public static void syncFinanceiroContaMercos()
        {
            List<Financeiro_Conta> listFinanceiroConta = FinanceiroContaMercosBLL.listFinanceiroContaForMercos() ?? new List<Financeiro_Conta>();
            foreach (Financeiro_Conta financeiroConta in listFinanceiroConta)
            {
                try
                {
                    saveFinanceiroContaMercos(financeiroConta, getNumeroDocForMercos(financeiroConta));
                }
                catch (Exception excpt)
                {
                    // Rethrows with the installment's local id, client, document number, amount
                    // and due date so the logged error identifies the record; the stack of the
                    // original exception is not kept.
                    throw new Exception($"{excpt.Message} - conta ide: {financeiroConta.Ide} - cliente ide: {financeiroConta.Cliente.Ide} - Num doc: {getNumeroDocForMercos(financeiroConta)} - valor: {financeiroConta.Valor} - vencimento: {financeiroConta.Vencimento}");
                }
            }
        }

        /// <summary>
        /// Verifica se a conta tem ou não o Id Mercos, e chama o método de inserir ou alterar passando a conta e o NumeroDoc
        /// <returns>Vazio</returns>
        public static void saveFinanceiroContaMercos(Financeiro_Conta financeiroConta, string numeroDoc)
        {
            // A zero remote id means the installment was never sent; anything else is treated as
            // an update.
            if (financeiroConta.IdMercos.isZero())
                insertFinanceiroConta(financeiroConta, numeroDoc);
            else
                updateFinanceiroConta(financeiroConta, numeroDoc);
        }

        /// <summary>
        /// Realiza a inserção das contas no mercos a partir do objeto criado no FinanceiroContaRequest, e através da resposta recebida, atualiza a conta criada para armazenar o Id Mercos dela
        /// <returns>Vazio</returns>
        private static void insertFinanceiroConta(Financeiro_Conta financeiroConta, string numeroDoc)
        {
            FinanceiroContaProvider provider = new FinanceiroContaProvider();
            FinanceiroContaResponse response = provider.insertFinanceiroConta(new FinanceiroContaRequest().createFinanceiroContaRequest(financeiroConta, financeiroConta.Cliente.IdMercos, numeroDoc));
            // An insert without a returned id is treated as a failure, because saving an id of
            // zero would make the next run insert the same installment again.
            if (response.IdMercos.isNotEmpty())
            {
                financeiroConta.IdMercos = response.IdMercos.toInt();
                // Storing the remote id makes later runs update instead of inserting a duplicate,
                // and lets the installment stay selected once it is no longer open.
                Financeiro_ContaBLL.save(financeiroConta, false);
            }
            else
                throw new Exception("A integração não está retornando com o valor do Id Mercos, por favor entrar em contato com o suporte.");
        }

        /// <summary>
        /// Realiza a alteração das contas no mercos a partir do objeto criado no FinanceiroContaRequest
        /// <returns>Vazio</returns>
        private static void updateFinanceiroConta(Financeiro_Conta financeiroConta, string numeroDoc)
        {
            FinanceiroContaProvider provider = new FinanceiroContaProvider();
            provider.putFinanceiroConta(new FinanceiroContaRequest().createFinanceiroContaRequest(financeiroConta, financeiroConta.Cliente.IdMercos, numeroDoc));
        }
        #endregion
    }
}
