/*
 * Brings a SQL Server schema forward through versions 209 to 218, with one static method per
 * version, each sending T-SQL batches one at a time to BLL.AtualizaBancoBLL.runCommandDB. Most
 * batches add a single column, and only when INFORMATION_SCHEMA.COLUMNS shows that column is
 * missing. Every added column is NOT NULL with a DEFAULT, so existing rows receive the default
 * value, and a method can run again without failing on columns that are already there. Versions
 * 212 and 218 then fill the new columns from existing data, which works only because their
 * additions run earlier in the same method. Each step writes a message through
 * UpdateAutomaticUI.logHistory.Add and then calls updateLog.
 */
using Util;
using System.Data.SqlClient;

namespace UpdateAutomatic
{
    public partial class Update
    {
        public static void upVersion218()
        {
            // Reused for every batch. Each assignment replaces the whole text, so each
            // runCommandDB call sends exactly one guarded statement and nothing from the previous
            // one.
            string strMigracao = string.Empty;

            // One message covers all fourteen Movimento_Produto columns. It is added, and
            // updateLog is called, before any batch of the step is sent.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas de controle de baixa de estoque na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // Existing Movimento_Produto rows get 0 here. The first UPDATE below overwrites it
            // with Movimento.EfetivadoEstoque only on the lines it matches, so every other line
            // keeps 0.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Efetivado_Estoque')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Efetivado_Estoque BIT NOT NULL DEFAULT(0)
                        END";
            // Each guarded batch is sent by itself. On a rerun, INFORMATION_SCHEMA already lists
            // Efetivado_Estoque, so the IF skips the ALTER and the column keeps the data it holds.
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            // Existing rows take 1900-01-01 00:00:00 from this default. The value stays on every
            // line the first UPDATE does not match.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Efetivado_Estoque_Data')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Efetivado_Estoque_Data DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            // SQL Server converts the quoted DEFAULT literal to UNIQUEIDENTIFIER. Lines not
            // matched by the first UPDATE keep this default; matched lines get
            // Movimento.Efetivado_Estoque_Por__Ide.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Efetivado_Estoque_Por')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Efetivado_Estoque_Por UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            // This and the next two VARCHAR(20) columns take '' for existing rows. The first
            // UPDATE fills them from Movimento's Machine_Mac_Alteracao, Machine_Name_Alteracao and
            // Save_Versao.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Efetivado_Estoque_Machine_Mac')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Efetivado_Estoque_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Efetivado_Estoque_Machine_Name')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Efetivado_Estoque_Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Efetivado_Estoque_Versao')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Efetivado_Estoque_Versao VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            // The Desefetivado_Estoque group repeats the Efetivado_Estoque group column for
            // column, with the same types and defaults. Only the second UPDATE fills it, and only
            // where Movimento.Desefetivado = 1.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Desefetivado_Estoque')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Desefetivado_Estoque BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            // Same 1900-01-01 00:00:00 default as Efetivado_Estoque_Data. It is replaced by
            // Movimento.Desefetivado_Data on matched lines.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Desefetivado_Estoque_Data')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Desefetivado_Estoque_Data DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Desefetivado_Estoque_Por')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Desefetivado_Estoque_Por UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Desefetivado_Estoque_Machine_Mac')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Desefetivado_Estoque_Machine_Mac VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Desefetivado_Estoque_Machine_Name')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Desefetivado_Estoque_Machine_Name VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Desefetivado_Estoque_Versao')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Desefetivado_Estoque_Versao VARCHAR(20) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            // The two Bridge flags are added last. The first UPDATE fills both of them,
            // Desefetivado_Estoque_Bridge included, and only on movements with EfetivadoEstoque =
            // 1. The second UPDATE never writes Desefetivado_Estoque_Bridge.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Efetivado_Estoque_Bridge')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Efetivado_Estoque_Bridge BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Desefetivado_Estoque_Bridge')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Desefetivado_Estoque_Bridge BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);


            // Operacao gets one flag, Permite_Baixa_Parcial_Estoque, which defaults to 0 for
            // existing rows. Nothing later in this method sets it.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de controle de baixa de estoque na tabela Operação");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'Permite_Baixa_Parcial_Estoque')
                        BEGIN
                            ALTER TABLE Operacao ADD Permite_Baixa_Parcial_Estoque BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            // Both UPDATEs below name the columns added above, so they must stay after every ADD.
            // If one ran earlier on a database without those columns, SQL Server would reject the
            // batch with an invalid column name.
            UpdateAutomaticUI.logHistory.Add("          > Atualizando informações de efetivação de estoque da tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();

            // Joins each line to its movement on Movimento__Ide = Ide and copies eight values, but
            // only for movements with EfetivadoEstoque = 1. The char concatenation produces plain
            // SQL literals: '" + 'S' + @"' becomes 'S', so the filter reads mp.tipo = 'S', 'E',
            // 'I' or 'A'. For example, a tipo 'S' line on a movement with EfetivadoEstoque = 1 is
            // overwritten. A line with any other tipo, or on a movement with 0, keeps its
            // defaults.
            strMigracao = @"UPDATE mp
                         SET mp.Efetivado_Estoque = m.EfetivadoEstoque,
                             mp.Efetivado_Estoque_Data = m.EfetivadoEstoqueData,
                             mp.Efetivado_Estoque_Por = m.Efetivado_Estoque_Por__Ide,
                             mp.Efetivado_Estoque_Bridge = m.Efetivado_Estoque_Bridge,
                             mp.Desefetivado_Estoque_Bridge = m.Desefetivado_Estoque_Bridge,
                             mp.Efetivado_Estoque_Machine_Name = m.Machine_Name_Alteracao,
                             mp.Efetivado_Estoque_Machine_Mac = m.Machine_Mac_Alteracao,
                             mp.Efetivado_Estoque_Versao = m.Save_Versao
                         FROM Movimento m
                         JOIN Movimento_Produto mp
                         ON m.Ide = mp.Movimento__Ide
                         WHERE m.EfetivadoEstoque = 1
                         AND (mp.tipo = '" + 'S' + @"' 
                           OR mp.tipo = '" + 'E' + @"' 
                           OR mp.tipo = '" + 'I' + @"' 
                           OR mp.tipo = '" + 'A' + @"')";
            // This statement has no guard, so each run copies the movement's current values again
            // over whatever the matched lines hold.
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            // Desefetivado_Estoque_Por is filled from the movement's Desefetivado_Por__Ide
            // column, so each Por column of a line keeps its own user. This runs after the
            // posting copy but touches only Desefetivado_* columns, so the two updates can be
            // swapped without either one changing the other's result.
            strMigracao = @"UPDATE mp
                         SET mp.Desefetivado_Estoque = m.Desefetivado,
                             mp.Desefetivado_Estoque_Data = m.Desefetivado_Data,
                             mp.Desefetivado_Estoque_Por = m.Desefetivado_Por__Ide,
                             mp.Desefetivado_Estoque_Machine_Name = m.Desefetivado_Machine_Name,
                             mp.Desefetivado_Estoque_Machine_Mac = m.Desefetivado_Machine_Mac,
                             mp.Desefetivado_Estoque_Versao = m.Desefetivado_Versao
                         FROM Movimento m
                         JOIN Movimento_Produto mp
                         ON m.Ide = mp.Movimento__Ide
                         WHERE m.Desefetivado = 1
                         AND (mp.tipo = '" + 'S' + @"' 
                           OR mp.tipo = '" + 'E' + @"' 
                           OR mp.tipo = '" + 'I' + @"' 
                           OR mp.tipo = '" + 'A' + @"')";
            // Matches the same four tipo values but selects movements by Desefetivado = 1. A line
            // whose movement has both flags set is written by both UPDATEs, one column group each.
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);
        }

