/*
 * Schema and data migration steps for a SQL Server database, one public static method per step,
 * each wrapped in a region named with a version label. Each step follows the same pattern. It
 * appends an indented message to UpdateAutomaticUI.logHistory, calls UpdateAutomaticUI.updateLog,
 * builds a T-SQL string in sqlComando, and hands it to AtualizaBancoBLL.runCommandDB or one of its
 * helpers. Most statements check INFORMATION_SCHEMA.COLUMNS first, so a database that already has
 * the column or table is left unchanged. The methods hold no state of their own; they share only
 * the static log in UpdateAutomaticUI and the database reached through AtualizaBancoBLL, and
 * within a method the statements run in the order written.
 */
using BLL;
using System;


namespace UpdateAutomatic
{
    public partial class Update
    {
        #region Versão 6.01
        /// <summary>
        /// Creates the ProdutoImendes table if it is absent, then asks AtualizaBancoBLL to add a
        /// nonclustered index on its Produto__Ide column.
        /// </summary>
        public static void upVersion466()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela ProdutoImendes e Index Produto__Ide");
            UpdateAutomaticUI.updateLog();
            // The existence test looks only at TABLE_NAME in INFORMATION_SCHEMA.COLUMNS, so it
            // matches as soon as a table of that name has any column. The table gets a clustered
            // unique IDENTITY Id and a separate nonclustered primary key on the Ide GUID. The date
            // and text columns default to '1900-01-01 00:00:00' and an empty string, but
            // DataAlteracao and Status have no default, so every insert has to supply those two.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ProdutoImendes')
                        BEGIN
                            CREATE TABLE ProdutoImendes (
                                    Ide UNIQUEIDENTIFIER NOT NULL,
                                    Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                    Produto__Ide UNIQUEIDENTIFIER NOT NULL,
                                    DataEnvio DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00'),
                                    DataInclusao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00'),
                                    DataDevolucao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00'),
                                    IdImendes INT NOT NULL DEFAULT(0),
                                    TipoRefeicao BIT NOT NULL DEFAULT(0),
                                    MotivoDevolucao VARCHAR(MAX) NOT NULL DEFAULT (''),
                                    DataAlteracao DATETIME NOT NULL,
                                    Status INT NOT NULL,
                                    CONSTRAINT [PK_Ide_ProdutoImendes] PRIMARY KEY NONCLUSTERED ([Ide] ASC)
                                        WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            // Runs after the CREATE TABLE batch because the index needs the table to exist; on a
            // rerun the table step is skipped and only this helper call runs again.
            AtualizaBancoBLL.createIndexNonclustered("ProdutoImendes", "Produto__Ide");            
        }
        #endregion

        #region Versão 6.00
        /// <summary>
        /// Adds the VendasIfood flag to Caixas. Because the column is NOT NULL with DEFAULT(0), SQL
        /// Server fills every existing row with 0 instead of rejecting the ALTER on a non-empty
        /// table.
        /// </summary>
        public static void upVersion465()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de VendasIfood na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS
                            WHERE TABLE_NAME = 'Caixas' AND COLUMN_NAME = 'VendasIfood')
                        BEGIN
                            ALTER TABLE Caixas ADD VendasIfood BIT NOT NULL DEFAULT(0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }
        #endregion

