/*
 * Schema upgrade steps for a SQL Server database, one public static method per version from 193 to
 * 208. Each method appends a progress line to UpdateAutomaticUI.logHistory, calls updateLog, and
 * sends T-SQL batches to BLL.AtualizaBancoBLL.runCommandDB. Most batches are wrapped in an
 * INFORMATION_SCHEMA.COLUMNS check, so a table or column is created or altered only when the
 * schema is not yet in that state, and repeated runs skip steps already applied. New NOT NULL
 * columns carry defaults so that existing rows are filled. upVersion205 and upVersion197 also
 * rewrite data and drop constraints through AtualizaBancoBLL.dropConstraint, and upVersion197
 * migrates employee permissions through Funcionario_UABLL.
 */
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace UpdateAutomatic
{
    public partial class Update
    {
        #region - Versões 100+ -

        /// <summary>
        /// upVersion208 adds service-order storage in three guarded steps: it creates Movimento_OS,
        /// gives Filial a counter column, and gives Movimento a link column. Each batch checks
        /// INFORMATION_SCHEMA first, so calling the method again leaves an already upgraded
        /// database unchanged.
        /// </summary>
        public static void upVersion208()
        {
            string cSQL = string.Empty;

            // The log entry is added and updateLog is called before each command, so the step
            // being attempted is already recorded in logHistory when runCommandDB is entered.
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Movimento OS");
            UpdateAutomaticUI.updateLog();
            // The guard matches any column row whose TABLE_NAME is Movimento_OS, in any schema, so
            // it is true once a table of that name exists. The GUID Ide is a nonclustered primary
            // key, and the IDENTITY Id carries the unique clustered index, so rows are stored in
            // Id order. OS_Situacao__Ide and OS_Tipo__Ide are GUID columns with no declared
            // foreign key.
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Movimento_OS')
                        BEGIN
                           CREATE TABLE Movimento_OS(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo_OS INT NOT NULL,
                                OS_Situacao__Ide UNIQUEIDENTIFIER NOT NULL,
                                OS_Tipo__Ide UNIQUEIDENTIFIER NOT NULL,
                                Prioridade INT NOT NULL,
                                Data_Prevista_Conclusao DATETIME NOT NULL,
                                Data_Conclusao DATETIME NOT NULL,
                                Cadastro_Data DATETIME NOT NULL,
                                Cadastro_Funcionario__Ide UNIQUEIDENTIFIER NOT NULL,
                                Alteracao_Funcionario__Ide UNIQUEIDENTIFIER NOT NULL,
                                Problema_Relatado VARCHAR(MAX) NOT NULL,
                                Problema_Encontrado VARCHAR(MAX) NOT NULL,
                                Equipamento VARCHAR(MAX) NOT NULL,
                                Descricao_Equip VARCHAR(MAX) NOT NULL,
                                Identificador_Equip VARCHAR(50) NOT NULL,
                                Save_Machine_Name VARCHAR(20) NOT NULL,
                                Save_Versao VARCHAR(20) NOT NULL,
                                Save_Machine_Mac VARCHAR(20) NOT NULL,
                                Responsavel VARCHAR(100) NOT NULL,
                                Data_Alteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_Movimento_OS] PRIMARY KEY NONCLUSTERED
                                    (
                                        [Ide] ASC
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                    ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna de última OS na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            // SQL Server needs a default to add a NOT NULL column to a table that already has
            // rows. DEFAULT(0) fills every existing Filial row with 0 and leaves a default
            // constraint on the column.
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Ultimo_Codigo_OS')
                        BEGIN
                            ALTER TABLE Filial ADD Ultimo_Codigo_OS INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna de Movimento OS na tabela de Movimento");
            UpdateAutomaticUI.updateLog();
            // Existing Movimento rows receive the all-zero GUID through the default, which
            // satisfies NOT NULL without touching any other column.
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Movimento_OS__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD Movimento_OS__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion207 adds Data_Lancamento to Movimento_Produto, but only when the column is
        /// absent.
        /// </summary>
        public static void upVersion207()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Inativo na tabela Forma de Pagamento");
            UpdateAutomaticUI.updateLog();

            // Existing rows get 1900-01-01 00:00:00 as their Data_Lancamento through the default
            // constraint.
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Data_Lancamento')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Data_Lancamento DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion206 logs one step and sends one guarded ALTER batch to runCommandDB.
        /// </summary>
        public static void upVersion206()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Origem na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Frete_Valor')
                        BEGIN
                            ALTER TABLE Produtos ADD Origem_Mercadoria INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion205 converts Movimento.Nota_Entrada to INT in four ordered steps: it drops the
        /// constraint on the column, zeroes out values that are not plain digit strings, changes
        /// the type, and then adds a default of 0 again.
        /// </summary>
        public static void upVersion205()
        {
            string cSQL = string.Empty;
            UpdateAutomaticUI.logHistory.Add("          > Aletarndo campo Nota_Entrada na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // dropConstraint has to come first because SQL Server refuses ALTER COLUMN while a
            // default constraint is bound to that column. The ADD DEFAULT at the end puts a
            // default back.
            BLL.AtualizaBancoBLL.dropConstraint("Movimento", "Nota_Entrada");
            // Appending '.0e0' means ISNUMERIC accepts only plain digit strings. For example,
            // '123' becomes '123.0e0' and is kept, while '12.5' becomes '12.5.0e0' and 'ABC'
            // becomes 'ABC.0e0'; both of those are non-numeric, so they are set to 0. This runs
            // before the type change so the INT conversion does not meet text it cannot convert.
            cSQL = @"UPDATE Movimento SET
                        Nota_Entrada = 0 WHERE ISNUMERIC(CONCAT(Nota_Entrada, '.0e0')) = 0";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);

            // ALTER COLUMN redefines nullability, so NOT NULL is stated again here to keep the
            // column non-nullable after the type change.
            cSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'Nota_Entrada'))
                        BEGIN
                            ALTER TABLE Movimento ALTER COLUMN Nota_Entrada INT NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);

            // ADD DEFAULT without a CONSTRAINT clause gets a name generated by SQL Server. It
            // replaces the constraint dropped at the start, so Movimento rows inserted without
            // Nota_Entrada still get 0.
            cSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'Nota_Entrada'))
                        BEGIN
                            ALTER TABLE Movimento ADD DEFAULT 0 FOR Nota_Entrada
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion204 creates the Partner table when no table of that name exists. Logo is
        /// VARBINARY(MAX) NOT NULL, so every insert must supply a byte value, and Status is the
        /// only column given a default.
        /// </summary>
        public static void upVersion204()
        {
            string cSQL = string.Empty;
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Partners");
            UpdateAutomaticUI.updateLog();

            // The key layout matches the other tables created here: a nonclustered primary key on
            // Ide and a unique clustered index on the IDENTITY Id.
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Partner')
                        BEGIN
                           CREATE TABLE Partner(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Nome VARCHAR(50) NOT NULL,
                                Endereco VARCHAR(50) NOT NULL,
                                Numero VARCHAR(10) NOT NULL,
                                Complemento VARCHAR(30) NOT NULL,
                                Bairro VARCHAR(50) NOT NULL,                                
                                Cidade VARCHAR(50) NOT NULL,
                                UF VARCHAR(2) NOT NULL,
                                CEP VARCHAR(10) NOT NULL,
                                CNPJ VARCHAR(30) NOT NULL,
                                Fone1 VARCHAR(30) NOT NULL,
                                Email VARCHAR(50) NOT NULL,
                                Logo VARBINARY(MAX) NOT NULL,
                                Data_Alteracao DATETIME NOT NULL,
                                Status INT NOT NULL DEFAULT(0),
                                CONSTRAINT [PK_Ide_Partner] PRIMARY KEY NONCLUSTERED
                                    (
                                        [Ide] ASC
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                    ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion203 adds Movimento_Origem__Ide to Movimento_Produto, and existing rows default
        /// to the all-zero GUID.
        /// </summary>
        public static void upVersion203()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Movimento_Origem__Ide na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Movimento_Origem__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Movimento_Origem__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion202 adds ObsNFCe as VARCHAR(MAX) NOT NULL. The default '' gives existing
        /// Operacao rows an empty string instead of NULL.
        /// </summary>
        public static void upVersion202()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna ObsNFCe na tabela Operação");
            UpdateAutomaticUI.updateLog();
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'ObsNFCe')
                        BEGIN
                            ALTER TABLE Operacao ADD ObsNFCe VARCHAR(MAX) NOT NULL DEFAULT ('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion201 creates OS_Situacao with Nome and an integer Ordem. Unlike Partner, Status
        /// has no default here, so every insert must supply it.
        /// </summary>
        public static void upVersion201()
        {
            string cSQL = string.Empty;
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Situação de OS");
            UpdateAutomaticUI.updateLog();

            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'OS_Situacao')
                        BEGIN
                           CREATE TABLE OS_Situacao(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Nome VARCHAR(50) NOT NULL,
                                Ordem INT NOT NULL,
                                Data_Alteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_OS_Situacao] PRIMARY KEY NONCLUSTERED
                                    (
                                        [Ide] ASC
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                    ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion200 creates OS_Tipo, which has the same layout as OS_Situacao except that it
        /// has no Ordem column.
        /// </summary>
        public static void upVersion200()
        {
            string cSQL = string.Empty;
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Tipos de OS");
            UpdateAutomaticUI.updateLog();

            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'OS_Tipo')
                        BEGIN
                           CREATE TABLE OS_Tipo(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Nome VARCHAR(50) NOT NULL,
                                Data_Alteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_OS_Tipo] PRIMARY KEY NONCLUSTERED
                                    (
                                        [Ide] ASC
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                    ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion199 adds Origem_Mercadoria to Produtos with a default of 0.
        /// </summary>
        public static void upVersion199()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Origem na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            // The guard looks under both Produtos and Produto, so the ALTER is skipped if either
            // table already has the column. The ALTER itself targets Produtos only.
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Origem_Mercadoria')
                        BEGIN
                            ALTER TABLE Produtos ADD Origem_Mercadoria INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion198 adds three freight columns to Cli_For, each with its own guard and command.
        /// A repeated run therefore adds only the columns that are still missing.
        /// </summary>
        public static void upVersion198()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as colunas de frete na tabela Cli_For");
            UpdateAutomaticUI.updateLog();

            // Frete_Conta defaults to 9 for existing and new rows. Frete_Valor and Frete_Perc
            // default to 0 and hold two decimal places.
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Frete_Conta')
                        BEGIN
                            ALTER TABLE Cli_For ADD Frete_Conta INT NOT NULL DEFAULT(9)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Frete_Valor')
                        BEGIN
                            ALTER TABLE Cli_For ADD Frete_Valor DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Frete_Perc')
                        BEGIN
                            ALTER TABLE Cli_For ADD Frete_Perc DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion197 moves employee permissions onto Permissao_Grupo, and its order matters. The
        /// rename creates Padrao before the insert that reads and writes it, the group insert comes
        /// before the employee migration, and the Funcionario columns are dropped only after every
        /// migration call has returned.
        /// </summary>
        public static void upVersion197()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando nome da coluna Default na tabela Permissao_Grupo");
            UpdateAutomaticUI.updateLog();

            // Default is a reserved word in T-SQL, so the column is renamed through sp_rename
            // using the 'Table.Column' form. Once the column is already called Padrao, the IF
            // EXISTS guard makes a second run skip the rename.
            cSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Permissao_Grupo' 
                        AND (COLUMN_NAME = 'Default'))
                        BEGIN
                            EXEC sp_rename 'Permissao_Grupo.Default', 'Padrao';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);

            UpdateAutomaticUI.logHistory.Add("          > Criando o grupo de permissão Padrão");
            UpdateAutomaticUI.updateLog();

            // The insert runs only when Permissao_Grupo exists and no row has Padrao true, so
            // repeated runs do not add a second default group. Codigo comes from
            // getLastCodigoPermissaoGrupo, which C# calls while building the string, so that call
            // happens even when the guard then skips the insert.
            cSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Permissao_Grupo') AND
                        NOT EXISTS(SELECT * FROM Permissao_Grupo WHERE Padrao = 'True')
                            BEGIN
                                INSERT INTO Permissao_Grupo 
                                (Ide, Codigo, Nome, Superusuario, Padrao, Data_Alteracao, Status, Acessa_Todas_Filiais) 
                                VALUES (NEWID(), " + BLL.Funcionario_UABLL.getLastCodigoPermissaoGrupo().ToString() + ", 'Padrão', 'True', 'True', SYSDATETIME(), 0, 'True') END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);

            UpdateAutomaticUI.logHistory.Add("          > Migrando as permissões dos funcionários para o novo modelo de Grupos de Permissões");
            UpdateAutomaticUI.updateLog();
            // Each Funcionario in the list from getAllWithFill is checked, and those not marked
            // Excluido are passed to migrarPermissoesGrupos one at a time.
            System.Collections.Generic.List<Entity.Funcionario> lFuncionario = BLL.Funcionario_UABLL.getAllWithFill();
            foreach (Entity.Funcionario f in lFuncionario)
            {
                // Status is compared as an int against Excluido converted with toInt, so deleted
                // employees are left out of the group migration.
                if (!f.Status.Equals(((Registro.Status.Excluido)).toInt()))
                    BLL.Funcionario_UABLL.migrarPermissoesGrupos(f);
            }

            UpdateAutomaticUI.logHistory.Add("          > Deletando a coluna Superusuario da tabela de Funcionario");
            UpdateAutomaticUI.updateLog();

            cSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Funcionario' 
                      AND COLUMN_NAME = 'Superusuario')
                        BEGIN
                            ALTER TABLE Funcionario DROP COLUMN Superusuario
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);

            // SQL Server refuses DROP COLUMN while a default constraint references the column, so
            // dropConstraint runs first for Acessa_Todas_Filiais.
            BLL.AtualizaBancoBLL.dropConstraint("Funcionario", "Acessa_Todas_Filiais");

            UpdateAutomaticUI.logHistory.Add("          > Deletando a coluna Acessa Todas Filiais da tabela de Funcionario");
            UpdateAutomaticUI.updateLog();

            cSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Funcionario' 
                      AND COLUMN_NAME = 'Acessa_Todas_Filiais')
                        BEGIN
                            ALTER TABLE Funcionario DROP COLUMN Acessa_Todas_Filiais
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion196 adds a BIT column News to Post, and existing posts are set to 0.
        /// </summary>
        public static void upVersion196()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna News na tabela Post");
            UpdateAutomaticUI.updateLog();
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Post'
                            AND COLUMN_NAME = 'News')
                        BEGIN
                            ALTER TABLE Post ADD News BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion195 adds Status to Classificacao_Mercadologica, and existing rows get 0 through
        /// the default.
        /// </summary>
        public static void upVersion195()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Status na tabela Classificação Mercadológica");
            UpdateAutomaticUI.updateLog();
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Classificacao_Mercadologica'
                            AND COLUMN_NAME = 'Status') 
                            BEGIN
                                ALTER TABLE Classificacao_Mercadologica ADD Status INT NOT NULL DEFAULT(0)
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion194 adds Peso_Liquido and Peso_Bruto with four decimal places. Each is guarded
        /// separately under both the Produtos and Produto names, while each ALTER targets Produtos.
        /// </summary>
        public static void upVersion194()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando as colunas de Peso na tabela Produtos");
            UpdateAutomaticUI.updateLog();
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'Peso_Liquido')
                        BEGIN
                            ALTER TABLE Produtos ADD Peso_Liquido DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'Peso_Bruto')
                        BEGIN
                            ALTER TABLE Produtos ADD Peso_Bruto DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        /// <summary>
        /// upVersion193 adds the fuel fields pGLP, pGNn and pGNi with four decimals and vPart with
        /// two to Produtos. It then adds ICMS ST retention fields to Classe_Imposto_Operacao and
        /// Movimento_Produto, each behind its own guard.
        /// </summary>
        public static void upVersion193()
        {
            string cSQL = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos novos para combustível no cadastro de prod.");
            UpdateAutomaticUI.updateLog();
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'pGLP')
                        BEGIN
                            ALTER TABLE Produtos ADD pGLP DECIMAL(12,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'pGNn')
                        BEGIN
                            ALTER TABLE Produtos ADD pGNn DECIMAL(12,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'pGNi')
                        BEGIN
                            ALTER TABLE Produtos ADD pGNi DECIMAL(12,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'vPart')
                        BEGIN
                            ALTER TABLE Produtos ADD vPart DECIMAL(12,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos novos para classe de imposto no grupo repasse ST.");
            UpdateAutomaticUI.updateLog();
            // This guard accepts either table spelling and either column spelling. The ALTER runs
            // only when no table named Classe_Imposto_Operacao or ClasseImpostoOperacao has
            // ICMS_Perc_ST_Ret_UF_Dest or IcmsPercStRetUfDest.
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'ICMS_Perc_ST_Ret_UF_Dest' OR COLUMN_NAME = 'IcmsPercStRetUfDest'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD ICMS_Perc_ST_Ret_UF_Dest DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos novos para movimento produto no grupo repasse ST.");
            UpdateAutomaticUI.updateLog();
            // Movimento_Produto gets the base and the value at two decimal places and the
            // percentage at four, which matches the scale of the percentage column added to
            // Classe_Imposto_Operacao above.
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Base_ICMS_ST_Ret_UF_Dest')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Base_ICMS_ST_Ret_UF_Dest DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Valor_ICMS_ST_Ret_UF_Dest')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Valor_ICMS_ST_Ret_UF_Dest DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
            cSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'ICMS_Perc_ST_Ret_UF_Dest')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD ICMS_Perc_ST_Ret_UF_Dest DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cSQL);
        }

        #endregion - Versões 100+ -
    }
}