        /// <summary>
        /// Adds the INT column Controle to Financeiro_Conta, and existing accounts read 0. The
        /// semicolon after the ALTER only ends the statement inside BEGIN...END.
        /// </summary>
        public static void upVersion217()
        {
            string strMigracao = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Controle na tabela Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Controle')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD Controle INT NOT NULL DEFAULT (0);
                        END";
            // This is the only batch of this version. A second run finds Controle in
            // INFORMATION_SCHEMA and sends a statement that changes nothing.
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

        }

        /// <summary>
        /// Adds Desconto_Maximo_Perc as DECIMAL(18,2), which holds up to sixteen integer digits and
        /// two decimals, so 15.5 is stored as 15.50. Existing products get 0.
        /// </summary>
        public static void upVersion216()
        {
            string strMigracao = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna de Desconto Máximo na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // The existence check lists two table names in one OR. If the column is found on
            // either table, the ALTER is skipped.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'Desconto_Maximo_Perc')
                        BEGIN
                            ALTER TABLE Produtos ADD Desconto_Maximo_Perc DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

        }

        /// <summary>
        /// Adds an INT Status column to Produtos_Preco, with 0 on every existing price row.
        /// </summary>
        public static void upVersion215()
        {
            string strMigracao = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Status na tabela Produto Preço");
            UpdateAutomaticUI.updateLog();
            // The guard accepts a Status column on either Produtos_Preco or ProdutoPreco. If one
            // is found, the ALTER does not run.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos_Preco' OR TABLE_NAME = 'ProdutoPreco') AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Produtos_Preco ADD Status INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

        }