        #region Versão 5.99
        /// <summary>
        /// Adds the EnviarEmailFechamento flag to Caixas with the same guard and the same default-0
        /// fill for existing rows as the other BIT columns in this file.
        /// </summary>
        public static void upVersion464()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de EnviarEmailFechamento na tabela Caixas");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Caixas' AND COLUMN_NAME = 'EnviarEmailFechamento')
                            BEGIN
                                ALTER TABLE Caixas ADD EnviarEmailFechamento BIT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }
        #endregion

        #region Versão 5.98
        /// <summary>
        /// Cleans up duplicate permission rows, then derives new permission ids 389 to 397 from the
        /// existing ids 6 and 318 for every group, and finally narrows id 6 to its lowest bit. The
        /// steps depend on each other's order, so they must not be reordered or split across runs.
        /// </summary>
        public static void upVersion463()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Limpando registro de permissoes duplicadas");
            UpdateAutomaticUI.updateLog();
            // ROW_NUMBER restarts for each (Grupo__Ide, Permissao_Id) pair and numbers the newest
            // Data_Alteracao as 1. Deleting through the single-table CTE removes rows from
            // Permissao itself, so only the newest row of each pair survives. For example, three
            // rows for the same group and id 6, dated in three different months, get RN 3, 2 and 1
            // from oldest to newest, and the two older ones are deleted. When dates tie, which row
            // gets RN 1 is not defined.
            sqlComando = @"WITH PRM AS(
                            SELECT *, ROW_NUMBER() OVER(PARTITION BY Grupo__Ide, Permissao_Id ORDER BY Data_Alteracao DESC) AS RN
                            FROM Permissao)
                        DELETE FROM PRM
                        WHERE RN > 1";
            // This delete has no existence guard and runs on every call; once duplicates are gone
            // it deletes nothing.
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add(" > Adicionando permissão de gravar e apagar para o grupo de clientes");
            UpdateAutomaticUI.updateLog();
            // Copies every active (Status = 0) id-6 row into a new id-389 row for the same group.
            // The Ide is the 16-byte MD5 of the group GUID text followed by '389', cast to
            // UNIQUEIDENTIFIER, so the same group and id always produce the same Ide. The earlier
            // dedup leaves at most one id-6 row per group, which keeps two inserted rows from
            // getting the same Ide. Permissao_Tipo & 254 clears the lowest bit, so 7 becomes 6 and
            // 1 becomes 0.
            sqlComando = @"INSERT INTO Permissao(Ide, Grupo__Ide, Permissao_Id, Permissao_Tipo, Data_Alteracao, Status) 
                        Select CAST(HASHBYTES('MD5', CONCAT(Grupo__Ide, '389')) AS UNIQUEIDENTIFIER), p.Grupo__Ide, 389, Permissao_Tipo & 254, GETDATE(), 0
                        FROM permissao p
                        WHERE p.Permissao_Id = 6 and Status = 0
                        AND NOT EXISTS (SELECT * FROM Permissao WHERE Permissao_Id = 389)";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando permissão de gravar e apagar para o grupo de fornecedores");
            UpdateAutomaticUI.updateLog();
            // Same derivation as the id-389 insert, but for id 390 with '390' in the hashed text;
            // Permissao_Tipo 5 from the id-6 row becomes 4.
            sqlComando = @"INSERT INTO Permissao(Ide, Grupo__Ide, Permissao_Id, Permissao_Tipo, Data_Alteracao, Status) 
                        Select CAST(HASHBYTES('MD5', CONCAT(Grupo__Ide, '390')) AS UNIQUEIDENTIFIER), p.Grupo__Ide, 390, Permissao_Tipo & 254, GETDATE(), 0
                        FROM permissao p
                        WHERE p.Permissao_Id = 6 AND Status = 0
                        AND NOT EXISTS (SELECT * FROM Permissao WHERE Permissao_Id = 390)";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando permissão de não permitir visualizar fornecedores");
            UpdateAutomaticUI.updateLog();
            // Id 391 is seeded from the id-318 rows instead of id 6, and it copies Permissao_Tipo
            // unchanged with no bit mask, so 318 and 391 start with equal values for each group.
            sqlComando = @"INSERT INTO Permissao(Ide, Grupo__Ide, Permissao_Id, Permissao_Tipo, Data_Alteracao, Status) 
                       SELECT CAST(HASHBYTES('MD5', CONCAT(Grupo__Ide, '391')) AS UNIQUEIDENTIFIER), p.Grupo__Ide, 391, Permissao_Tipo, GETDATE(), 0
                       FROM permissao p
                       WHERE p.Permissao_Id = 318 AND Status = 0
                       AND NOT EXISTS (SELECT * FROM Permissao WHERE Permissao_Id = 391)";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando permissão de gravar e apagar para o grupo de comissionado");
            UpdateAutomaticUI.updateLog();
            // Id 392 follows the id-6 pattern: lowest bit cleared, deterministic MD5 Ide from the
            // group GUID and '392', and a table-wide guard on any existing 392 row.
            sqlComando = @"INSERT INTO Permissao(Ide, Grupo__Ide, Permissao_Id, Permissao_Tipo, Data_Alteracao, Status) 
                        Select CAST(HASHBYTES('MD5', CONCAT(Grupo__Ide, '392')) AS UNIQUEIDENTIFIER), p.Grupo__Ide, 392, Permissao_Tipo & 254, GETDATE(), 0
                        FROM permissao p
                        WHERE p.Permissao_Id = 6 AND Status = 0
                        AND NOT EXISTS (SELECT * FROM Permissao WHERE Permissao_Id = 392)";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando permissão de gravar e apagar para o grupo de transportadora");
            UpdateAutomaticUI.updateLog();
            // Id 393 follows the same id-6 pattern; a source value of 3 becomes 2.
            sqlComando = @"INSERT INTO Permissao(Ide, Grupo__Ide, Permissao_Id, Permissao_Tipo, Data_Alteracao, Status) 
                        Select CAST(HASHBYTES('MD5', CONCAT(Grupo__Ide, '393')) AS UNIQUEIDENTIFIER), p.Grupo__Ide, 393, Permissao_Tipo & 254, GETDATE(), 0
                        FROM permissao p
                        WHERE p.Permissao_Id = 6 AND Status = 0
                        AND NOT EXISTS (SELECT * FROM Permissao WHERE Permissao_Id = 393)";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando permissão de gravar e apagar para o grupo de socio");
            UpdateAutomaticUI.updateLog();
            // Id 394 follows the same id-6 pattern; as with the others, inactive id-6 rows (Status
            // other than 0) produce no new row.
            sqlComando = @"INSERT INTO Permissao(Ide, Grupo__Ide, Permissao_Id, Permissao_Tipo, Data_Alteracao, Status) 
                        Select CAST(HASHBYTES('MD5', CONCAT(Grupo__Ide, '394')) AS UNIQUEIDENTIFIER), p.Grupo__Ide, 394, Permissao_Tipo & 254, GETDATE(), 0
                        FROM permissao p
                        WHERE p.Permissao_Id = 6 AND Status = 0
                        AND NOT EXISTS (SELECT * FROM Permissao WHERE Permissao_Id = 394)";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando permissão de não permitir visualizar comissionado");
            UpdateAutomaticUI.updateLog();
            // Id 395 copies the active id-318 rows unmasked, with '395' in the hashed text, so its
            // Ide differs from the 391, 396 and 397 rows of the same group.
            sqlComando = @"INSERT INTO Permissao(Ide, Grupo__Ide, Permissao_Id, Permissao_Tipo, Data_Alteracao, Status) 
                       SELECT CAST(HASHBYTES('MD5', CONCAT(Grupo__Ide, '395')) AS UNIQUEIDENTIFIER), p.Grupo__Ide, 395, Permissao_Tipo, GETDATE(), 0
                       FROM permissao p
                       WHERE p.Permissao_Id = 318 AND Status = 0
                       AND NOT EXISTS (SELECT * FROM Permissao WHERE Permissao_Id = 395)";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando permissão de não permitir visualizar transportadora");
            UpdateAutomaticUI.updateLog();
            // Id 396 copies the active id-318 rows unmasked, in the same way as 391 and 395.
            sqlComando = @"INSERT INTO Permissao(Ide, Grupo__Ide, Permissao_Id, Permissao_Tipo, Data_Alteracao, Status) 
                       SELECT CAST(HASHBYTES('MD5', CONCAT(Grupo__Ide, '396')) AS UNIQUEIDENTIFIER), p.Grupo__Ide, 396, Permissao_Tipo, GETDATE(), 0
                       FROM permissao p
                       WHERE p.Permissao_Id = 318 AND Status = 0
                       AND NOT EXISTS (SELECT * FROM Permissao WHERE Permissao_Id = 396)";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando permissão de não permitir visualizar socio");
            UpdateAutomaticUI.updateLog();
            // Id 397 is the last row derived from id 318; it must run before any step that would
            // change the id-318 values, and none follows in this method.
            sqlComando = @"INSERT INTO Permissao(Ide, Grupo__Ide, Permissao_Id, Permissao_Tipo, Data_Alteracao, Status) 
                       SELECT CAST(HASHBYTES('MD5', CONCAT(Grupo__Ide, '397')) AS UNIQUEIDENTIFIER), p.Grupo__Ide, 397, Permissao_Tipo, GETDATE(), 0
                       FROM permissao p
                       WHERE p.Permissao_Id = 318 AND Status = 0
                       AND NOT EXISTS (SELECT * FROM Permissao WHERE Permissao_Id = 397)";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > atualizado a permissão de acessar clientes/fornecedores");
            UpdateAutomaticUI.updateLog();
            // Keeps only the lowest bit of each active id-6 row, so 7 becomes 1 and 6 becomes 0.
            // This must come after the inserts above, which read the unmasked value. For a row
            // with 7, the inserts get 7 & 254 = 6 and id 6 then becomes 1; if this update ran
            // first, the inserts would read 1 and store 1 & 254 = 0. The UPDATE has no guard, but
            // a second run leaves 0 or 1 unchanged.
            sqlComando = @"UPDATE Permissao SET Permissao_Tipo = (Permissao_Tipo & 1)
                        WHERE Permissao_Id = 6 AND Status = 0";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }
        #endregion

        #region Versão 5.97
        /// <summary>
        /// Adds CstMov to Cst as VARCHAR(3) with an empty-string default, so existing rows get ''
        /// and longer values are rejected on insert.
        /// </summary>
        public static void upVersion462()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CstMov na tabela Cst");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cst' AND COLUMN_NAME =  'CstMov')
                            BEGIN
                                ALTER TABLE Cst ADD CstMov VARCHAR(3) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }
        #endregion

        #region Versão 5.96
        /// <summary>
        /// Adds three columns to Filial, each guarded separately, so a partially updated table only
        /// receives the columns it is missing.
        /// </summary>
        public static void upVersion461()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo RegimeEspecial na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            // RegimeEspecial holds at most 20 characters; existing Filial rows get an empty
            // string.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'RegimeEspecial')
                        BEGIN
                            ALTER TABLE Filial ADD RegimeEspecial VARCHAR(20) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo CNAE na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            // The guard checks the name 'Cnae'. SQL Server compares names under the database
            // collation, which is commonly case-insensitive, so this matches a column the ALTER
            // would create as Cnae. The column holds at most 7 characters.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'Cnae')
                        BEGIN
                            ALTER TABLE Filial ADD Cnae VARCHAR(7) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Faixa na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            // Faixa is an INT; existing Filial rows get 0.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'Faixa')
                        BEGIN
                            ALTER TABLE Filial ADD Faixa INT NOT NULL DEFAULT(0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }
        #endregion

        #region Versão 5.95
        /// <summary>
        /// Adds two flags to Adicional and one to Movimento_Produto. AutoIncluir defaults to 0,
        /// while both PermiteRemover columns default to 1, so existing rows start with removal
        /// allowed.
        /// </summary>
        public static void upVersion460()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de AutoIncluir na tabela Adicional");
            UpdateAutomaticUI.updateLog();
            // This batch has no semicolon after the ALTER, unlike most others in the file; T-SQL
            // accepts both forms here.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Adicional'
                            AND COLUMN_NAME = 'AutoIncluir')
                        BEGIN
                            ALTER TABLE Adicional ADD AutoIncluir BIT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de PermiteRemover na tabela Adicional");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Adicional'
                            AND COLUMN_NAME = 'PermiteRemover')
                        BEGIN
                            ALTER TABLE Adicional ADD PermiteRemover BIT NOT NULL DEFAULT(1)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);


            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Adicional__PermiteRemover na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();
            // Movimento_Produto gets its own Adicional__PermiteRemover column, also defaulting to
            // 1, so existing rows match the Adicional default above.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Adicional__PermiteRemover')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Adicional__PermiteRemover BIT NOT NULL DEFAULT(1)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
            
        }
        #endregion

        #region Versão 5.94
        /// <summary>
        /// Drops QtdeDiasMedicao from Movimento_Produto through AtualizaBancoBLL.dropColumn,
        /// creates MedicaoItem, then adds about a dozen columns to MovimentoEmprestimo and one to
        /// MovimentoEmprestimoAcerto. Each step is guarded on its own, so a rerun adds only what is
        /// missing.
        /// </summary>
        public static void upVersion459()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo QtdeDiasMedicao da tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();
            // The drop goes through the helper instead of an inline guarded ALTER; what it does
            // when the column is already gone depends on that helper.
            AtualizaBancoBLL.dropColumn("Movimento_Produto", "QtdeDiasMedicao");

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela MediaoItem");
            UpdateAutomaticUI.updateLog();
            // MedicaoItem has the same key layout as ProdutoImendes: a clustered unique IDENTITY
            // Id and a nonclustered primary key on Ide. None of its columns has a default, so
            // every insert must supply all of them. Qtde, ValorUnitario and ValorTotal are
            // DECIMAL(18,2), so SQL Server rounds inputs to two places; 10.125 is stored as 10.13.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MedicaoItem')
                        BEGIN
                            CREATE TABLE MedicaoItem (
                                    Ide UNIQUEIDENTIFIER NOT NULL,
                                    Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                    MovimentoEmprestimo__Ide UNIQUEIDENTIFIER NOT NULL,
                                    MovimentoProduto__Ide UNIQUEIDENTIFIER NOT NULL,
                                    Periodo VARCHAR(20) NOT NULL,
                                    DataInicial DATETIME NOT NULL,
                                    DataFinal DATETIME NOT NULL,
                                    Qtde DECIMAL(18,2) NOT NULL,
                                    Dias INT NOT NULL,
                                    ValorUnitario DECIMAL(18,2) NOT NULL,
                                    ValorTotal DECIMAL(18,2) NOT NULL,
                                    DataAlteracao DATETIME NOT NULL,
                                    Status INT NOT NULL,
                                    CONSTRAINT [PK_Ide_MedicaoItem] PRIMARY KEY NONCLUSTERED ([Ide] ASC)
                                        WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de MovimentoMedicao__Ide na tabela de Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            // Existing MovimentoEmprestimo rows receive the default given by CAST(0x0 AS
            // UNIQUEIDENTIFIER), because the column is NOT NULL.
            sqlComando = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MovimentoEmprestimo'
                            AND COLUMN_NAME = 'MovimentoMedicao__Ide')
                        BEGIN
                            ALTER TABLE MovimentoEmprestimo ADD MovimentoMedicao__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Tipo na tabela de Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            // Tipo is an INT defaulting to 0 for every existing loan row.
            sqlComando = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MovimentoEmprestimo'
                            AND COLUMN_NAME = 'Tipo')
                        BEGIN
                            ALTER TABLE MovimentoEmprestimo ADD Tipo INT NOT NULL DEFAULT(0);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Data Inicial na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            // DataInicial and the other date columns added below default to '1900-01-01 00:00:00',
            // so existing rows carry that date until the application writes a real one.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'DataInicial')
                            BEGIN
                                ALTER TABLE MovimentoEmprestimo ADD DataInicial DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Data Final na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'DataFinal')
                            BEGIN
                                ALTER TABLE MovimentoEmprestimo ADD DataFinal DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Obra na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            // Obra is limited to 100 characters; Observacao below and OutroTexto later use
            // VARCHAR(MAX) with no length limit.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'Obra')
                        BEGIN
                            ALTER TABLE MovimentoEmprestimo ADD Obra VARCHAR(100) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Observacao na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'Observacao')
                        BEGIN
                            ALTER TABLE MovimentoEmprestimo ADD Observacao VARCHAR(MAX) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo TotalFinal na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            // TotalFinal, Desconto and OutroValor are DECIMAL(18,2) with default 0, which gives up
            // to 16 integer digits and two decimal places.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'TotalFinal')
                            BEGIN
                                ALTER TABLE MovimentoEmprestimo ADD TotalFinal DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Desconto na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'Desconto')
                            BEGIN
                                ALTER TABLE MovimentoEmprestimo ADD Desconto DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Outro Texto na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'OutroTexto')
                        BEGIN
                            ALTER TABLE MovimentoEmprestimo ADD OutroTexto VARCHAR(MAX) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Outro Valor na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'OutroValor')
                            BEGIN
                                ALTER TABLE MovimentoEmprestimo ADD OutroValor DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo A Vista na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            // AVista is a BIT defaulting to 0 for existing rows.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'AVista')
                            BEGIN
                                ALTER TABLE MovimentoEmprestimo ADD AVista BIT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Data Acerto na tabela Movimento Emprestimo Acerto");
            UpdateAutomaticUI.updateLog();
            // This column goes into MovimentoEmprestimoAcerto, not MovimentoEmprestimo, so its
            // guard names that table.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS
                               WHERE TABLE_NAME = 'MovimentoEmprestimoAcerto' AND COLUMN_NAME = 'DataAcerto')
                            BEGIN
                                ALTER TABLE MovimentoEmprestimoAcerto ADD DataAcerto DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Data Vencimento na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            // DataVencimento and DataEmissao close the method with the same date default as the
            // other date columns.
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'DataVencimento')
                            BEGIN
                                ALTER TABLE MovimentoEmprestimo ADD DataVencimento DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Data Emissão na tabela Movimento Emprestimo");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'MovimentoEmprestimo' AND COLUMN_NAME = 'DataEmissao')
                            BEGIN
                                ALTER TABLE MovimentoEmprestimo ADD DataEmissao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);

        }
        #endregion

        #region Versão 5.93
        /// <summary>
        /// Adds LayoutNFe__Ide to Operacao as a NOT NULL UNIQUEIDENTIFIER, so existing rows receive
        /// the literal GUID given in the DEFAULT clause.
        /// </summary>
        public static void upVersion458()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo LayoutNFe__Ide na tabela de Operacao");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'LayoutNFe__Ide')
                        BEGIN
                            ALTER TABLE Operacao ADD LayoutNFe__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }
        #endregion

        #region Versão 5.92
        /// <summary>
        /// Adds AvisoDiasValidadeCertificado to Filial. Its default is 7, so every existing branch
        /// row starts with 7, and new rows get 7 unless the insert gives a value.
        /// </summary>
        public static void upVersion457()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo AvisoDiasValidadeCertificado na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'AvisoDiasValidadeCertificado')
                        BEGIN
                            ALTER TABLE Filial ADD AvisoDiasValidadeCertificado INT NOT NULL DEFAULT(7);
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }
        #endregion

        #region Versão 5.91
        /// <summary>
        /// Adds the ImprimeAgrupadoCozinha flag to Operacao, defaulting to 0 for existing rows.
        /// </summary>
        public static void upVersion456()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de ImprimeAgrupadoCozinha na tabela Operacao");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'ImprimeAgrupadoCozinha')
                        BEGIN
                            ALTER TABLE Operacao ADD ImprimeAgrupadoCozinha BIT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }
        #endregion

        #region Versão 5.90
        /// <summary>
        /// Adds TipoDataRelatorio to Filial with default 2, so existing rows and inserts that omit
        /// the column both get 2, not 0.
        /// </summary>
        public static void upVersion455()
        {
            String sqlComando = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna TipoDataRelatorio na tabela Filial");
            UpdateAutomaticUI.updateLog();
            sqlComando = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'TipoDataRelatorio')
                            BEGIN
                                ALTER TABLE Filial ADD TipoDataRelatorio INT NOT NULL DEFAULT(2);
                            END";
            AtualizaBancoBLL.runCommandDB(sqlComando);
        }
        #endregion
    }
}
