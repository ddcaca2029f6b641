/*
 * Applies database schema changes for versions 129 through 145, one static method per version,
 * each adding or dropping tables or columns through guarded T-SQL batches. Each method follows the
 * same path. It appends a progress line to UpdateAutomaticUI.logHistory and calls updateLog. It
 * then runs each batch through AtualizaBancoBLL.runCommandDB, and finally logs completion and
 * passes UpdateAutomaticUI.stepVersion to Version_UABLL.upLastVersion. The version that gets
 * recorded is read from that shared static field, not fixed in the method, so the caller has to
 * set stepVersion to the matching number before each call. The INFORMATION_SCHEMA checks make most
 * batches skip work that is already in place when a method runs again.
 */
using System.Windows;
using System.Windows.Controls;

using System.ServiceProcess;

using Util;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.LayoutControl;

using BLL;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Creates the Veiculo table only when INFORMATION_SCHEMA.TABLES has no row with that name.
        /// The check does not filter by schema or compare columns, so a Veiculo table that already
        /// exists is left exactly as it is, even if its layout differs.
        /// </summary>
        public static void upVersion145()
        {
            // The starting empty value is never executed; every batch below assigns its own text
            // before runCommandDB is called.
            string sqlCommand = string.Empty;

            // The entry is added before updateLog is called, so each refresh includes the step
            // that is about to run rather than only the steps already finished.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Veículos");
            UpdateAutomaticUI.updateLog();
            // Ide is the primary key but is declared NONCLUSTERED, because the IDENTITY column Id
            // already holds the table's one clustered index (UNIQUE CLUSTERED). SQL Server allows
            // only one clustered index per table, so both cannot be clustered. With this layout,
            // rows are stored in the order of the increasing Id rather than the GUID.
            sqlCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Veiculo')
                        BEGIN
                        CREATE TABLE Veiculo(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Codigo INT NOT NULL,
                            Tipo INT NOT NULL,
                            Marca VARCHAR(30),
                            Modelo VARCHAR(50),
                            Ano_Modelo VARCHAR(4), 
                            Ano_Fabricacao VARCHAR(4), 
                            Placa VARCHAR(8) NOT NULL,
                            Placa_UF VARCHAR(2) NOT NULL,
                            RNTC VARCHAR(20) NOT NULL,
                            Combustivel INT NOT NULL,
                            Peso_Bruto DECIMAL(10,2),
                            Peso_Liquido DECIMAL(10,2),
                            Largura DECIMAL(10,2),
                            Altura DECIMAL(10,2),
                            Comprimento DECIMAL(10,2),
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                        CONSTRAINT [PK_Ide_Veiculo] PRIMARY KEY NONCLUSTERED
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            // Placa, Placa_UF, RNTC, Combustivel, Codigo, Tipo, Data_Alteracao and Status are NOT
            // NULL with no default, so every insert into this table must supply them.
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            // Runs only after every command above has returned, so the stored version moves
            // forward only when all of this version's batches got through runCommandDB.
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Drops Produtos_Precos and then Tabela_Preco, each inside its own IF EXISTS guard. A
        /// table that is already gone is skipped, so running the method again does not stop at the
        /// first DROP. Any rows those tables held are removed together with the tables.
        /// </summary>
        public static void upVersion144()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Removendo tabela Produtos_Precos");
            UpdateAutomaticUI.updateLog();
            // The existence check and the DROP run in one batch, so the check decides on the spot
            // whether there is anything to remove.
            sqlCommand = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE 
                        TABLE_NAME = 'Produtos_Precos')
                        BEGIN
                        DROP TABLE Produtos_Precos
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Removendo tabela Tabela_Preco");
            UpdateAutomaticUI.updateLog();
            // Runs as a separate runCommandDB call after the Produtos_Precos drop has returned;
            // the two drops are never sent in one batch.
            sqlCommand = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE 
                        TABLE_NAME = 'Tabela_Preco')
                        BEGIN
                        DROP TABLE Tabela_Preco
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Adds Status to Canal_Abastecimento and Efetivado and Canal__Ide to Fuel_Abastecimento.
        /// Every column is NOT NULL with a DEFAULT, which is what lets the ALTER succeed on tables
        /// that already hold rows: SQL Server fills the existing rows with the default value.
        /// Adding a NOT NULL column without a default to a non-empty table fails.
        /// </summary>
        public static void upVersion143()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Status na tabela Canal Abastecimento");
            UpdateAutomaticUI.updateLog();
            // Checks INFORMATION_SCHEMA.COLUMNS for both the table name and the column name, so a
            // Status column on some other table does not cause this ADD to be skipped.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Canal_Abastecimento'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Canal_Abastecimento ADD Status INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Efetivado na tabela Fuel Abastecimento");
            UpdateAutomaticUI.updateLog();
            // Existing Fuel_Abastecimento rows get Efetivado = 0 from DEFAULT(0). The only
            // creation of Fuel_Abastecimento in this code is in upVersion139, so that table has to
            // exist before this runs, or the ALTER has no table to act on.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Fuel_Abastecimento'
                            AND COLUMN_NAME = 'Efetivado')
                        BEGIN
                            ALTER TABLE Fuel_Abastecimento ADD Efetivado BIT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Canal__Ide na tabela Fuel Abastecimento");
            UpdateAutomaticUI.updateLog();
            // This is a GUID column like the Ide keys. Its DEFAULT gives existing rows a value, so
            // the NOT NULL constraint can be met when the column is added.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Fuel_Abastecimento'
                            AND COLUMN_NAME = 'Canal__Ide')
                        BEGIN
                            ALTER TABLE Fuel_Abastecimento ADD Canal__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Adds Nota_Entrada_Serie, Nota_Entrada_Modelo, Nota_Entrada_Chave_Acesso and
        /// Pedido_Numero to Movimento and CFOP_Original to Movimento_Produto, one guarded batch per
        /// column. Only two log entries are written, so the four Movimento columns are reported as
        /// a single step.
        /// </summary>
        public static void upVersion142()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de NF-e na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // Each column has its own IF NOT EXISTS check. If the method is rerun after stopping
            // partway, the columns that already exist are skipped and the missing ones are added.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Nota_Entrada_Serie')
                        BEGIN
                            ALTER TABLE Movimento ADD [Nota_Entrada_Serie] [int] NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Nota_Entrada_Modelo')
                        BEGIN
                            ALTER TABLE Movimento ADD [Nota_Entrada_Modelo] [int] NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // This is the only text column in this version, VARCHAR(60); the INT columns beside it
            // default to 0.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Nota_Entrada_Chave_Acesso')
                        BEGIN
                            ALTER TABLE Movimento ADD [Nota_Entrada_Chave_Acesso] [varchar](60) NOT NULL DEFAULT''
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Pedido_Numero')
                        BEGIN
                            ALTER TABLE Movimento ADD [Pedido_Numero] [int] NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Movimento_Produto is handled after all the Movimento columns, and its batch works
            // the same way as theirs.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de NF-e na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'CFOP_Original')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD [CFOP_Original] [int] NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Adds Total_Comissao to Movimento as DECIMAL(18,2), which holds up to 16 digits before
        /// the decimal point and 2 after, so the largest value is 9999999999999999.99. Existing
        /// rows get 0 from the default.
        /// </summary>
        public static void upVersion141()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Total de comissões na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Total_Comissao')
                        BEGIN
                            ALTER TABLE Movimento ADD Total_Comissao DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Adds Data_Alteracao to Canal_Abastecimento and Canal_Abastecimento_Bico, then
        /// Filial__Codigo to Canal_Abastecimento. Both Data_Alteracao columns use the same fixed
        /// DATETIME default, so rows that were already there all carry that one value.
        /// </summary>
        public static void upVersion140()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Data_Alteracao nas tabelas do Módulo Fuel");
            UpdateAutomaticUI.updateLog();
            // The check is made per table, so if one table already has Data_Alteracao, the other
            // table still gets the column.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Canal_Abastecimento'
                            AND COLUMN_NAME = 'Data_Alteracao')
                        BEGIN
                            ALTER TABLE Canal_Abastecimento ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Canal_Abastecimento_Bico'
                            AND COLUMN_NAME = 'Data_Alteracao')
                        BEGIN
                            ALTER TABLE Canal_Abastecimento_Bico ADD Data_Alteracao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Filial__Codigo na tabela Canal_Abastecimento");
            UpdateAutomaticUI.updateLog();
            // DEFAULT(1) rather than 0, so every existing Canal_Abastecimento row is given
            // Filial__Codigo = 1 when the column is added.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Canal_Abastecimento'
                            AND COLUMN_NAME = 'Filial__Codigo')
                        BEGIN
                            ALTER TABLE Canal_Abastecimento ADD Filial__Codigo INT NOT NULL DEFAULT(1)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Creates Fuel_Abastecimento and then adds Abastecimento__Ide to Movimento.
        /// Fuel_Abastecimento uses the same Ide/Id key layout as the other created tables: a
        /// nonclustered GUID primary key plus a clustered IDENTITY Id.
        /// </summary>
        public static void upVersion139()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Histórico Abastecimentos do módulo Fuel");
            UpdateAutomaticUI.updateLog();
            // Volume and Valor are DECIMAL(18,3) and keep three decimal places, so a value such as
            // 12.345 is stored exactly. Canal is an INT here; upVersion143 later adds a separate
            // Canal__Ide GUID column.
            sqlCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                        WHERE TABLE_NAME = 'Fuel_Abastecimento')
                        BEGIN
                        CREATE TABLE Fuel_Abastecimento(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Data DATETIME NOT NULL,
                            Filial__Codigo INT NOT NULL,
                            Canal INT NOT NULL,
                            Bico VARCHAR(2) NOT NULL,
                            Volume DECIMAL(18,3) NOT NULL,
                            Valor DECIMAL(18,3) NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                        CONSTRAINT [PK_Ide_Fuel_Abastecimento] PRIMARY KEY NONCLUSTERED
                        ([Ide] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);


            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Abastecimento__Ide na tabela de Movimento");
            UpdateAutomaticUI.updateLog();
            // Adds a NOT NULL GUID column with a DEFAULT so the ALTER can succeed while Movimento
            // already has rows.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento '
                            AND COLUMN_NAME = 'Abastecimento__Ide') 
                            BEGIN
                                ALTER TABLE Movimento ADD Abastecimento__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Adds Caixa_Com to Produto_Fornecedores as DECIMAL(18,2) NOT NULL. DEFAULT(1) gives every
        /// existing supplier row 1 rather than 0.
        /// </summary>
        public static void upVersion138()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Caixas Com em Fornecedor do Produto");
            UpdateAutomaticUI.updateLog();
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Fornecedores'
                            AND COLUMN_NAME = 'Caixa_Com')
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ADD Caixa_Com DECIMAL(18, 2) NOT NULL DEFAULT(1)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Creates the Entregador table when no table of that name exists, using the same Ide/Id
        /// key layout described in upVersion145.
        /// </summary>
        public static void upVersion137()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Entregadores");
            UpdateAutomaticUI.updateLog();
            // Apelido allows only 10 characters, while Nome allows 50. Every column except Id is
            // NOT NULL with no default, so inserts must fill all of them.
            sqlCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Entregador')
                        BEGIN
                        CREATE TABLE Entregador(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Codigo INT NOT NULL,
                            Nome VARCHAR(50) NOT NULL,
                            Apelido VARCHAR(10) NOT NULL,
                            Tipo_Veiculo INT NOT NULL,
                            Data_Alteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                        CONSTRAINT [PK_Ide_Entregador] PRIMARY KEY NONCLUSTERED
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Creates Area_Entrega only when INFORMATION_SCHEMA.COLUMNS has no rows for either
        /// Area_Entrega or AreaEntrega. Any table with at least one column has rows in COLUMNS, so
        /// if a table exists under either name, nothing is created.
        /// </summary>
        public static void upVersion136()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Áreas de Entrega");
            UpdateAutomaticUI.updateLog();
            // Unlike the other created tables, Status has DEFAULT(0), and the primary key is
            // declared inline as Pk_Ide_Area_Entrega without the WITH options. Id still carries
            // the clustered index, which is why the key is NONCLUSTERED.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Area_Entrega') AND NOT EXISTS 
                            (SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'AreaEntrega')
                        BEGIN
                           CREATE TABLE Area_Entrega(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                UF VARCHAR(2) NOT NULL,
                                Cidade VARCHAR(50) NOT NULL,
                                Bairro VARCHAR(50) NOT NULL,
                                Valor DECIMAL(18,2) NOT NULL,
                                Status INT NOT NULL DEFAULT(0),
                                Data_Alteracao DATETIME NOT NULL,
                                CONSTRAINT Pk_Ide_Area_Entrega PRIMARY KEY NONCLUSTERED (Ide))
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Adds six columns to Filial under a single log entry: three Bot_ columns, Email_CC,
        /// Contador_Email3 and Contador_Email4. Each has its own guard, so a partial earlier run
        /// only adds the columns still missing.
        /// </summary>
        public static void upVersion135()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos para o Bot na Filial");
            UpdateAutomaticUI.updateLog();
            // Bot_Ativo defaults to 1, so every existing Filial row gets 1, while Bot_Periodo and
            // Bot_Comportamento give existing rows 0.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Bot_Ativo')
                        BEGIN
                            ALTER TABLE Filial ADD Bot_Ativo BIT NOT NULL DEFAULT(1)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Bot_Periodo')
                        BEGIN
                            ALTER TABLE Filial ADD Bot_Periodo INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Bot_Comportamento')
                        BEGIN
                            ALTER TABLE Filial ADD Bot_Comportamento INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // The semicolon after the ALTER is allowed inside BEGIN…END and ends the statement
            // there.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Email_CC')
                        BEGIN
                            ALTER TABLE Filial ADD Email_CC VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Contador_Email3')
                        BEGIN
                            ALTER TABLE Filial ADD Contador_Email3 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Contador_Email4')
                        BEGIN
                            ALTER TABLE Filial ADD Contador_Email4 VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Creates Fuel_Abastecimento_Online with only Bico, Volume and Valor beside the keys.
        /// Unlike Fuel_Abastecimento, it has no Data_Alteracao, Status, Data or Canal columns.
        /// </summary>
        public static void upVersion134()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Abastecimentos Ocorrendo do módulo Fuel");
            UpdateAutomaticUI.updateLog();
            // Volume and Valor use the same DECIMAL(18,3) precision as Fuel_Abastecimento, so
            // values with three decimal places fit in both tables the same way.
            sqlCommand = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Fuel_Abastecimento_Online')
                        BEGIN
                        CREATE TABLE Fuel_Abastecimento_Online(
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            Bico VARCHAR(2) NOT NULL,
                            Volume DECIMAL(18,3) NOT NULL,
                            Valor DECIMAL(18,3) NOT NULL,
                        CONSTRAINT [PK_Ide_Fuel_Abastecimento_Online] PRIMARY KEY NONCLUSTERED
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Adds columns to three tables in one version: Pedido_Filial and Pedido_Previsao on
        /// Movimento, Pedido_Filial on Movimento_Produto, and Imprime_Agrupado on Operacao. All
        /// four are reported under the single log line below.
        /// </summary>
        public static void upVersion133()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Pedidos na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // Each ALTER is guarded by table and column together, which matters here because
            // Pedido_Filial is added to both Movimento and Movimento_Produto.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Pedido_Filial')
                        BEGIN
                            ALTER TABLE Movimento ADD Pedido_Filial INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
             
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Pedido_Previsao')
                        BEGIN
                            ALTER TABLE Movimento ADD Pedido_Previsao DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Pedido_Filial')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Pedido_Filial INT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            // Imprime_Agrupado is a BIT with DEFAULT(0), so existing Operacao rows get 0.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'Imprime_Agrupado')
                        BEGIN
                            ALTER TABLE Operacao ADD Imprime_Agrupado BIT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Gives ContaBancariaCarteira an IDENTITY column Id with a UNIQUE CLUSTERED constraint,
        /// matching the layout of the tables created in this file.
        /// </summary>
        public static void upVersion132()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Id na tabela Conta Corrente Carteira");
            UpdateAutomaticUI.updateLog();
            // The ADD below creates a clustered constraint, and SQL Server allows only one
            // clustered index per table. That is why this call comes before the ALTER.
            AtualizaBancoBLL.dropClusteredKey("ContaBancariaCarteira");
            // The check accepts an Id column under either table name. If ContaBancariaCarteira or
            // Conta_Corrente_Carteira already has Id, the ALTER is skipped. The ALTER itself only
            // ever targets ContaBancariaCarteira.
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'ContaBancariaCarteira' OR TABLE_NAME = 'Conta_Corrente_Carteira')
                            AND COLUMN_NAME = 'Id')
                        BEGIN
                            ALTER TABLE ContaBancariaCarteira ADD [Id] [int] NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Adds NumeroPedido to Movimento_Mesa as NOT NULL with DEFAULT(0), so existing rows get 0.
        /// </summary>
        public static void upVersion131()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de pedido no Movimento Mesa");
            UpdateAutomaticUI.updateLog();
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'NumeroPedido') 
                            BEGIN
                                ALTER TABLE Movimento_Mesa ADD NumeroPedido INT NOT NULL DEFAULT(0)
                            END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Adds Adicional__Tipo to Movimento_Produto, then renames its FabricadoIde column to
        /// Relacionado__Ide. The add runs first as its own batch and does not depend on the rename.
        /// </summary>
        public static void upVersion130()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de Adicional Tipo na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Adicional__Tipo') 
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD Adicional__Tipo INT NOT NULL DEFAULT(0)
                            END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);
            // sp_rename keeps the column's data and only changes its name. After a successful
            // rename, FabricadoIde no longer exists, so on a rerun the IF EXISTS check is false
            // and the rename is skipped.
            sqlCommand = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'FabricadoIde')
                        BEGIN
                            EXEC sp_rename 'Movimento_Produto.FabricadoIde', 'Relacionado__Ide';
                        END";
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
        /// <summary>
        /// Adds PontoReferencia to Cli_For as VARCHAR(50) NOT NULL. The DEFAULT lets existing
        /// Cli_For rows receive a value, so the NOT NULL constraint holds when the column is added.
        /// </summary>
        public static void upVersion129()
        {
            string sqlCommand = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Ponto de referencia na tabela Cli For");
            UpdateAutomaticUI.updateLog();
            sqlCommand = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'PontoReferencia')
                        BEGIN
                            ALTER TABLE Cli_For ADD PontoReferencia VARCHAR(50) NOT NULL DEFAULT''
                        END";
            // This is the only change in this version, so the completion entry and the version
            // record follow straight after it.
            AtualizaBancoBLL.runCommandDB(sqlCommand);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão " + UpdateAutomaticUI.stepVersion.ToString());
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(UpdateAutomaticUI.stepVersion);
        }
    }
}
