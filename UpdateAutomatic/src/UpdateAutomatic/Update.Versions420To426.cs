/*
 * Brings a SQL Server schema forward through the steps grouped as versions 420 to 426. It creates
 * the EnderecoPessoa table, adds columns to Cli_For, Cli_For_Contato, Movimento, Funcionario,
 * Filial, PlanoConta1 and Operacao, and resizes existing text columns. Every step follows one
 * path: append a message to the static UpdateAutomaticUI.logHistory list, call updateLog, then
 * send one T-SQL batch to AtualizaBancoBLL.runCommandDB. Each batch checks
 * INFORMATION_SCHEMA.COLUMNS before it changes anything, so a method can be called again on a
 * database that already has its changes. The methods share no state besides that log, and only
 * upVersion425 depends on the order of its own steps, where a column rename must come before a
 * resize.
 */
using BLL;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Adds the personal and job columns to Cli_For. Each column has its own existence check,
        /// so a run that stopped partway can be run again and will add only the columns still
        /// missing.
        /// </summary>
        public static void upVersion426()
        {

            // The one query variable is reassigned for every step, and each assignment replaces
            // the whole text. So every runCommandDB call sends exactly one guarded statement, and
            // nothing from an earlier step is carried into the next.
            string query = string.Empty;

            // The message is added to logHistory and updateLog is called before the statement is
            // sent, so the entry for a step is already in the list when its DDL runs.
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando o campo Sexo na tabela Cli_For");
            // updateLog takes no arguments, so it works from the shared logHistory list. Every
            // step in every method appends its message first and only then calls it.
            UpdateAutomaticUI.updateLog();
            // The NOT NULL DEFAULT (0) lets the column be added to a table that already has rows;
            // those rows take the default value.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Sexo')
                            BEGIN
                                ALTER TABLE Cli_For ADD Sexo INT NOT NULL DEFAULT (0);
                            END";
            // The IF NOT EXISTS test and the ALTER travel together in a single batch, so the
            // server evaluates the check and makes the change. The C# side never reads the result
            // of the check.
            AtualizaBancoBLL.runCommandDB(query);

            // The four statements that follow are all logged under this one message; there is no
            // separate entry for each column.
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando os campos Profissao, EmpresaTrabalho, Cargo e Admissao na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // Profissao, EmpresaTrabalho and Cargo are all VARCHAR(50) with an empty-string
            // default, so rows already in Cli_For get '' rather than NULL. A later insert that
            // leaves these columns out also gets '' from the same default constraint.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Profissao')
                            BEGIN
                                ALTER TABLE Cli_For ADD Profissao VARCHAR(50) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'EmpresaTrabalho')
                            BEGIN
                                ALTER TABLE Cli_For ADD EmpresaTrabalho VARCHAR(50) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Cargo')
                            BEGIN
                                ALTER TABLE Cli_For ADD Cargo VARCHAR(50) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            // The literal '1900-01-01 00:00:00' has day and month both equal to 01, so DATETIME
            // reads it as the same date under any DATEFORMAT setting. A literal such as
            // '1900-01-02' could have its day and month swapped under some settings.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Admissao')
                            BEGIN
                                ALTER TABLE Cli_For ADD Admissao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            // None of the DEFAULT constraints added here is given a name in the statement, so SQL
            // Server generates one. Dropping or retyping any of these columns later means first
            // looking up that generated name and dropping the constraint.
            AtualizaBancoBLL.runCommandDB(query);
        }

        /// <summary>
        /// Creates EnderecoPessoa, adds the address and recipient links and the carrier Cep to
        /// Movimento, then widens the Cli_For address columns and the Cli_For_Contato document
        /// columns. Every statement checks for the table or column first, so the method can run
        /// more than once.
        /// </summary>
        public static void upVersion425()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add($"          > Criando tabela de EnderecoPessoa");
            UpdateAutomaticUI.updateLog();
            // The guard checks INFORMATION_SCHEMA.COLUMNS for any column of EnderecoPessoa, so the
            // table is created only when it has no columns at all, which makes a repeat run skip
            // it.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'EnderecoPessoa')
                        BEGIN
                           CREATE TABLE EnderecoPessoa (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Pessoa__Ide UNIQUEIDENTIFIER NOT NULL,
                                Descricao VARCHAR(50) NOT NULL,
                                Logradouro VARCHAR(255) NOT NULL,
                                Numero VARCHAR(60) NOT NULL,
                                Complemento VARCHAR(60) NOT NULL,
                                Bairro VARCHAR(60) NOT NULL,
                                PontoReferencia VARCHAR(60) NOT NULL,
                                Cidade VARCHAR(60) NOT NULL,
                                Uf VARCHAR(2) NOT NULL,
                                Cep VARCHAR(10) NOT NULL,
                                Pais__Ide UNIQUEIDENTIFIER NOT NULL,
                                Inativo BIT NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_EnderecoPessoa] PRIMARY KEY NONCLUSTERED ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            // Id carries the clustered index, so the table is ordered by Id (1, 2, 3 in insert
            // order), while the primary key Ide is a separate nonclustered index. No column has a
            // default, so every insert must supply every column except Id. No foreign key is
            // declared, so Pessoa__Ide and Pais__Ide are not checked against any other table.
            AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo EntregaEndereco__Ide na tabela de Movimento");
            UpdateAutomaticUI.updateLog();
            // The three __Ide columns added to Movimento are plain UNIQUEIDENTIFIER columns with
            // no foreign key, so these steps do not depend on EnderecoPessoa or any other table
            // existing. Every row already in Movimento receives the same value, CAST(0x0 AS
            // UNIQUEIDENTIFIER), from the default.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'EntregaEndereco__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD EntregaEndereco__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo PessoaContatoRecebedor__Ide na tabela de Movimento");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'PessoaContatoRecebedor__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD PessoaContatoRecebedor__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";
            AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo CobrancaEndereco__Ide na tabela de Movimento");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'CobrancaEndereco__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD CobrancaEndereco__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";
            AtualizaBancoBLL.runCommandDB(query);

            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo TransportadoraCep na tabela de Movimento");
            UpdateAutomaticUI.updateLog();
            // TransportadoraCep is VARCHAR(10), the same width as EnderecoPessoa.Cep, so a value
            // stored in one column fits in the other.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'TransportadoraCep')
                        BEGIN
                            ALTER TABLE Movimento ADD TransportadoraCep VARCHAR(10) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(query);

            //Ajustando as tamanho do campo Endereco do cliente para endereco de entrega
            UpdateAutomaticUI.logHistory.Add($"          > Ajustando tamanho do campo Endereco na tabela de Cli_For");
            UpdateAutomaticUI.updateLog();
            // IF EXISTS is used here because the column is altered, not added; on a database
            // without Cli_For.Endereco the step does nothing instead of failing.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Endereco')
                        BEGIN
                            ALTER TABLE Cli_For ALTER COLUMN Endereco VARCHAR(255) NOT NULL;
                        END";
            // If any existing Endereco value is longer than 255 characters or is NULL, SQL Server
            // rejects the whole ALTER COLUMN and the column keeps its previous definition.
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Ajustando tamanho do campo Numero na tabela de Cli_For");
            UpdateAutomaticUI.updateLog();
            // Numero, Complemento, Bairro and Cidade are set to VARCHAR(60), and Endereco to
            // VARCHAR(255). These widths match Numero, Complemento, Bairro, Cidade and Logradouro
            // in EnderecoPessoa, so values in these five columns fit the matching EnderecoPessoa
            // columns in either direction.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Numero')
                        BEGIN
                            ALTER TABLE Cli_For ALTER COLUMN Numero VARCHAR(60) NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Ajustando tamanho do campo Complemento na tabela de Cli_For");
            UpdateAutomaticUI.updateLog();
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Complemento')
                        BEGIN
                            ALTER TABLE Cli_For ALTER COLUMN Complemento VARCHAR(60) NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Ajustando tamanho do campo Bairro na tabela de Cli_For");
            UpdateAutomaticUI.updateLog();
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Bairro')
                        BEGIN
                            ALTER TABLE Cli_For ALTER COLUMN Bairro VARCHAR(60) NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Ajustando tamanho do campo Cidade na tabela de Cli_For");
            UpdateAutomaticUI.updateLog();
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Cidade')
                        BEGIN
                            ALTER TABLE Cli_For ALTER COLUMN Cidade VARCHAR(60) NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(query);

            //Adequando os campos de documento para pessoa f??sica ou jur??dica
            UpdateAutomaticUI.logHistory.Add($"          > Ajustando tamanho do campo TipoFisicaOuJuridica na tabela de Cli_For_Contato");
            UpdateAutomaticUI.updateLog();
            // Despite the log text, this step adds the column only when it is missing; the
            // existing-row default of 0 keeps it valid under NOT NULL.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Contato'
                            AND COLUMN_NAME = 'TipoFisicaOuJuridica')
                        BEGIN
                            ALTER TABLE Cli_For_Contato ADD TipoFisicaOuJuridica INT NOT NULL DEFAULT 0;
                        END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Ajustando tamanho do campo Cnpj na tabela de Cli_For_Contato");
            UpdateAutomaticUI.updateLog();
            // TipoFisicaOuJuridica and Cnpj are added before the rename below. Neither statement
            // touches Documento, so their position relative to the rename does not affect the
            // result.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Contato'
                            AND COLUMN_NAME = 'Cnpj')
                        BEGIN
                            ALTER TABLE Cli_For_Contato ADD Cnpj VARCHAR(30) NOT NULL DEFAULT '';
                        END";
            // Cnpj gets VARCHAR(30), the same width the renamed InscricaoEstadual is given a few
            // steps later.
            AtualizaBancoBLL.runCommandDB(query);
            // This log line is written right before the Cli_For_Contato rename and resizes that
            // follow it, so on screen those steps appear under this message.
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de Conta na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            // The rename must run before the resize below, which looks up InscricaoEstadual by
            // name; if the rename has not happened, that resize finds no column and does nothing.
            AtualizaBancoBLL.renameColumn("Cli_For_Contato", "Documento", "InscricaoEstadual");
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Contato'
                            AND COLUMN_NAME = 'InscricaoEstadual')
                        BEGIN
                            ALTER TABLE Cli_For_Contato ALTER COLUMN InscricaoEstadual VARCHAR(30) NOT NULL;
                        END";
            // After the rename, this batch finds InscricaoEstadual and makes it VARCHAR(30) NOT
            // NULL. Any existing value longer than 30 characters, or any NULL, makes the ALTER
            // fail and leaves the column as it was.
            AtualizaBancoBLL.runCommandDB(query);
            // Telefone is limited to 14 characters. A stored value of 15 or more characters makes
            // this ALTER fail, and the column keeps its old size.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Contato'
                            AND COLUMN_NAME = 'Telefone')
                        BEGIN
                            ALTER TABLE Cli_For_Contato ALTER COLUMN Telefone VARCHAR(14) NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(query);
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Contato'
                            AND COLUMN_NAME = 'Email')
                        BEGIN
                            ALTER TABLE Cli_For_Contato ALTER COLUMN Email VARCHAR(60) NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(query);
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Contato'
                            AND COLUMN_NAME = 'Nome')
                        BEGIN
                            ALTER TABLE Cli_For_Contato ALTER COLUMN Nome VARCHAR(60) NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(query);
        }

        /// <summary>
        /// Adds the employee document, bank and work-hour columns to Funcionario, one guarded ALTER
        /// per column, so each statement can be repeated on a database that is already partly
        /// updated.
        /// </summary>
        public static void upVersion424()
        {
            string query = string.Empty;

            // Each of the nineteen Funcionario columns below gets its own log entry, unlike
            // upVersion426, which writes one message for four columns.
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de Sexo na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            // Funcionario.Sexo is declared exactly like Cli_For.Sexo in upVersion426, INT NOT NULL
            // with default 0, so both columns hold the same type and existing rows start at 0.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'Sexo')
                            BEGIN
                                ALTER TABLE Funcionario ADD Sexo INT NOT NULL DEFAULT (0);
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de PIS na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'Pis')
                        BEGIN
                            ALTER TABLE Funcionario ADD Pis VARCHAR(20) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de TituloEleitor na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'TituloEleitor')
                            BEGIN
                                ALTER TABLE Funcionario ADD TituloEleitor VARCHAR(20) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de Cnh na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'Cnh')
                            BEGIN
                                ALTER TABLE Funcionario ADD Cnh VARCHAR(20) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de CnhCategoria na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            // CnhCategoria holds at most 5 characters, while Pis, TituloEleitor and Cnh above
            // allow 20. Each width is fixed only here, so a longer value needs a new resize step.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'CnhCategoria')
                            BEGIN
                                ALTER TABLE Funcionario ADD CnhCategoria VARCHAR(5) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de CnhValidade na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'CnhValidade')
                            BEGIN
                                ALTER TABLE Funcionario ADD CnhValidade DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                            END";
            // CnhValidade uses the same 1900-01-01 default as the other date columns. Every
            // existing employee gets that date, and code reading the column sees a date, never
            // NULL.
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de Ctps na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'Ctps')
                            BEGIN
                                ALTER TABLE Funcionario ADD Ctps VARCHAR(10) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de CtpsSerie na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'CtpsSerie')
                            BEGIN
                                ALTER TABLE Funcionario ADD CtpsSerie VARCHAR(10) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de CtpsUf na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            // CtpsUf holds at most two characters, the same width as EnderecoPessoa.Uf.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'CtpsUf')
                            BEGIN
                                ALTER TABLE Funcionario ADD CtpsUf VARCHAR(2) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de Email na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            // Funcionario.Email allows 100 characters, wider than the 60 that upVersion425 gives
            // Cli_For_Contato.Email. A value copied from Funcionario into Cli_For_Contato can
            // therefore be too long for it.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'Email')
                            BEGIN
                                ALTER TABLE Funcionario ADD Email VARCHAR(100) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de FormaPagamentoSalario na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            // FormaPagamentoSalario and TipoContaSalario are both INT NOT NULL with default 0, so
            // every existing Funcionario row starts with 0 in both columns.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'FormaPagamentoSalario')
                            BEGIN
                                ALTER TABLE Funcionario ADD FormaPagamentoSalario INT NOT NULL DEFAULT (0);
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de BancoSalario na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'BancoSalario')
                            BEGIN
                                ALTER TABLE Funcionario ADD BancoSalario VARCHAR(50) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de TipoContaSalario na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'TipoContaSalario')
                            BEGIN
                                ALTER TABLE Funcionario ADD TipoContaSalario INT NOT NULL DEFAULT (0);
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de AgenciaSalario na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            // AgenciaSalario and ContaSalario are text rather than numbers, so a value such as
            // '0012' keeps its leading zeros. They hold at most 5 and 10 characters.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'AgenciaSalario')
                            BEGIN
                                ALTER TABLE Funcionario ADD AgenciaSalario VARCHAR(5) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de ContaSalario na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'ContaSalario')
                            BEGIN
                                ALTER TABLE Funcionario ADD ContaSalario VARCHAR(10) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de CartaoPonto na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'CartaoPonto')
                            BEGIN
                                ALTER TABLE Funcionario ADD CartaoPonto VARCHAR(10) NOT NULL DEFAULT ('');
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de HoraMes na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            // HoraMes, HoraSemana and HoraDia are DECIMAL(18,2): two digits after the point and up
            // to sixteen before it. For example, 7.5 is stored as 7.50, and 7.333 is rounded to
            // 7.33 when it is written.
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'HoraMes')
                            BEGIN
                                ALTER TABLE Funcionario ADD HoraMes DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de HoraSemana na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'HoraSemana')
                            BEGIN
                                ALTER TABLE Funcionario ADD HoraSemana DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(query);
            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de HoraDia na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'HoraDia')
                            BEGIN
                                ALTER TABLE Funcionario ADD HoraDia DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(query);
        }

        /// <summary>
        /// A single guarded step that adds NfseTokenTerceiro to Filial with an empty-string default
        /// for the rows already there.
        /// </summary>
        public static void upVersion423()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add($"          > Adicionando o campo NfseTokenTerceiro na tabela Filial");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'NfseTokenTerceiro')
                        BEGIN
                            ALTER TABLE Filial ADD NfseTokenTerceiro VARCHAR(50) NOT NULL DEFAULT ('');
                        END";
            // The column holds at most 50 characters. Whether a longer value is rejected or
            // silently cut depends on the session's ANSI_WARNINGS setting.
            AtualizaBancoBLL.runCommandDB(query);
        }

        /// <summary>
        /// Adds the NaoConsiderarDre flag to PlanoConta1, where existing rows default to 0, and
        /// resizes Cli_For_Contato.Nome without logging that second step.
        /// </summary>
        public static void upVersion422()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add($"          > Adicionando o campo 'NaoConsiderarDre na tabela PlanoConta1'");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'PlanoConta1' AND COLUMN_NAME = 'NaoConsiderarDre')
                        BEGIN
                            ALTER TABLE PlanoConta1 ADD NaoConsiderarDre BIT NOT NULL DEFAULT (0);
                        END";
            // NaoConsiderarDre is BIT, so it holds only 0 or 1; SQL Server turns any nonzero
            // number assigned to it into 1, and existing rows start at 0 from the default.
            AtualizaBancoBLL.runCommandDB(query);

            // The same Cli_For_Contato.Nome resize appears again in upVersion425; running it twice
            // does no harm because setting an existing VARCHAR(60) NOT NULL column to the same
            // type changes nothing.
            query = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For_Contato'
                            AND COLUMN_NAME = 'Nome')
                        BEGIN
                            ALTER TABLE Cli_For_Contato ALTER COLUMN Nome VARCHAR(60) NOT NULL;
                        END";
            AtualizaBancoBLL.runCommandDB(query);
        }

        /// <summary>
        /// Adds Nascimento to Funcionario with the same 1900-01-01 default used for the other
        /// dates, so the column can be NOT NULL on a table that already has rows.
        /// </summary>
        public static void upVersion421()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add($"          > Adicionando campo de Nascimento na tabela Funcionario");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'Nascimento')
                        BEGIN
                            ALTER TABLE Funcionario ADD Nascimento DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";
            AtualizaBancoBLL.runCommandDB(query);
        }

        /// <summary>
        /// Adds Descricao to Operacao with an empty-string default; the existence check makes a
        /// second run do nothing.
        /// </summary>
        public static void upVersion420()
        {
            string query = string.Empty;

            UpdateAutomaticUI.logHistory.Add($"          > Adicionando o campo Descricao na tabela Operacao");
            UpdateAutomaticUI.updateLog();
            query = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Operacao' AND COLUMN_NAME = 'Descricao')
                        BEGIN
                            ALTER TABLE Operacao ADD Descricao VARCHAR(50) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(query);
        }
    }
}
