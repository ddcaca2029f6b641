/*
 * Applies schema and configuration changes to the client's SQL Server database, with one public
 * static method per target version. Every step follows the same pattern: add a progress message to
 * UpdateAutomaticUI.logHistory, call UpdateAutomaticUI.updateLog so the message is shown, then
 * pass a T-SQL batch to BLL.AtualizaBancoBLL.runCommandDB. Every batch carries its own existence
 * check. Running a method again therefore skips columns already added and rewrites web service
 * rows in place instead of inserting duplicates. The methods share no data with each other here
 * other than the static log list, so the caller decides their order.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using System.ServiceProcess;
using System.Windows.Controls;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Funcao criada para atualizar o banco de dados do cliente para versão 1.52.0
        /// </summary>
        public static void upVersion481()
        {
            // The same local is reassigned for each of the three batches below. Each assignment
            // fully replaces the previous text, so nothing from one ALTER carries over into the
            // next.
            String sql = String.Empty;

            //MovimentoProduto
            UpdateAutomaticUI.logHistory.Add("          > Criamos o campo de Status no MovimentoProduto");
            // The message is added and shown before the command runs. If runCommandDB throws, the
            // last visible log line names the step that was in progress.
            UpdateAutomaticUI.updateLog();

            // The INFORMATION_SCHEMA lookup filters on table and column name only, so a Status
            // column on a Movimento_Produto table in any schema counts as present. Adding the
            // column as NOT NULL with DEFAULT(0) lets SQL Server fill every existing row with 0. A
            // NOT NULL column added without a default could not be added to a non-empty table.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Movimento_Produto'
                        AND COLUMN_NAME = 'Status'
                        )
                        BEGIN
                           ALTER TABLE Movimento_Produto ADD Status INT NOT NULL DEFAULT(0);
                        END";

            // On a second run the IF NOT EXISTS test is false and the batch does nothing, so this
            // call can be repeated without error.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);

            //MovimentoNFe
            UpdateAutomaticUI.logHistory.Add("          > Criamos o campo de Status no MovimentoNfe");
            // Same log-then-refresh step as above, now naming Movimento_NFe.
            UpdateAutomaticUI.updateLog();

            // Mirrors the Movimento_Produto batch. Existing Movimento_NFe rows receive Status 0
            // through the default constraint.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Movimento_NFe'
                        AND COLUMN_NAME = 'Status'
                        )
                        BEGIN
                           ALTER TABLE Movimento_NFe ADD Status INT NOT NULL DEFAULT(0);
                        END";

            // Runs the Movimento_NFe batch. It does not depend on the previous batch, so the three
            // table changes would give the same result in any order.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);

            //MovimentoMesa
            UpdateAutomaticUI.logHistory.Add("          > Criamos o campo de Status no MovimentoMesa");
            // Progress message for the third and last table of this method.
            UpdateAutomaticUI.updateLog();

            // Adds Status to Movimento_Mesa only when the column is missing. Existing rows get 0
            // from the default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Movimento_Mesa'
                        AND COLUMN_NAME = 'Status'
                        )
                        BEGIN
                           ALTER TABLE Movimento_Mesa ADD Status INT NOT NULL DEFAULT(0);
                        END";

            // After this call, all three tables have an INT Status column that holds a value on
            // every row.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Funcao criada para atualizar o banco de dados do cliente para versão 1.51.0
        /// </summary>
        public static void upVersion480()
        {
            // Production endpoints for the UFs in the first loop. Each string is spliced into both
            // the INSERT and the UPDATE for its service, so both branches store the same URL.
            String ws_inutilizacao_modelInternet = "https://www.svc.fazenda.gov.br/NFeInutilizacao4/NFeInutilizacao4.asmx";
            String ws_consulta_modelInternet = "https://www.svc.fazenda.gov.br/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx";
            String ws_status_modelInternet = "https://www.svc.fazenda.gov.br/NFeStatusServico4/NFeStatusServico4.asmx";
            String ws_recepao_modelInternet = "https://www.svc.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx";
            String ws_autorizacao_modelInternet = "https://www.svc.fazenda.gov.br/NFeAutorizacao4/NFeAutorizacao4.asmx";
            String ws_retautorizacao_modelInternet = "https://www.svc.fazenda.gov.br/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx";

            // Homologation counterparts of the six endpoints above. They are written to the rows
            // with Ambiente = 2.
            String ws_inutilizacao_modelInternet_homologa = "https://hom.svc.fazenda.gov.br/NFeInutilizacao4/NFeInutilizacao4.asmx";
            String ws_consulta_modelInternet_homologa = "https://hom.svc.fazenda.gov.br/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx";
            String ws_status_modelInternet_homologa = "https://hom.svc.fazenda.gov.br/NFeStatusServico4/NFeStatusServico4.asmx";
            String ws_recepao_modelInternet_homologa = "https://hom.svc.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx";
            String ws_autorizacao_modelInternet_homologa = "https://hom.svc.fazenda.gov.br/NFeAutorizacao4/NFeAutorizacao4.asmx";
            String ws_retautorizacao_modelInternet_homologa = "https://hom.svc.fazenda.gov.br/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx";

            // Endpoints for the UFs in the second loop. This group has five entries and no
            // inutilização URL, so the second loop writes five services instead of six.
            String ws_consulta_modelRS = "https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx";
            String ws_status_modelRS = "https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx";
            String ws_recepao_modelRS = "https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx";
            String ws_autorizacao_modelRS = "https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx";
            String ws_retautorizacao_modelRS = "https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx";

            // Homologation versions of the five endpoints above, used for Ambiente = 2 in the
            // second loop.
            String ws_consulta_modelRS_homologa = "https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx";
            String ws_status_modelRS_homologa = "https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx";
            String ws_recepao_modelRS_homologa = "https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx";
            String ws_autorizacao_modelRS_homologa = "https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx";
            String ws_retautorizacao_modelRS_homologa = "https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx";

            // These messages are logged once, before both loops, so the display does not show
            // progress through individual UFs. They name five services, but the status service
            // rows are also written below without a message of their own.
            UpdateAutomaticUI.logHistory.Add(" >  Atualizando WebService de consulta da NF-e Contingência");
            UpdateAutomaticUI.logHistory.Add(" >  Atualizando WebService de inutilização da NF-e Contingência");
            UpdateAutomaticUI.logHistory.Add(" >  Atualizando WebService de autorização da NF-e Contingência");
            UpdateAutomaticUI.logHistory.Add(" >  Atualizando WebService de retorno da autorização da NF-e Contingência");
            UpdateAutomaticUI.logHistory.Add(" >  Atualizando WebService de recepção de evento da NF-e Contingência");
            // A single refresh shows all five lines together.
            UpdateAutomaticUI.updateLog();

            //SVC-AN
            foreach (string uf in Entity.Filial.listaUfSVCAN)
            {
                // A fresh local is created on each iteration. Each assignment below replaces the
                // whole batch, so a batch built for one UF never carries over to the next.
                string sql = string.Empty;

                //Inutilização
                //Produção
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'InutilizacaoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_inutilizacao_modelInternet + "', 'InutilizacaoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_inutilizacao_modelInternet + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'InutilizacaoNFeContingencia'\r\n                END";
                // Each batch is an upsert keyed on UF, Ambiente, Versao and Servico. When no row
                // matches, it inserts one with a new NEWID() Ide. When a row matches, only URL is
                // rewritten, so the existing Ide and Data_Alteracao stay as they were. For
                // example, the first run for a UF inserts the row, and a second run finds it and
                // sets the same URL again.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologacao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'InutilizacaoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_inutilizacao_modelInternet_homologa + "', 'InutilizacaoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_inutilizacao_modelInternet_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'InutilizacaoNFeContingencia'\r\n                END";
                // Ambiente 2 receives the homologation URL. The key differs from the previous
                // batch only in Ambiente, so production and homologation rows never overwrite each
                // other.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Consulta
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'ConsultaNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_consulta_modelInternet + "', 'ConsultaNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_consulta_modelInternet + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'ConsultaNFeContingencia'\r\n                END";
                // Production consulta row, with the same upsert shape. Only Servico and URL differ
                // from the inutilização batches.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologacao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'ConsultaNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_consulta_modelInternet_homologa + "', 'ConsultaNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_consulta_modelInternet_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'ConsultaNFeContingencia'\r\n                END";
                // Homologation consulta row for the same UF.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Status
                //Produção
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'StatusServicoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_status_modelInternet + "', 'StatusServicoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_status_modelInternet + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'StatusServicoNFeContingencia'\r\n                END";
                // Production status service row. It is written even though the log above does not
                // mention it.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologcao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'StatusServicoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_status_modelInternet_homologa + "', 'StatusServicoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_status_modelInternet_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'StatusServicoNFeContingencia'\r\n                END";
                // Homologation status service row, keyed with Ambiente = 2.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Recepcao
                //Produção
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'RecepcaoEventoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_recepao_modelInternet + "', 'RecepcaoEventoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_recepao_modelInternet + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'RecepcaoEventoNFeContingencia'\r\n                END";
                // Production event reception row for this UF.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologcao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'RecepcaoEventoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_recepao_modelInternet_homologa + "', 'RecepcaoEventoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_recepao_modelInternet_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'RecepcaoEventoNFeContingencia'\r\n                END";
                // Homologation event reception row.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Autorizacao
                //Produção
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'AutorizacaoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_autorizacao_modelInternet + "', 'AutorizacaoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_autorizacao_modelInternet + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'AutorizacaoNFeContingencia'\r\n                END";
                // Production authorization row.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologcao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'AutorizacaoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_autorizacao_modelInternet_homologa + "', 'AutorizacaoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_autorizacao_modelInternet_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'AutorizacaoNFeContingencia'\r\n                END";
                // Homologation authorization row.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Retorno da Autorizacao
                //Produção
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'RetAutorizacaoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_retautorizacao_modelInternet + "', 'RetAutorizacaoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_retautorizacao_modelInternet + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'RetAutorizacaoNFeContingencia'\r\n                END";
                // Production authorization-return row, the last service handled in this loop.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologcao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'RetAutorizacaoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_retautorizacao_modelInternet_homologa + "', 'RetAutorizacaoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_retautorizacao_modelInternet_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'RetAutorizacaoNFeContingencia'\r\n                END";
                // With this call, the first loop has issued twelve commands per UF: six services
                // times two environments. For example, three UFs in listaUfSVCAN give 36
                // runCommandDB calls.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);
            }

            //SVC-RS
            foreach (string uf in Entity.Filial.listaUfSVCRS)
            {
                // A fresh batch text is built per UF, as in the first loop.
                string sql = string.Empty;

                //Consulta
                //Produção
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'ConsultaNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_consulta_modelRS + "', 'ConsultaNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_consulta_modelRS + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'ConsultaNFeContingencia'\r\n                END";
                // Uses the same key and upsert as the first loop, but with the second group's
                // URLs. If a UF appeared in both lists, this loop runs later, so its URLs would
                // replace the first loop's for the five shared services. That UF's inutilização
                // rows from the first loop would stay untouched.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologacao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'ConsultaNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_consulta_modelRS_homologa + "', 'ConsultaNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_consulta_modelRS_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'ConsultaNFeContingencia'\r\n                END";
                // Homologation consulta row for this group.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Status
                //Produção
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'StatusServicoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_status_modelRS + "', 'StatusServicoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_status_modelRS + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'StatusServicoNFeContingencia'\r\n                END";
                // Production status service row for this group.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologcao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'StatusServicoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_status_modelRS_homologa + "', 'StatusServicoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_status_modelRS_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'StatusServicoNFeContingencia'\r\n                END";
                // Homologation status service row.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Recepcao
                //Produção
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'RecepcaoEventoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_recepao_modelRS + "', 'RecepcaoEventoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_recepao_modelRS + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'RecepcaoEventoNFeContingencia'\r\n                END";
                // Production event reception row.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologcao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'RecepcaoEventoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_recepao_modelRS_homologa + "', 'RecepcaoEventoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_recepao_modelRS_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'RecepcaoEventoNFeContingencia'\r\n                END";
                // Homologation event reception row.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Autorizacao
                //Produção
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'AutorizacaoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_autorizacao_modelRS + "', 'AutorizacaoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_autorizacao_modelRS + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'AutorizacaoNFeContingencia'\r\n                END";
                // Production authorization row.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologcao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'AutorizacaoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_autorizacao_modelRS_homologa + "', 'AutorizacaoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_autorizacao_modelRS_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'AutorizacaoNFeContingencia'\r\n                END";
                // Homologation authorization row.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Retorno da Autorizacao
                //Produção
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'RetAutorizacaoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 1, '" + ws_retautorizacao_modelRS + "', 'RetAutorizacaoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_retautorizacao_modelRS + "' WHERE UF = '" + uf + "' AND Ambiente = 1 AND Versao = 4.0 AND Servico = 'RetAutorizacaoNFeContingencia'\r\n                END";
                // Production authorization-return row.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);

                //Homologcao
                sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'RetAutorizacaoNFeContingencia')\r\n                BEGIN\r\n                    INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES ('" + uf + "', 2, '" + ws_retautorizacao_modelRS_homologa + "', 'RetAutorizacaoNFeContingencia', 4.0, '1900-1-1', NEWID())\r\n                END\r\n                ELSE\r\n                BEGIN\r\n                    UPDATE NFe_WebServices SET URL='" + ws_retautorizacao_modelRS_homologa + "' WHERE UF = '" + uf + "' AND Ambiente = 2 AND Versao = 4.0 AND Servico = 'RetAutorizacaoNFeContingencia'\r\n                END";
                // The second loop issues ten commands per UF: five services times two
                // environments. Two UFs in listaUfSVCRS would add 20 calls on top of the first
                // loop's total.
                global::BLL.AtualizaBancoBLL.runCommandDB(sql);
            }
        }

        /// <summary>
        /// Funcao criada para atualizar o banco de dados do cliente para versão 1.50.0
        /// </summary>
        public static void upVersion479()
        {
            // Holds the single batch of this method.
            String sql = String.Empty;

            // The message is logged before the change so the display shows which step is running.
            UpdateAutomaticUI.logHistory.Add(@"          > Aumentando o tamanho do campo de nome da classe imposto");
            UpdateAutomaticUI.updateLog();

            // The guard is IF EXISTS rather than IF NOT EXISTS, so the ALTER runs only when the
            // column is present. It runs again on every execution, because nothing checks whether
            // the column is already VARCHAR(max). NOT NULL is restated because ALTER COLUMN
            // replaces the whole column definition, and leaving it out could let the column accept
            // NULLs.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'ClasseImposto'
                        AND COLUMN_NAME = 'Nome'
                        )
                        BEGIN
                            ALTER TABLE ClasseImposto ALTER COLUMN Nome VARCHAR(max) NOT NULL
                        END";

            // When ClasseImposto has no Nome column, the batch does nothing.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Funcao criada para atualizar o banco de dados do cliente para versão 1.49.0
        /// </summary>
        public static void upVersion478()
        {
            // Reused for the three dimension batches below.
            String sql = String.Empty;

            // One log line per column, so a stalled step can be identified.
            UpdateAutomaticUI.logHistory.Add(@"          > Criando o campo DimensaoLargura na tabela de Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // DECIMAL(18,2) keeps two digits after the point and up to sixteen before it. A value
            // such as 12.345 would be stored rounded to 12.35. Existing rows get 0 through the
            // default, which is what allows the NOT NULL.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                TABLE_NAME = 'Movimento_Produto'
                                AND COLUMN_NAME = 'DimensaoLargura')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD DimensaoLargura DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";

            // Running this again finds the column and skips the ALTER.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Progress message for the second dimension column.
            UpdateAutomaticUI.logHistory.Add(@"          > Criando o campo DimensaoAltura na tabela de Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // Same type, default and guard as DimensaoLargura. Each column has its own check, so a
            // partly applied earlier run only adds the columns still missing.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'DimensaoAltura')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD DimensaoAltura DECIMAL(18,2) NOT NULL DEFAULT(0);
                        END";

            // Runs the DimensaoAltura batch.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Progress message for the third dimension column.
            UpdateAutomaticUI.logHistory.Add(@"          > Criando o campo DimensaoProfundidade na tabela de Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // Third dimension column, with the same DECIMAL(18,2) NOT NULL DEFAULT(0) definition.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'DimensaoProfundidade')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD DimensaoProfundidade DECIMAL(18,2) NOT NULL DEFAULT(0);
                        END";

            // After this call, every Movimento_Produto row has all three dimension values, with 0
            // where none was set.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Funcao criada para atualizar o banco de dados do cliente para versão 1.48.0
        /// </summary>
        public static void upVersion477()
        {
            // Reused for the three batches below. They touch two different tables.
            String sql = String.Empty;

            // Log and refresh before the Movimento_Produto change.
            UpdateAutomaticUI.logHistory.Add(@"          > Adicionando o campo de QtdeConferencia na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // QtdeConferencia uses the same DECIMAL(18,2) NOT NULL DEFAULT(0) pattern, so existing
            // rows start at 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS
                            WHERE TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'QtdeConferencia')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD QtdeConferencia DECIMAL(18,2) NOT NULL DEFAULT(0);
                        END";

            // Skips the ALTER when the column is already present.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);

            // The next two columns go on Movimento rather than Movimento_Produto.
            UpdateAutomaticUI.logHistory.Add(@"          > Adicionando o campo de ConferidoPor__Ide na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // The default is a constant cast to UNIQUEIDENTIFIER. This lets existing Movimento
            // rows be filled while the new column is NOT NULL.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'ConferidoPor__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD ConferidoPor__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";

            // Runs the ConferidoPor__Ide batch. It is independent of the QtdeConferencia change.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Progress message for the last column of this method.
            UpdateAutomaticUI.logHistory.Add(@"          > Adicionando o campo de DataConferencia na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // DATETIME NOT NULL with a constant default. Every existing Movimento row receives
            // that constant, so code reading the column always finds a value.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'DataConferencia')
                        BEGIN
                            ALTER TABLE Movimento ADD DataConferencia DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";

            // Repeated runs leave the column and its default unchanged.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Funcao criada para atualizar o banco de dados do cliente para versão 1.47.0
        /// </summary>
        public static void upVersion476()
        {
            // Holds the one batch this method runs.
            String sql = String.Empty;

            // Logged and shown before the ALTER, following the same order as the other methods.
            UpdateAutomaticUI.logHistory.Add(@"          > Criando campo AtivaContingenciaFSDA na tabela Filial");
            UpdateAutomaticUI.updateLog();

            // BIT NOT NULL DEFAULT(0) gives every existing Filial row the value 0. The column can
            // then only hold 0 or 1.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'AtivaContingenciaFSDA')
                        BEGIN
                            ALTER TABLE Filial ADD AtivaContingenciaFSDA BIT NOT NULL DEFAULT(0);
                        END";

            // When Filial already has the column, the batch does nothing.
            global::BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
    }
}