        /// <summary>
        /// Adds four DECIMAL(18,2) columns, two per table, each with 0 for existing rows. Every
        /// column has its own message and its own guard, so a later run skips the columns already
        /// present and adds only the missing ones.
        /// </summary>
        public static void upVersion214()
        {
            string strMigracao = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Cartao_Credito na tabela de Financeiro_Caixa");
            UpdateAutomaticUI.updateLog();
            // Cartao_Credito and Cartao_Debito go on Financeiro_Caixa.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa'
                            AND COLUMN_NAME = 'Cartao_Credito')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ADD 
                                Cartao_Credito DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Cartao_Debito na tabela de Financeiro_Caixa");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa'
                            AND COLUMN_NAME = 'Cartao_Debito')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ADD 
                                Cartao_Debito DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Confere_Cartao_Credito na tabela de Financeiro_Caixa_Mov");
            UpdateAutomaticUI.updateLog();
            // The Confere_ pair goes on Financeiro_Caixa_Mov, not Financeiro_Caixa, and each guard
            // checks that same table name.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa_Mov'
                            AND COLUMN_NAME = 'Confere_Cartao_Credito')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa_Mov ADD 
                                Confere_Cartao_Credito DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Confere_Cartao_Debito na tabela de Financeiro_Caixa_Mov");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa_Mov'
                            AND COLUMN_NAME = 'Confere_Cartao_Debito')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa_Mov ADD 
                                Confere_Cartao_Debito DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

        }

        /// <summary>
        /// Adds twelve BIT columns to Caixas, one guarded batch and one message each. The first
        /// eight default to 0 and the last four to 1.
        /// </summary>
        public static void upVersion213()
        {
            string strMigracao = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Resumo_Vendedor na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            // This and the next seven columns default to 0, so existing Caixas rows start with
            // these flags cleared.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Resumo_Vendedor')
                        BEGIN
                            ALTER TABLE Caixas ADD Resumo_Vendedor BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Resumo_Modo_Consumo na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Resumo_Modo_Consumo')
                        BEGIN
                            ALTER TABLE Caixas ADD Resumo_Modo_Consumo BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Resumo_Movimento_Aberto na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Resumo_Movimento_Aberto')
                        BEGIN
                            ALTER TABLE Caixas ADD Resumo_Movimento_Aberto BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Detalhamento_Cancelamento_Mov na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Detalhamento_Cancelamento_Mov')
                        BEGIN
                            ALTER TABLE Caixas ADD Detalhamento_Cancelamento_Mov BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Detalhamento_Cancelamento_Item na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Detalhamento_Cancelamento_Item')
                        BEGIN
                            ALTER TABLE Caixas ADD Detalhamento_Cancelamento_Item BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Isencao_Taxa_Servico na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Isencao_Taxa_Servico')
                        BEGIN
                            ALTER TABLE Caixas ADD Isencao_Taxa_Servico BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Resumo_Produtos_Vendidos na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Resumo_Produtos_Vendidos')
                        BEGIN
                            ALTER TABLE Caixas ADD Resumo_Produtos_Vendidos BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Informacao_Sobre_Pessoas na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Informacao_Sobre_Pessoas')
                        BEGIN
                            ALTER TABLE Caixas ADD Informacao_Sobre_Pessoas BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Computado na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            // From here the default switches to 1. Computado, Fundo_Troco, Resumo_Vendas and
            // Resumo_Caixa are set on every existing row. A Caixas row that existed before this
            // update therefore reads 1 on these four columns and 0 on the eight before them.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Computado')
                        BEGIN
                            ALTER TABLE Caixas ADD Computado BIT NOT NULL DEFAULT(1)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Fundo_Troco na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Fundo_Troco')
                        BEGIN
                            ALTER TABLE Caixas ADD Fundo_Troco BIT NOT NULL DEFAULT(1)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Resumo_Vendas na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Resumo_Vendas')
                        BEGIN
                            ALTER TABLE Caixas ADD Resumo_Vendas BIT NOT NULL DEFAULT(1)
                        END";
            // Same default of 1 as Computado and Fundo_Troco.
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as coluna de Resumo_Caixa na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'Resumo_Caixa')
                        BEGIN
                            ALTER TABLE Caixas ADD Resumo_Caixa BIT NOT NULL DEFAULT(1)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

        }

        /// <summary>
        /// Adds Quitacao_Filial__Codigo and then backfills it, as two batches in that order. The
        /// UPDATE names the new column, so it cannot run before the ADD.
        /// </summary>
        public static void upVersion212()
        {
            string strMigracao = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Filial de quitação na tabela Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            // New column starts at 0 on every existing Financeiro_Conta row. That 0 is what the
            // following UPDATE selects on.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Quitacao_Filial__Codigo')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD Quitacao_Filial__Codigo INT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            // Copies Filial__Codigo into every row still holding 0. For example, a row with
            // Filial__Codigo 3 and Quitacao_Filial__Codigo 0 ends with 3, while a row already
            // holding 5 is left alone. The batch has no guard, so each run repeats it but reaches
            // only rows still at 0.
            strMigracao = @"BEGIN
                            UPDATE Financeiro_Conta
                            SET Quitacao_Filial__Codigo = Filial__Codigo
                            WHERE Quitacao_Filial__Codigo = 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);
        }

        /// <summary>
        /// Adds Data_Lancamento to Movimento_Produto. Existing lines take 1900-01-01 00:00:00, and
        /// this method does not fill them further.
        /// </summary>
        public static void upVersion211()
        {
            string strMigracao = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna de Data Lançamento na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Data_Lancamento')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Data_Lancamento DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

        }

        /// <summary>
        /// Adds the BIT column Bloquear_Boleto to the Partner table, with 0 for existing rows.
        /// </summary>
        public static void upVersion210()
        {
            string strMigracao = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Bloquear_Boleto na tabela Partners");
            UpdateAutomaticUI.updateLog();
            // The guard and the ALTER both name the table Partner, so the check and the change
            // refer to the same table.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Partner'
                            AND COLUMN_NAME = 'Bloquear_Boleto')
                        BEGIN
                            ALTER TABLE Partner ADD Bloquear_Boleto BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

        }

        /// <summary>
        /// Adds Sigla VARCHAR(3) and Cor VARCHAR(10) to OS_Situacao under one message, each with ''
        /// for existing rows. Sigla holds at most three characters, so a four-character value is
        /// too long for it.
        /// </summary>
        public static void upVersion209()
        {
            string strMigracao = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas de cor e sigla na tabela de Situação de OS");
            UpdateAutomaticUI.updateLog();
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'OS_Situacao'
                            AND COLUMN_NAME = 'Sigla')
                        BEGIN
                            ALTER TABLE OS_Situacao ADD Sigla VARCHAR(3) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);

            // Cor has its own guard, so a run that added Sigla but stopped before this batch adds
            // only Cor next time.
            strMigracao = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'OS_Situacao'
                            AND COLUMN_NAME = 'Cor')
                        BEGIN
                            ALTER TABLE OS_Situacao ADD Cor VARCHAR(10) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strMigracao);
        }
    }
}
