/*
 * Brings an SQL Server database forward by one fixed step of data and schema changes. It registers
 * MDFe web-service endpoint rows in NFe_WebServices for 23 UF codes. It then adds and drops
 * columns on Filial, Veiculo, Movimento and Movimento_NFe, and creates the MovimentoMDFe table.
 * The single static method upVersion247 sends a fixed sequence of T-SQL commands through
 * AtualizaBancoBLL.runCommandDB, announcing the steps by appending lines to the shared
 * UpdateAutomaticUI.logHistory list and calling updateLog. Every command carries an IF NOT EXISTS
 * or IF EXISTS guard, so a database that already holds a change is left as it is when the method
 * runs again.
 */
using BLL;
using System;
using System.Windows;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Takes no input and returns nothing; its whole effect is on the database reached through
        /// AtualizaBancoBLL.runCommandDB and on the shared log list. It issues 58 commands in a
        /// fixed order: 23 per-UF endpoint batches, 6 Filial column additions, 8 Veiculo column
        /// additions, 5 Veiculo column drops, 9 Movimento columns, 6 Movimento_NFe columns and one
        /// CREATE TABLE. The method has no try/catch and opens no transaction itself. An exception
        /// from any call therefore ends it at that point, and no later command is sent. Calling it
        /// again is still useful, because each change that already went through is skipped by its
        /// own guard.
        /// </summary>
        public static void upVersion247()
        {
            // One string variable is reused for every command. Each step overwrites it with a
            // complete batch just before runCommandDB sends it, so no text carries over from one
            // step to the next. The String.Empty start value is never executed, because the first
            // assignment replaces it before the first call.
            String sql = String.Empty;

            // The progress line is appended before the RJ batch is sent. If runCommandDB throws,
            // the last entry in logHistory therefore names the step that was in progress. The run
            // of leading spaces is part of the message text and gives every step line in this
            // method the same indent.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para RJ");
            // updateLog is called right after each Add, so whatever it does with logHistory
            // already sees the new entry before the database call begins. Every log step in the
            // method pairs the two calls in this order.
            UpdateAutomaticUI.updateLog();

            // Twelve independent IF NOT EXISTS … BEGIN INSERT … END statements are sent as one
            // batch: six Servico names for Ambiente 2, then the same six for Ambiente 1. Each
            // guard looks for a row with the same UF, Ambiente, Versao and Servico, and inserts
            // only when none is found. Example: if RJ/2/3.00/ConsultaMDFE already exists, that
            // first insert is skipped and the other eleven still run. URL is not part of the
            // guard, so an existing row keeps its URL even when it differs from the one written
            // here.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RJ', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Sends the RJ batch. If it completes, at most 12 rows were added for RJ. A second run
            // adds none, because every guard then finds its own row.
            AtualizaBancoBLL.runCommandDB(sql);

            // Every endpoint block from here on follows the same pattern as RJ: log line,
            // updateLog, batch text, runCommandDB. Only the two-letter UF in the message and
            // inside the batch changes.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para AC");
            UpdateAutomaticUI.updateLog();
            // Within the AC batch, the Ambiente 2 row and the Ambiente 1 row for one Servico share
            // the same path and differ only in host: all Ambiente 2 rows use one host, and all
            // Ambiente 1 rows use another. Changing where one Servico points therefore means
            // editing two lines per UF. Because the endpoint list is repeated per UF, the same
            // change is needed in all 23 batches, 46 lines in total.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total: after RJ and AC, this method has added at most 24 endpoint rows, 12
            // per UF. The real number is lower when some guards found existing rows.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para AL");
            UpdateAutomaticUI.updateLog();
            // Each INSERT in the AL batch calls NEWID() on its own, so every inserted row gets a
            // distinct Ide value. The guards never look at Ide. That is why a second run does not
            // create duplicates even though it would generate new Ide values: the insert is never
            // reached.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AL' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AL', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after AL: at most 36 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para AP");
            UpdateAutomaticUI.updateLog();
            // In the AP batch, Data_Alteracao gets the same fixed literal in every row, not the
            // current time. That column therefore does not record when this method ran, and rows
            // written by different UF batches cannot be told apart by it.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'AP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('AP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after AP: at most 48 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para DF");
            UpdateAutomaticUI.updateLog();
            // In the DF batch, the SELECT * inside each EXISTS test only decides whether any
            // qualifying row is present; SQL Server ignores the column list there. If a database
            // already holds two rows with the same DF key, the guard still sees them and skips the
            // insert. The batch never removes or merges rows that are already present.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'DF' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('DF', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after DF: at most 60 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para ES");
            UpdateAutomaticUI.updateLog();
            // In the ES batch, Versao is pinned to the literal 3.00 both in the guards and in
            // VALUES. A row for the same UF, Ambiente and Servico with some other Versao does not
            // satisfy the guard, so the 3.00 row is inserted next to it and both remain in the
            // table.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'ES' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('ES', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after ES: at most 72 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para PB");
            UpdateAutomaticUI.updateLog();
            // The PB statements run top to bottom in one session, so a later guard would see a row
            // inserted by an earlier statement of the same batch. That never matters here, because
            // the twelve keys are all different. For example, the Ambiente 1 ConsultaMDFE guard
            // differs from the Ambiente 2 one only in Ambiente, so the first insert cannot block
            // the second.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PB' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PB', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after PB: at most 84 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para PI");
            UpdateAutomaticUI.updateLog();
            // The PI batch, like every batch, is a C# verbatim string (@"…"). Its line breaks,
            // indentation and blank lines reach the server as they are, and T-SQL treats them as
            // whitespace. Single quotes inside are SQL string delimiters. A double quote would
            // have to be doubled in a verbatim string, and none appears.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PI' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PI', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after PI: at most 96 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para RN");
            UpdateAutomaticUI.updateLog();
            // Each UF batch, including RN, uses the same six Servico names: ConsultaMDFE,
            // StatusServicoMDFE, RecepcaoEventoMDFE, AutorizacaoMDFE, RetAutorizacaoMDFE and
            // ConsultaNaoEncerradoMDFE. Each name appears twice per batch, once per Ambiente.
            // Adding a seventh name for every UF would take two new blocks in each of the 23
            // batches, 46 blocks in all.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RN' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RN', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after RN: at most 108 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para RO");
            UpdateAutomaticUI.updateLog();
            // In every RO block the key values appear twice: once in the WHERE of the guard and
            // once in VALUES. They must stay identical. If, say, the guard said Ambiente = 2 while
            // VALUES wrote 1, the guard would never find the row it inserts, and each run would
            // add another copy.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after RO: at most 120 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);


            // The RR step follows two blank source lines instead of one, but it is announced and
            // run exactly like the others.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para RR");
            UpdateAutomaticUI.updateLog();
            // The INSERTs in the RR batch name seven columns: UF, Ambiente, URL, Servico, Versao,
            // Data_Alteracao and Ide. For these inserts to succeed, every other column
            // NFe_WebServices may have must accept a default or NULL. Adding a NOT NULL column
            // without a default to that table would make all of these inserts fail.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after RR: at most 132 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para SC");
            UpdateAutomaticUI.updateLog();
            // The SC batch, like the others, only inserts; no statement updates or deletes an
            // NFe_WebServices row. A database that already holds an SC row with this key keeps
            // whatever URL that row has. Changing an existing endpoint takes a separate UPDATE,
            // because this batch will not touch it.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SC' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SC', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after SC: at most 144 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para SE");
            UpdateAutomaticUI.updateLog();
            // The twelve blocks in the SE batch do not depend on each other's outcome, so
            // reordering them inside the string would not change which rows end up in the table.
            // The fixed order only makes the batches easy to compare line by line.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SE' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SE', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after SE: at most 156 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para TO");
            UpdateAutomaticUI.updateLog();
            // In the TO batch, the Ambiente 2 half comes first and is separated from the Ambiente
            // 1 half by two blank lines. The grouping is only textual; the server sees one
            // sequence of twelve statements.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'TO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('TO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after TO: at most 168 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            // The UFs are not processed in alphabetical order: RJ comes first, then AC through TO,
            // then PA, SP, BA, MG, GO, MS, MT, PR and RS. The order decides only the log sequence
            // and which UFs are already done if a later call throws.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para PA");
            UpdateAutomaticUI.updateLog();
            // The PA batch has the same structure as RJ's, with 'PA' in place of 'RJ' in every
            // guard and every VALUES list.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after PA: at most 180 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para SP");
            UpdateAutomaticUI.updateLog();
            // A trace for one SP key: on a first run, the guard for SP/1/3.00/StatusServicoMDFE
            // finds no row, so the insert runs and creates it with a fresh Ide. On any later run
            // the same guard finds that row, and the INSERT inside BEGIN … END is not executed.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'SP' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('SP', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after SP: at most 192 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para BA");
            UpdateAutomaticUI.updateLog();
            // The BA batch text differs from the other UF batches only in the UF literal. That
            // literal appears 24 times: in 12 guards and in 12 VALUES lists. A search-and-replace
            // that misses any one of the 24 would break the pairing between a guard and its
            // insert.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'BA' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('BA', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after BA: at most 204 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para MG");
            UpdateAutomaticUI.updateLog();
            // Because every UF has its own batch and its own runCommandDB call, giving MG
            // different endpoints would mean editing only this string. The other 22 batches would
            // stay as they are.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MG' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MG', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after MG: at most 216 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para GO");
            UpdateAutomaticUI.updateLog();
            // The GO VALUES lists mix literal types: UF, URL and Servico are strings, Ambiente is
            // an integer, Versao is the numeric 3.00 and Data_Alteracao is a string. SQL Server
            // converts each one to the target column's type on insert.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'GO' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('GO', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after GO: at most 228 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para MS");
            UpdateAutomaticUI.updateLog();
            // In T-SQL the literal 3.00 used for MS, as everywhere, is a numeric with two decimal
            // places. The guard comparison is therefore numeric, not text: a stored value written
            // as 3 would also compare equal.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after MS: at most 240 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para MT");
            UpdateAutomaticUI.updateLog();
            // The MT batch is RJ's batch with the UF code swapped. A diff between any two endpoint
            // batches should show only the two-letter code, which gives a quick way to check an
            // edit.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'MT' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('MT', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after MT: at most 252 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para PR");
            UpdateAutomaticUI.updateLog();
            // After the PR batch runs, a lookup on UF, Ambiente, Versao and Servico finds at least
            // one PR row for each of the twelve keys. It finds exactly one only if none existed
            // before, because the guards never remove earlier rows.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'PR' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('PR', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Running total after PR: at most 264 endpoint rows added.
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService MDFe para RS");
            UpdateAutomaticUI.updateLog();
            // RS is the last UF handled. Its batch has the same twelve blocks and the same two
            // hosts as every other UF.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 2 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 2, 'https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END


                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx', 'ConsultaMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'StatusServicoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx', 'StatusServicoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RecepcaoEventoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx', 'RecepcaoEventoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'AutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx', 'AutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'RetAutorizacaoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx', 'RetAutorizacaoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RS' AND Ambiente = 1 AND Versao = 3.00 AND Servico = 'ConsultaNaoEncerradoMDFE')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES 
                                ('RS', 1, 'https://mdfe.svrs.rs.gov.br/ws/MDFeConsNaoEnc/MDFeConsNaoEnc.asmx', 'ConsultaNaoEncerradoMDFE', 3.00, '1900-1-1', NEWID())
                        END

                        ";
            // Ends the endpoint part: 23 UFs times 12 keys gives at most 276 rows added to
            // NFe_WebServices by this method.
            AtualizaBancoBLL.runCommandDB(sql);

            // From here on each schema change is its own command with its own guard, instead of
            // one batch per table. A failure on one column therefore leaves the columns added
            // earlier in place, and a rerun continues from the first column still absent.
            UpdateAutomaticUI.logHistory.Add("          > Adicionamos campos de MDFe na filial");
            UpdateAutomaticUI.updateLog();
            // The guard looks in INFORMATION_SCHEMA.COLUMNS for the table and column name. Adding
            // a NOT NULL column to a table that already has rows only works in SQL Server when a
            // DEFAULT is given; the server then fills every existing Filial row with 0. The
            // unnamed DEFAULT becomes a constraint with a server-generated name.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'MDFe_Serie')
                        BEGIN
                            ALTER TABLE Filial ADD MDFe_Serie INT NOT NULL DEFAULT (0);
                        END";
            // Adds MDFe_Serie only when it is absent. On a second run the guard finds the column
            // and nothing changes.
            AtualizaBancoBLL.runCommandDB(sql);

            // MDFe_Modelo uses the same guard-and-add shape. Filial rows that existed before this
            // step read 0 here until something writes a value.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'MDFe_Modelo')
                        BEGIN
                            ALTER TABLE Filial ADD MDFe_Modelo INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // MDFe_Numero is a plain INT, so it holds values up to 2,147,483,647. Existing rows
            // start at 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'MDFe_Numero')
                        BEGIN
                            ALTER TABLE Filial ADD MDFe_Numero INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // MDFe_Ambiente starts at 0 on existing rows. None of the endpoint rows inserted above
            // carries Ambiente 0; they use only 1 and 2.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'MDFe_Ambiente')
                        BEGIN
                            ALTER TABLE Filial ADD MDFe_Ambiente INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // TipoEmitente is added to Filial the same way: INT, NOT NULL, existing rows filled
            // with 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'TipoEmitente')
                        BEGIN
                            ALTER TABLE Filial ADD TipoEmitente INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // TipoTransportador completes the six Filial columns of this step. Each of the six has
            // its own guard, so any subset may already exist without causing an error.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'TipoTransportador')
                        BEGIN
                            ALTER TABLE Filial ADD TipoTransportador INT NOT NULL DEFAULT (0);
                        END";
            // Last Filial command. The six Filial calls are independent, and an exception in one
            // stops the method before the next.
            AtualizaBancoBLL.runCommandDB(sql);

            // The Veiculo additions come before the Veiculo drops, so the new columns are in place
            // by the time the old ones are removed later in this method.
            UpdateAutomaticUI.logHistory.Add("          > Adicionamos campos para MDF no veiculo");
            UpdateAutomaticUI.updateLog();
            // Modalidade is an INT with default 0, so existing vehicles read 0 until updated.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Veiculo'
                            AND COLUMN_NAME = 'Modalidade')
                        BEGIN
                            ALTER TABLE Veiculo ADD Modalidade INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // CodigoInternoVeiculo defaults to an empty string, not NULL, so old rows always
            // return text. Values longer than 10 characters are rejected under SQL Server's usual
            // ANSI_WARNINGS setting instead of being cut.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Veiculo'
                            AND COLUMN_NAME = 'CodigoInternoVeiculo')
                        BEGIN
                            ALTER TABLE Veiculo ADD CodigoInternoVeiculo VARCHAR(10) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Renavam is text of up to 11 characters, so leading zeros are kept. For example,
            // '00123456789' stays as written, whereas an integer column would store 123456789.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Veiculo'
                            AND COLUMN_NAME = 'Renavam')
                        BEGIN
                            ALTER TABLE Veiculo ADD Renavam VARCHAR(11) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Tara is DECIMAL(18, 2): up to 16 digits before the point and 2 after. A value of
            // 1234.567 is stored as 1234.57, because SQL Server rounds to the column's scale on
            // conversion.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Veiculo'
                            AND COLUMN_NAME = 'Tara')
                        BEGIN
                            ALTER TABLE Veiculo ADD Tara DECIMAL(18, 2) NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // CapacidadeKG has the same DECIMAL(18, 2) shape as Tara, and existing vehicles get 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Veiculo'
                            AND COLUMN_NAME = 'CapacidadeKG')
                        BEGIN
                            ALTER TABLE Veiculo ADD CapacidadeKG DECIMAL(18, 2) NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // CapacidadeM3 is also DECIMAL(18, 2). A value beyond 16 integer digits raises an
            // arithmetic overflow error instead of being stored.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Veiculo'
                            AND COLUMN_NAME = 'CapacidadeM3')
                        BEGIN
                            ALTER TABLE Veiculo ADD CapacidadeM3 DECIMAL(18, 2) NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // TipoRodado is an INT with default 0 on existing rows.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Veiculo'
                            AND COLUMN_NAME = 'TipoRodado')
                        BEGIN
                            ALTER TABLE Veiculo ADD TipoRodado INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // TipoCarroceria is the eighth and last Veiculo addition; existing rows get 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Veiculo'
                            AND COLUMN_NAME = 'TipoCarroceria')
                        BEGIN
                            ALTER TABLE Veiculo ADD TipoCarroceria INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The next five commands remove Veiculo columns. Their guards are reversed, IF EXISTS
            // instead of IF NOT EXISTS, so the drops are skipped once the columns are gone.
            UpdateAutomaticUI.logHistory.Add("          > Dropando campos de MDF no veiculo");
            UpdateAutomaticUI.updateLog();
            // Dropping a column discards its data for every row. SQL Server rejects DROP COLUMN
            // while a default constraint, index or other object still depends on the column, and
            // in that case runCommandDB receives the error.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Veiculo' 
                      AND COLUMN_NAME = 'Peso_Bruto')
                        BEGIN
                            ALTER TABLE Veiculo DROP COLUMN Peso_Bruto
                        END";
            // Peso_Bruto is dropped only when present; on a rerun the guard is false and nothing
            // is sent to ALTER TABLE.
            AtualizaBancoBLL.runCommandDB(sql);

            // Peso_Liquido is removed under the same existence check.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Veiculo' 
                      AND COLUMN_NAME = 'Peso_Liquido')
                        BEGIN
                            ALTER TABLE Veiculo DROP COLUMN Peso_Liquido
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Largura is removed under the same existence check.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Veiculo' 
                      AND COLUMN_NAME = 'Largura')
                        BEGIN
                            ALTER TABLE Veiculo DROP COLUMN Largura
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Altura is removed under the same existence check.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Veiculo' 
                      AND COLUMN_NAME = 'Altura')
                        BEGIN
                            ALTER TABLE Veiculo DROP COLUMN Altura
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Comprimento is the last of the five dropped columns. Any query elsewhere that still
            // names one of them fails once these commands have run.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Veiculo' 
                      AND COLUMN_NAME = 'Comprimento')
                        BEGIN
                            ALTER TABLE Veiculo DROP COLUMN Comprimento
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Movimento receives nine new columns, each guarded and added one at a time.
            UpdateAutomaticUI.logHistory.Add("          > Adicionamos campos para MDF no Movimento");
            UpdateAutomaticUI.updateLog();
            // UFIniMDFe is VARCHAR(2), room for exactly one two-letter code such as 'RJ'. Existing
            // rows start as an empty string.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'UFIniMDFe')
                        BEGIN
                            ALTER TABLE Movimento ADD UFIniMDFe VARCHAR(2) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // UFFimMDFe is shaped like UFIniMDFe: two characters, empty string on existing rows.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'UFFimMDFe')
                        BEGIN
                            ALTER TABLE Movimento ADD UFFimMDFe VARCHAR(2) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // QtdeNFeRelMDFe is an INT starting at 0 on existing rows.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'QtdeNFeRelMDFe')
                        BEGIN
                            ALTER TABLE Movimento ADD QtdeNFeRelMDFe INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // ValorCargaMDFe is DECIMAL(13,2): up to 11 digits before the point. The largest
            // storable value is 99999999999.99, and anything larger raises an overflow error.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'ValorCargaMDFe')
                        BEGIN
                            ALTER TABLE Movimento ADD ValorCargaMDFe DECIMAL(13,2) NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // CodUnidMedidaCargaMDFe is an INT with default 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'CodUnidMedidaCargaMDFe')
                        BEGIN
                            ALTER TABLE Movimento ADD CodUnidMedidaCargaMDFe INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // PesoTotalCargaMDFe is DECIMAL(11,4): 7 integer digits and 4 decimals, so 12.34567 is
            // stored as 12.3457 and the maximum is 9999999.9999.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'PesoTotalCargaMDFe')
                        BEGIN
                            ALTER TABLE Movimento ADD PesoTotalCargaMDFe DECIMAL(11,4) NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Veiculo__Ide is a UNIQUEIDENTIFIER whose default comes from the cast in the
            // statement. Every existing Movimento row receives that same value, and this statement
            // declares no foreign key to Veiculo.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Veiculo__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD Veiculo__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // MDFeIdentificador gets the same default expression as Veiculo__Ide, so on rows that
            // existed before this step the two columns start out holding equal values.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'MDFeIdentificador')
                        BEGIN
                            ALTER TABLE Movimento ADD MDFeIdentificador UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // CidadeFimMDFe is VARCHAR(50) with an empty-string default; longer names are rejected
            // rather than stored.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'CidadeFimMDFe')
                        BEGIN
                            ALTER TABLE Movimento ADD CidadeFimMDFe VARCHAR(50) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Movimento_NFe receives six columns, again one guarded ALTER per column.
            UpdateAutomaticUI.logHistory.Add("          > Adicionamos campos para Evento no Movimento_NFe");
            UpdateAutomaticUI.updateLog();
            // UltimaSequenciaEvento is an INT starting at 0 on existing rows.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'UltimaSequenciaEvento')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD UltimaSequenciaEvento INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The default '0' is a string that SQL Server converts to the bit value 0. Encerrado
            // therefore reads false on all existing rows.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Encerrado')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD Encerrado BIT NOT NULL DEFAULT '0';
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // DataEncerramento is NOT NULL, so rows with no real value hold the fixed default
            // timestamp instead of NULL. A check for "no value" has to compare against that
            // literal rather than test for NULL.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'DataEncerramento')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD DataEncerramento DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // ProtocoloEncerramento is VARCHAR(20) with an empty-string default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'ProtocoloEncerramento')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD ProtocoloEncerramento VARCHAR(20) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // XMLEncerramento is VARCHAR(MAX), so large documents fit. Being VARCHAR rather than
            // NVARCHAR, its text is stored in the column's code page.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'XMLEncerramento')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD XMLEncerramento VARCHAR(MAX) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // XMLRetornoEncerramento has the same VARCHAR(MAX) shape and empty default as
            // XMLEncerramento.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'XMLRetornoEncerramento')
                        BEGIN
                            ALTER TABLE Movimento_NFe ADD XMLRetornoEncerramento VARCHAR(MAX) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The final step creates a whole table rather than altering one.
            UpdateAutomaticUI.logHistory.Add("          > Adicionamos tabela do Movimento_MDFe");
            UpdateAutomaticUI.updateLog();
            // The guard asks INFORMATION_SCHEMA.COLUMNS for any column of MovimentoMDFe; since a
            // table always has at least one column, this is true exactly when the table exists. Id
            // is IDENTITY(1,1) with a UNIQUE CLUSTERED index: the first row gets 1, the next 2,
            // and rows are kept in Id order. Ide is the primary key through a NONCLUSTERED index,
            // and IGNORE_DUP_KEY = OFF makes a duplicate Ide an error rather than a silent skip.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MovimentoMDFe')
                        BEGIN
                           CREATE TABLE MovimentoMDFe(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Movimento__Ide UNIQUEIDENTIFIER NOT NULL,
                                Tipo INT NOT NULL,
                                InicioViagem DATETIME NOT NULL,
                                UFCarregamento VARCHAR(2) NOT NULL,
                                CidadeNomeCarregamento VARCHAR(50) NOT NULL,
                                UFPercurso INT NOT NULL,
                                UFDescarregamento VARCHAR(2) NOT NULL,
                                CidadeNomeDescarregamento VARCHAR(50) NOT NULL,
                                MovimentoRelacionado__Ide UNIQUEIDENTIFIER NOT NULL,
                                ChaveNFe VARCHAR(44) NOT NULL,
                                SegundoCodigoBarras VARCHAR(36) NOT NULL,
                                IndicadorReentrega INT NOT NULL,
                                CondutorNome VARCHAR(60) NOT NULL,
                                CondutorCPF VARCHAR(15) NOT NULL,
                                CondutorPendente BIT NOT NULL DEFAULT '1',
                                ValorCarga DECIMAL(13,2) NOT NULL DEFAULT (0),
                                PesoTotalCarga DECIMAL(11,4) NOT NULL DEFAULT (0),
                                SaveMachineName VARCHAR(20) NOT NULL,
                                SaveMachineMac VARCHAR(20) NOT NULL,
                                SaveVersao VARCHAR(20) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_MovimentoMDFe] PRIMARY KEY NONCLUSTERED
                                    (
                                        [Ide] ASC
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                    ) ON [PRIMARY]
                        END";
            // Runs the CREATE TABLE. Only CondutorPendente (default 1), ValorCarga and
            // PesoTotalCarga (default 0) have defaults, so every INSERT into MovimentoMDFe must
            // supply all the other columns. Once the table exists, later runs skip this step and
            // leave its rows untouched.
            AtualizaBancoBLL.runCommandDB(sql);
        }
    }
}
