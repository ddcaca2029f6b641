/*
 * Runs a series of SQL Server schema upgrade steps, one static method per step from 427 to 435.
 * Each step repeats the same cycle: append a progress line to the shared
 * UpdateAutomaticUI.logHistory list, call updateLog, build a T-SQL batch, and pass it to
 * BLL.AtualizaBancoBLL.runCommandDB. Most batches first look up the table or column in
 * INFORMATION_SCHEMA.COLUMNS and change the schema only when that lookup shows the change is still
 * missing. Within a step the statements run strictly in sequence. In upVersion432 and
 * upVersion431, later statements read tables or columns that earlier ones create, rename or fill.
 */
using DAL;
using System;
using System.Data.SqlClient;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Adds ten OS identifier columns to Cli_For. Each check skips a column that already
        /// exists, so the whole step can run again. The log line is written before each command, so
        /// the last entry shown marks the step that failed.
        /// </summary>
        public static void upVersion435()
        {
            // One string is reused for every batch in this method. Each assignment replaces the
            // whole text, so no statement carries over into the next call.
            string strSql = String.Empty;
            
            //OsIdentificador2
            UpdateAutomaticUI.logHistory.Add("          > Criando o campo OsIdentificador2 para OS personalizado");
            UpdateAutomaticUI.updateLog();
            // The lookup matches on both TABLE_NAME and COLUMN_NAME, so a column with the same
            // name on another table does not block this ADD. DEFAULT('') gives every existing row
            // a value, which SQL Server needs before it can add a NOT NULL column to a table that
            // already holds rows.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'OsIdentificador2')
                        BEGIN
                            ALTER TABLE Cli_For ADD OsIdentificador2 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            // The IF test and the ALTER it guards are in one string and go to runCommandDB in a
            // single call, so the check and the change arrive together.
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //OsIdentificador3
            UpdateAutomaticUI.logHistory.Add("          > Criando o campo OsIdentificador3 para OS personalizado");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'OsIdentificador3')
                        BEGIN
                            ALTER TABLE Cli_For ADD OsIdentificador3 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //OsIdentificador4
            UpdateAutomaticUI.logHistory.Add("          > Criando o campo OsIdentificador4 para OS personalizado");
            UpdateAutomaticUI.updateLog();
            // Example of a partial earlier run: if only OsIdentificador2 and OsIdentificador3 were
            // created before it stopped, their two checks now find rows and do nothing, and this
            // check is the first one that adds a column.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'OsIdentificador4')
                        BEGIN
                            ALTER TABLE Cli_For ADD OsIdentificador4 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //OsIdentificador5
            UpdateAutomaticUI.logHistory.Add("          > Criando o campo OsIdentificador5 para OS personalizado");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'OsIdentificador5')
                        BEGIN
                            ALTER TABLE Cli_For ADD OsIdentificador5 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //OsIdentificador6
            UpdateAutomaticUI.logHistory.Add("          > Criando o campo OsIdentificador6 para OS personalizado");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'OsIdentificador6')
                        BEGIN
                            ALTER TABLE Cli_For ADD OsIdentificador6 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //OsIdentificador7
            UpdateAutomaticUI.logHistory.Add("          > Criando o campo OsIdentificador7 para OS personalizado");
            UpdateAutomaticUI.updateLog();
            // Every column in this series has the same type, width and default. A caller can treat
            // OsIdentificador2 through OsIdentificador10 as interchangeable slots of up to 50
            // characters that read as empty when unset.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'OsIdentificador7')
                        BEGIN
                            ALTER TABLE Cli_For ADD OsIdentificador7 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //OsIdentificador8
            UpdateAutomaticUI.logHistory.Add("          > Criando o campo OsIdentificador8 para OS personalizado");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'OsIdentificador8')
                        BEGIN
                            ALTER TABLE Cli_For ADD OsIdentificador8 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //OsIdentificador9
            UpdateAutomaticUI.logHistory.Add("          > Criando o campo OsIdentificador9 para OS personalizado");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'OsIdentificador9')
                        BEGIN
                            ALTER TABLE Cli_For ADD OsIdentificador9 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //OsIdentificador10
            UpdateAutomaticUI.logHistory.Add("          > Criando o campo OsIdentificador10 para OS personalizado");
            UpdateAutomaticUI.updateLog();
            // COLUMN_NAME is compared with '=' on the full name, so the check for
            // OsIdentificador10 is not satisfied by any shorter name in the series. The series
            // starts at 2, and no OsIdentificador1 column is added by this method.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'OsIdentificador10')
                        BEGIN
                            ALTER TABLE Cli_For ADD OsIdentificador10 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);
        }
        /// <summary>
        /// Adds contact columns to Filial. Each column gets an empty-string default so the NOT NULL
        /// constraint can be applied to rows that already exist.
        /// </summary>
        public static void upVersion434()
        {
            string strSql = String.Empty;
            
            //Site
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Site na tabela Filial");
            UpdateAutomaticUI.updateLog();
            // Widths differ per column. Site allows 100 characters, EmailComercial 50 and
            // Telefone2 30, so code that writes these fields has to respect each limit separately.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'Site')
                        BEGIN
                            ALTER TABLE Filial ADD Site VARCHAR(100) NOT NULL DEFAULT ('');
                        END";
            // Each of the three ADDs is guarded on its own. A run that stopped after Site was
            // created still adds EmailComercial and Telefone2 on the next pass.
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //EmailComercial
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo EmailComercial na tabela Filial");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'EmailComercial')
                        BEGIN
                            ALTER TABLE Filial ADD EmailComercial VARCHAR(50) NOT NULL DEFAULT ('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //Telefone2
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Telefone2 na tabela Filial");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'Telefone2')
                        BEGIN
                            ALTER TABLE Filial ADD Telefone2 VARCHAR(30) NOT NULL DEFAULT ('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);
        }
        /// <summary>
        /// Adds personal-document columns to Cli_For. INT columns default to 0 and text columns to
        /// ''. Date columns default to 1900-01-01, which stands for "not filled in" because the
        /// columns are NOT NULL. The VARCHAR(2) columns hold two-character state codes, so a longer
        /// value is rejected.
        /// </summary>
        public static void upVersion433()
        {
            string strSql = String.Empty;

            //Raca
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Raca na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // Raca, GrauInstrucao, SituacaoEstadoCivil and RegimeComunhao are INT code columns.
            // Every row that exists before this step starts with 0 in all four until it is edited.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Raca')
                            BEGIN
                                ALTER TABLE Cli_For ADD Raca INT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //GrauInstrucao
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de GrauInstrucao na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'GrauInstrucao')
                            BEGIN
                                ALTER TABLE Cli_For ADD GrauInstrucao INT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //SituacaoEstadoCivil
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de SituacaoEstadoCivil na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'SituacaoEstadoCivil')
                            BEGIN
                                ALTER TABLE Cli_For ADD SituacaoEstadoCivil INT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //RegimeComunhao
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de RegimeComunhao na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'RegimeComunhao')
                            BEGIN
                                ALTER TABLE Cli_For ADD RegimeComunhao INT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //NumeroDependentes
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de NumeroDependentes na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // Existing rows get 0 dependents. After this step, a stored 0 cannot be told apart
            // from a 0 that a user entered.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'NumeroDependentes')
                            BEGIN
                                ALTER TABLE Cli_For ADD NumeroDependentes INT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //RgOrgaoExpeditor
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de RgOrgaoExpeditor na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // RgOrgaoExpeditor and CnhOrgaoExpeditor share the same VARCHAR(15) width. Both hold
            // text and start empty on existing rows.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'RgOrgaoExpeditor')
                            BEGIN
                                ALTER TABLE Cli_For ADD RgOrgaoExpeditor VARCHAR(15) NOT NULL DEFAULT('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //RgUfExpeditor
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de RgUfExpeditor na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'RgUfExpeditor')
                            BEGIN
                                ALTER TABLE Cli_For ADD RgUfExpeditor VARCHAR(2) NOT NULL DEFAULT('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //RgEmissao
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de RgEmissao na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'RgEmissao')
                            BEGIN
                                ALTER TABLE Cli_For ADD RgEmissao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //CnhNumero
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CnhNumero na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // The number is kept as VARCHAR(20) rather than INT, so any leading zeros in an
            // entered value are stored as typed instead of being dropped.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'CnhNumero')
                            BEGIN
                                ALTER TABLE Cli_For ADD CnhNumero VARCHAR(20) NOT NULL DEFAULT('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //CnhOrgaoExpeditor
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CnhOrgaoExpeditor na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'CnhOrgaoExpeditor')
                            BEGIN
                                ALTER TABLE Cli_For ADD CnhOrgaoExpeditor VARCHAR(15) NOT NULL DEFAULT('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //CnhEmissao
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CnhEmissao na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'CnhEmissao')
                            BEGIN
                                ALTER TABLE Cli_For ADD CnhEmissao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //CnhValidade
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CnhValidade na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // Existing rows get the 1900 date here as well. Any comparison of CnhValidade with the
            // current date therefore treats every unfilled row as already expired.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'CnhValidade')
                            BEGIN
                                ALTER TABLE Cli_For ADD CnhValidade DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //CnhCategoria
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CnhCategoria na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // CnhCategoria allows up to five characters and starts empty on rows that already
            // exist.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'CnhCategoria')
                            BEGIN
                                ALTER TABLE Cli_For ADD CnhCategoria VARCHAR(5) NOT NULL DEFAULT('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //CtpsNumero
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CtpsNumero na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // CtpsNumero and CtpsSerie are both VARCHAR(10) text columns with an empty-string
            // default, checked separately so either can be added without the other.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'CtpsNumero')
                            BEGIN
                                ALTER TABLE Cli_For ADD CtpsNumero VARCHAR(10) NOT NULL DEFAULT('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //CtpsSerie
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CtpsSerie na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'CtpsSerie')
                            BEGIN
                                ALTER TABLE Cli_For ADD CtpsSerie VARCHAR(10) NOT NULL DEFAULT('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //CtpsUf
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CtpsUf na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // CtpsUf repeats the two-character width used for RgUfExpeditor, so both state fields
            // accept the same range of values.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'CtpsUf')
                            BEGIN
                                ALTER TABLE Cli_For ADD CtpsUf VARCHAR(2) NOT NULL DEFAULT('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);
        }
        /// <summary>
        /// Creates the employee role table before adding the column that points to it, so the new
        /// column always has a table to link to.
        /// </summary>
        public static void upVersion432()
        {
            string strSql = String.Empty;

            //FuncionarioFuncao
            UpdateAutomaticUI.logHistory.Add("          > Criando nova tabela FuncionarioFuncao");
            UpdateAutomaticUI.updateLog();
            // Only the table name is tested. INFORMATION_SCHEMA.COLUMNS returns a row for every
            // column of an existing table, so once FuncionarioFuncao exists the IF finds rows and
            // the CREATE is skipped. The table keeps two keys. Ide is the nonclustered primary
            // key, and Id is an IDENTITY(1,1) column with a unique clustered index, numbered 1, 2,
            // 3 in insertion order, so rows are stored by Id while Ide serves as the key.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'FuncionarioFuncao')
                        BEGIN
                           CREATE TABLE FuncionarioFuncao (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo INT NOT NULL,
                                Nome VARCHAR(80) NOT NULL,
                                CnpjSindicato VARCHAR(20) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CodigoCbo VARCHAR(10) NOT NULL,
                                CONSTRAINT [PK_Ide_FuncionarioFuncao] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                                
                        END";
            // This CREATE must finish before the ALTER below. The next statement adds the column
            // on Funcionario that refers to this table.
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //FuncionarioFuncao__Ide
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de FuncionarioFuncao__Ide na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            // No foreign key constraint is declared on FuncionarioFuncao__Ide. Existing
            // Funcionario rows can take the default value even though FuncionarioFuncao has no
            // matching row yet.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'FuncionarioFuncao__Ide')
                            BEGIN
                                ALTER TABLE Funcionario ADD FuncionarioFuncao__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);
        }
        /// <summary>
        /// Turns Foto into a shared photo table tagged by Tabela and Tabela__Ide. It renames the
        /// link columns, adds the new ones, backfills client photos, then copies product photos and
        /// drops Produto_Foto. The order matters: each step reads columns the earlier steps create
        /// or fill.
        /// </summary>
        public static void upVersion431()
        {
            string strSql = String.Empty;

            //Relacionado__Ide - RelacionadoIde - Foto__Relacionado__Ide - Foto__RelacionadoIde
            UpdateAutomaticUI.logHistory.Add("          > Renomeando os campos Relacionado__Ide e Foto__Relacionado__Ide na tabelas Foto e Cli_For");
            UpdateAutomaticUI.updateLog();
            // The renames come first because the backfill further down reads Foto.RelacionadoIde
            // and Cli_For.Foto__RelacionadoIde by their new names. Run after that backfill, the
            // UPDATE would reference columns that do not yet exist.
            BLL.AtualizaBancoBLL.renameColumn("Foto", "Relacionado__Ide", "RelacionadoIde");
            BLL.AtualizaBancoBLL.renameColumn("Cli_For", "Foto__Relacionado__Ide", "Foto__RelacionadoIde");

            //Principal
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Principal na tabela Foto");
            UpdateAutomaticUI.updateLog();
            // Existing photos all start with Principal = 0. Product photos copied in later in this
            // method are inserted with Principal = 1.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Foto' AND COLUMN_NAME = 'Principal')
                        BEGIN
                            ALTER TABLE Foto ADD Principal BIT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //FotoUrl
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo FotoUrl na tabela Foto");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Foto' AND COLUMN_NAME = 'FotoUrl')
                        BEGIN
                            ALTER TABLE Foto ADD FotoUrl VARCHAR(MAX) NOT NULL DEFAULT ('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //Tabela
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Tabela na tabela Foto");
            UpdateAutomaticUI.updateLog();
            // DEFAULT('0') is a string literal that SQL Server converts to the INT 0, so every
            // photo row that already exists starts at Tabela = 0. The client backfill below uses 0
            // to find rows that have not been classified yet.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Foto' AND COLUMN_NAME = 'Tabela')
                        BEGIN
                            ALTER TABLE Foto ADD Tabela INT NOT NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //Tabela__Ide
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Tabela__Ide na tabela Foto");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Foto' AND COLUMN_NAME = 'Tabela__Ide')
                        BEGIN
                            ALTER TABLE Foto ADD Tabela__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            // Tabela__Ide is added before the two backfills, both of which write to it. The
            // product INSERT below also fills it directly with the product's Ide.
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //Foto__RelacionadoIde
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo Foto__RelacionadoIde na tabela Produto");
            UpdateAutomaticUI.updateLog();
            // The column is added to Produto here, before the Produto_Foto branch, because that
            // branch first writes a derived value into it and then reads it back in the INSERT.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'Foto__RelacionadoIde')
                        BEGIN
                            ALTER TABLE Produto ADD Foto__RelacionadoIde UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //Tabela - Foto - Atualiza para 1 as fotos já existentes de cliente na tabela Foto
            UpdateAutomaticUI.logHistory.Add("          > Atualizando as fotos já existentes do cliente para a tabela Foto");
            UpdateAutomaticUI.updateLog();
            // The UPDATE is wrapped in EXEC so its text is compiled only when the IF branch runs.
            // Written inline, the whole batch would be compiled up front and fail with an invalid
            // column name on a database without Tabela. Trace: a photo row at 0 becomes 1, the
            // client marker. Product photos are inserted later with 2, and a re-run only changes
            // rows still at 0, so product photos are never relabelled as client photos.
            strSql = @"IF EXISTS(
                                SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                TABLE_NAME = 'Foto' 
                                AND COLUMN_NAME = 'Tabela')
                            BEGIN
                                EXEC ('UPDATE Foto SET Tabela = 1 WHERE Tabela = 0');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //Tabela__Ide - Foto - Preenche com o Ide do cliente nas fotos já existentes
            UpdateAutomaticUI.logHistory.Add("          > Atualizando a tabela Foto com o Ide do Cliente nas fotos já existentes");
            UpdateAutomaticUI.updateLog();
            // For each photo, the correlated subquery finds the Cli_For row whose
            // Foto__RelacionadoIde equals the photo's RelacionadoIde and copies that client's Ide
            // into Tabela__Ide. Rows with Status -1 are left out of the update. Only rows whose
            // Tabela__Ide equals CAST(0x0 AS UNIQUEIDENTIFIER) are considered. EXEC is used again
            // so the batch compiles even where the columns it names are absent.
            strSql = @"IF EXISTS(
                                SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                TABLE_NAME = 'Foto' 
                                AND COLUMN_NAME = 'Tabela__Ide')
                            BEGIN
                                EXEC ('UPDATE Foto SET Foto.Tabela__Ide = (SELECT Ide FROM Cli_For WHERE Cli_For.Foto__RelacionadoIde = Foto.RelacionadoIde)
                                 WHERE Foto.Tabela__Ide = CAST(0x0 AS UNIQUEIDENTIFIER) AND Foto.Status != -1');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            //Produto_Foto//////////////////////////
            UpdateAutomaticUI.logHistory.Add("          > Transferindo fotos da tabela Produto_Foto para tabela Foto");
            UpdateAutomaticUI.updateLog();
            // The query counts the column rows listed for Produto_Foto. The count is above zero
            // exactly when the table exists with at least one column.
            strSql = @"SELECT ISNULL(COUNT(TABLE_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Foto'";
            
            // Product photos move only while Produto_Foto still exists. After the drop the count
            // is zero, so a re-run skips the copy and goes straight to the drop, which is then
            // called on a missing table.
            if (BLL.AtualizaBancoBLL.valExists(strSql))
            {
                //Produto - Foto__RelacionadoIde - Produto_Foto - suporte
                strSql = @"UPDATE Produto SET Foto__RelacionadoIde = CAST(HASHBYTES('MD5', CAST(Ide AS varchar(50))) AS UNIQUEIDENTIFIER)
                                 WHERE Foto__RelacionadoIde = CAST(0x0 AS UNIQUEIDENTIFIER) AND 
                                       Ide IN (SELECT Produto__Ide FROM Produto_Foto)";
                // The UPDATE just built assigns a value to each product that appears in
                // Produto_Foto and whose Foto__RelacionadoIde still equals the CAST(0x0 AS
                // UNIQUEIDENTIFIER) value. HASHBYTES('MD5', ...) over the product's Ide as text
                // yields 16 bytes, the size of a UNIQUEIDENTIFIER, so the cast gives a Guid that
                // depends only on that Ide. The same product always maps to the same value, which
                // lets the INSERT below recompute it.
                BLL.AtualizaBancoBLL.runCommandDB(strSql);

                //Produto_Foto - Foto
                strSql = @"INSERT INTO Foto(Ide, RelacionadoIde, Imagem, DataAlteracao, Status, Principal, FotoUrl, Tabela__Ide, Tabela) 
                                    SELECT CAST(HASHBYTES('MD5', CAST(Produto.Foto__RelacionadoIde AS varchar(50))) AS UNIQUEIDENTIFIER), Produto.Foto__RelacionadoIde, Produto_Foto.Foto, '1900-01-01 00:00:00', Produto_Foto.Status, 1, '', Produto_Foto.Produto__Ide, 2
                                    FROM Produto_Foto 
                                    LEFT JOIN Produto 
                                    ON Produto_Foto.Produto__Ide = Produto.Ide
                                    WHERE Produto_Foto.Produto__Ide NOT IN (SELECT Tabela__Ide FROM Foto)";
                // Each Produto_Foto row becomes a Foto row with Tabela = 2, Principal = 1, FotoUrl
                // empty, DataAlteracao at the 1900 marker, and Tabela__Ide set to the product's
                // Ide. Trace for product P: the UPDATE sets P.Foto__RelacionadoIde to G1 = MD5 of
                // P.Ide as text. The INSERT then writes a row with RelacionadoIde = G1 and Ide =
                // MD5 of G1 as text. The NOT IN filter skips products whose Ide is already in
                // Foto.Tabela__Ide, so a repeat of this branch does not copy the same product's
                // photos twice.
                BLL.AtualizaBancoBLL.runCommandDB(strSql);
            }

            //Libera a tabela  do banco
            UpdateAutomaticUI.logHistory.Add("          > Excluindo a tabela Produto_Foto");
            UpdateAutomaticUI.updateLog();
            // The drop comes after the copy, so the image data from Produto_Foto is already in
            // Foto when the table is removed. It runs whether or not the branch above was taken.
            BLL.AtualizaBancoBLL.dropTable("Produto_Foto");
        }
        /// <summary>
        /// Adds the last-editor Guid to Produto. Rows that already exist get the all-zero Guid,
        /// since no editor is recorded for them.
        /// </summary>
        public static void upVersion430()
        {
            string strSql = String.Empty;

            //AlteradoPor__Ide
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de AlteradoPor__Ide na tabela Produto");
            UpdateAutomaticUI.updateLog();
            // No foreign key is declared on AlteradoPor__Ide, so existing Produto rows accept the
            // default without a matching referenced row.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'AlteradoPor__Ide')
                            BEGIN
                                ALTER TABLE Produto ADD AlteradoPor__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);
        }
        /// <summary>
        /// Widens EmailNFe to VARCHAR(MAX) NOT NULL. With no existence-negation guard it runs on
        /// every pass, and repeating it leaves the column unchanged. The ALTER fails if any
        /// existing row holds NULL in this column.
        /// </summary>
        public static void upVersion429()
        {
            string strSql = String.Empty;

            //EmailNFe
            UpdateAutomaticUI.logHistory.Add("          > Ajustando tamanho do campo EmailNFe na tabela de Cli_For");
            UpdateAutomaticUI.updateLog();
            // ALTER COLUMN restates the whole column definition. NOT NULL is written out because
            // leaving it off would let the column's nullability fall back to the session default
            // instead of staying NOT NULL.
            strSql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                TABLE_NAME = 'Cli_For'
                                AND COLUMN_NAME = 'EmailNFe')
                            BEGIN
                                ALTER TABLE Cli_For ALTER COLUMN EmailNFe VARCHAR(MAX) NOT NULL;
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);
        }
        /// <summary>
        /// Adds MachineName to each cash-register movement. Rows that already exist get an empty
        /// string.
        /// </summary>
        public static void upVersion428()
        {
            string strSql = String.Empty;

            //FinanceiroCaixaMov
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de MachineName na tabela Financeiro_Caixa_Mov");
            UpdateAutomaticUI.updateLog();
            // MachineName allows up to 250 characters. It is added with an empty-string default
            // because Financeiro_Caixa_Mov may already contain movements when the NOT NULL column
            // is created.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Financeiro_Caixa_Mov' AND COLUMN_NAME = 'MachineName')
                            BEGIN
                                ALTER TABLE Financeiro_Caixa_Mov ADD MachineName VARCHAR(250) NOT NULL DEFAULT ('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);
        }
        /// <summary>
        /// Adds change tracking to Financeiro_Caixa_Link. Existing links get the 1900 empty-date
        /// marker and Status 0.
        /// </summary>
        public static void upVersion427()
        {
            string strSql = String.Empty;
            
            //Financeiro_Caixa_Link
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DataAlteracao na tabela Financeiro_Caixa_Link");
            UpdateAutomaticUI.updateLog();
            // DataAlteracao is checked and added on its own first. Existing links receive the 1900
            // value through the DEFAULT, with no separate UPDATE needed.
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Financeiro_Caixa_Link' AND COLUMN_NAME = 'DataAlteracao')
                            BEGIN
                                ALTER TABLE Financeiro_Caixa_Link ADD DataAlteracao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(strSql);

            // This column is checked separately from DataAlteracao, so a run stopped between the
            // two still finishes the missing one.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Status na tabela Financeiro_Caixa_Link");
            UpdateAutomaticUI.updateLog();
            strSql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Financeiro_Caixa_Link' AND COLUMN_NAME = 'Status')
                            BEGIN
                                ALTER TABLE Financeiro_Caixa_Link ADD Status INT NOT NULL DEFAULT (0);
                            END";
            // Status is the last statement of the step. After it, existing links carry both new
            // columns with their default values.
            BLL.AtualizaBancoBLL.runCommandDB(strSql);
        }
    }
}
