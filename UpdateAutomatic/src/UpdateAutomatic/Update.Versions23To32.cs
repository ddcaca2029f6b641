/*
 * Applies database schema steps 23 to 32 to a SQL Server database. Each static method builds T-SQL
 * batches and runs them through AtualizaBancoBLL.runCommandDB. Most statements are guarded by
 * INFORMATION_SCHEMA lookups or HasPrimaryKey checks, so running a step again skips objects that
 * already exist. Progress text is appended to the shared UpdateAutomaticUI.logHistory list, and
 * updateLog refreshes the display. Most methods finish by storing their step number through
 * Version_UABLL.upLastVersion. Step 29 also imports unit rows from a CSV and rewrites product
 * units through Produto_UADAL; that work depends on the table and column created earlier in the
 * same method.
 */
using BLL;
using DAL;
using Entity;
using System;
using System.Data.SqlClient;
using Util;
using Util.Exceptions;

namespace UpdateAutomatic

{
    public partial class Update
    {
        /// <summary>
        /// Creates five photo tables and adds Tipo to Mesa. Each photo table holds one
        /// varbinary(max) image per key: a varchar(30) product code for products, and an int code
        /// for class, subclass, group and family. Every batch is wrapped in an existence check, so
        /// a second run only repeats the log lines and the version write.
        /// </summary>
        public static void upVersion23()
        {
            // The same variable is overwritten before every runCommandDB call, so each batch is
            // sent on its own and never concatenated with the one before it.
            string command = string.Empty;
            #region Cria tabela de Foto do Produto
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Foto de Produto");
            // Each Add is followed by updateLog so the new entry shows before the batch runs. If
            // the batch takes a while or fails, the log already names the step that was in
            // progress.
            UpdateAutomaticUI.updateLog();
            // The guard also matches a table named Foto, so a database that already has a Foto
            // table does not get Produto_Foto. The clustered key on CodigoProduto allows one photo
            // per product. With IGNORE_DUP_KEY OFF, inserting a second row for the same code
            // raises an error instead of being dropped.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Produto_Foto' OR TABLE_NAME = 'Foto')
                        BEGIN
                        CREATE TABLE [dbo].[Produto_Foto](
                            [CodigoProduto] varchar (30) NOT NULL,
                            [Foto] [varbinary](max) NOT NULL,
                         CONSTRAINT [PK_Produto_Foto] PRIMARY KEY CLUSTERED 
                        (
                            [CodigoProduto] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
                        END;";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            #region Cria tabela de Foto da Classe
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Classe_Foto");
            UpdateAutomaticUI.updateLog();
            // The key here is an int CodigoClasse, not the varchar(30) code used by Produto_Foto,
            // so lookups must pass the class number.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Classe_Foto')
                        BEGIN
                        CREATE TABLE [dbo].[Classe_Foto](
                                     [CodigoClasse] [int] NOT NULL,
                                     [Foto] [varbinary](max) NOT NULL,
                         CONSTRAINT [PK_Classe_Foto] PRIMARY KEY CLUSTERED 
                        (
                                    [CodigoClasse] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
                        END;";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            #region Cria tabela de Foto da Subclasse
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Subclasses_Foto");
            UpdateAutomaticUI.updateLog();
            // The guard checks the name Subclasse_Foto, which matches the CREATE below. A rerun
            // therefore skips creation even though the log text says Subclasses_Foto.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Subclasse_Foto')
                        BEGIN
                         CREATE TABLE [dbo].[Subclasse_Foto](
                         [CodigoSubclasse] [int] NOT NULL,
                         [Foto] [varbinary](max) NOT NULL,
                         CONSTRAINT [PK_Subclasse_Foto] PRIMARY KEY CLUSTERED 
                         (
                         [CodigoSubclasse] ASC
                         )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                         ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
                        END;";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            #region Cria tabela de Foto do Grupo
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela Grupo_Foto");
            UpdateAutomaticUI.updateLog();
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Grupo_Foto')
                        BEGIN
                        CREATE TABLE [dbo].[Grupo_Foto](
                        [CodigoGrupo] [int] NOT NULL,
                        [Foto] [varbinary](max) NOT NULL,
                         CONSTRAINT [PK_Grupo_Foto] PRIMARY KEY CLUSTERED 
                        (
                            [CodigoGrupo] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            #region Cria tabela de Foto da Familia
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela Familia_Foto");
            UpdateAutomaticUI.updateLog();
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Familia_Foto')
                        BEGIN
                        CREATE TABLE [dbo].[Familia_Foto](
                            [CodigoFamilia] [int] NOT NULL,
                            [Foto] [varbinary](max) NOT NULL,
                         CONSTRAINT [PK_Familia_Foto] PRIMARY KEY CLUSTERED 
                        (
                            [CodigoFamilia] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            #region Cria campo Tipo - Matricial - na tabela de mesa
            UpdateAutomaticUI.logHistory.Add("          > Criando campo Tipo na tabela de Mesa");
            UpdateAutomaticUI.updateLog();
            // SQL Server accepts a NOT NULL column on a table that already has rows only when a
            // default is given. DEFAULT(0) fills Tipo with 0 for every existing Mesa row.
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Mesa'
                        AND(COLUMN_NAME = 'Tipo'))
                        BEGIN
                        ALTER TABLE Mesa ADD Tipo int NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 23");
            UpdateAutomaticUI.updateLog();
            // This call is reached only after every runCommandDB call above has returned, so the
            // stored step number follows the last statement of this method.
            Version_UABLL.upLastVersion(23);
        }

        /// <summary>
        /// Redefines Setor.Nome as varchar(50) NOT NULL, but only when that column exists. SQL
        /// Server rejects the ALTER if any existing row holds NULL in Nome, and it can also reject
        /// it when stored values are longer than 50 characters.
        /// </summary>
        public static void upVersion24()
        {
            string command = string.Empty;
            #region Atualiza campo de setor
            UpdateAutomaticUI.logHistory.Add("          > Atualizando campo de Setor");
            UpdateAutomaticUI.updateLog();
            command = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Setor' 
                        AND (COLUMN_NAME = 'Nome'))
                        BEGIN
                        ALTER TABLE Setor ALTER COLUMN Nome varchar (50) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 24");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(24);
        }

        /// <summary>
        /// Creates the Financeiro_Caixa_Mov table and adds a Caixa_MovIde uniqueidentifier to
        /// Financeiro_Caixa and Movimento. It then adds a Caixa_Destino int and seven Confere_* bit
        /// flags to Caixas. Each column gets its own guarded batch, so a partly applied earlier run
        /// resumes at the first column that is missing.
        /// </summary>
        public static void upVersion25()
        {
            string command = string.Empty;
            #region Atualiza campos de abertura e fechamento de caixa
            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos do abertura e fechamento de caixa");
            UpdateAutomaticUI.updateLog();
            // The primary key is added inside the same BEGIN block as the CREATE, so it is applied
            // only when the table is created in this batch. The decimal Confere_* columns use the
            // same seven suffixes as the bit flags added to Caixas below.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Financeiro_Caixa_Mov')
                        BEGIN
                        CREATE TABLE dbo.Financeiro_Caixa_Mov
                         (
                         Ide uniqueidentifier NOT NULL,
                         Filial int NOT NULL,
                         Mov_Caixa int NOT NULL,
                         Caixa int NOT NULL,
                         Abertura datetime NOT NULL,
                         Fechamento datetime NOT NULL,
                         Abertura_Usuario int NOT NULL,
                         Fechamento_Usuario int NOT NULL,
                         Confere_Dinheiro decimal(18,2) NOT NULL,
                         Confere_Cheque decimal(18,2) NOT NULL,
                         Confere_Cartao decimal(18,2) NOT NULL,
                         Confere_Parcelamento_Boleto decimal(18,2) NOT NULL,
                         Confere_Parcelamento_Carne decimal(18,2) NOT NULL,
                         Confere_Parcelamento_Carteira decimal(18,2) NOT NULL,
                         Confere_Outros decimal(18,2) NOT NULL,
                         )  ON [PRIMARY]

                        ALTER TABLE dbo.Financeiro_Caixa_Mov ADD CONSTRAINT
                         PK_Financeiro_Caixa_Mov PRIMARY KEY CLUSTERED 
                         (
                         Ide
                         ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(command);

            // NOT NULL with a fixed uniqueidentifier DEFAULT lets the column be added to a table
            // that already has rows. Every existing Financeiro_Caixa row receives the literal
            // value from the DEFAULT clause.
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Financeiro_Caixa' 
                        AND (COLUMN_NAME = 'Caixa_MovIde'))
                        BEGIN
                        ALTER TABLE Financeiro_Caixa ADD Caixa_MovIde uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(command);

            // Movimento gets the same column, type and default as Financeiro_Caixa. The two tables
            // therefore start with identical Caixa_MovIde values on their existing rows.
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND (COLUMN_NAME = 'Caixa_MovIde'))
                        BEGIN
                        ALTER TABLE Movimento ADD Caixa_MovIde uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(command);

            // Caixa_Destino starts at 0 for every existing Caixas row because of DEFAULT(0).
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Caixas' 
                        AND (COLUMN_NAME = 'Caixa_Destino'))
                        BEGIN
                        ALTER TABLE Caixas ADD Caixa_Destino int NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            // Confere_Dinheiro is the only flag whose default is 1. The other six default to 0, so
            // each existing Caixas row ends up with Confere_Dinheiro = 1 and every other Confere_*
            // flag = 0.
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Caixas' 
                        AND (COLUMN_NAME = 'Confere_Dinheiro'))
                        BEGIN
                        ALTER TABLE Caixas ADD Confere_Dinheiro bit NOT NULL DEFAULT(1)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Caixas' 
                        AND (COLUMN_NAME = 'Confere_Cheque'))
                        BEGIN
                        ALTER TABLE Caixas ADD Confere_Cheque bit NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Caixas' 
                        AND (COLUMN_NAME = 'Confere_Cartao'))
                        BEGIN
                        ALTER TABLE Caixas ADD Confere_Cartao bit NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Caixas' 
                        AND (COLUMN_NAME = 'Confere_Parcelamento_Boleto'))
                        BEGIN
                        ALTER TABLE Caixas ADD Confere_Parcelamento_Boleto bit NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Caixas' 
                        AND (COLUMN_NAME = 'Confere_Parcelamento_Carne'))
                        BEGIN
                        ALTER TABLE Caixas ADD Confere_Parcelamento_Carne bit NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Caixas' 
                        AND (COLUMN_NAME = 'Confere_Parcelamento_Carteira'))
                        BEGIN
                        ALTER TABLE Caixas ADD Confere_Parcelamento_Carteira bit NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Caixas' 
                        AND (COLUMN_NAME = 'Confere_Outros'))
                        BEGIN
                        ALTER TABLE Caixas ADD Confere_Outros bit NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            // The completion entry is written only after all nine batches in the region have
            // returned.
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 25");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(25);
        }

        /// <summary>
        /// Adds a bit column Adicional to Produtos. Existing rows receive 0 from DEFAULT(0).
        /// </summary>
        public static void upVersion26()
        {
            string command = string.Empty;
            #region Adiciona campo Adicional na tabela de produtos
            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo Adicional na tabela de Produtos");
            UpdateAutomaticUI.updateLog();
            // The check accepts the column on either Produtos or Produto, but the ALTER always
            // targets Produtos. If Adicional is found on either table the step is skipped;
            // otherwise the column is added to Produtos.
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Adicional'))
                        BEGIN
                        ALTER TABLE Produtos ADD Adicional BIT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 26");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(26);
        }

        /// <summary>
        /// Makes (Filial, Tela, Config) the composite primary key of Configuracao. Both ALTER
        /// statements run without an INFORMATION_SCHEMA guard; they are gated only by the three
        /// HasPrimaryKey results.
        /// </summary>
        public static void upVersion27()
        {
            string command = string.Empty;
            // No updateLog call follows this entry, so it appears on screen together with the
            // completion entry when updateLog is called further down.
            UpdateAutomaticUI.logHistory.Add("    > Atualizando tabela de Configuracao");
            // HasPrimaryKey is asked separately about each of the three columns that will form the
            // composite key.
            bool exists_primary_key_TEF = AtualizaBancoBLL.HasPrimaryKey("Configuracao", "Filial");
            bool exists_primary_key_Tela = AtualizaBancoBLL.HasPrimaryKey("Configuracao", "Tela");
            bool exists_primary_key_config = AtualizaBancoBLL.HasPrimaryKey("Configuracao", "Config");
            // The key is added only when none of the three columns is reported as part of a
            // primary key. If HasPrimaryKey returns true for any one of them, both ALTER
            // statements are skipped.
            if (!exists_primary_key_TEF && !exists_primary_key_Tela && !exists_primary_key_config)
            {
                // SQL Server requires every primary key column to be NOT NULL, which is why Tela
                // is redefined before the key is added. This ALTER fails if any row holds NULL in
                // Tela.
                command = @"ALTER TABLE Configuracao ALTER COLUMN Tela varchar(50) NOT NULL";
                AtualizaBancoBLL.runCommandDB(command);
                // The constraint has no name, so SQL Server generates one. ADD PRIMARY KEY fails
                // if two rows share the same Filial, Tela and Config values.
                command = @"BEGIN       
                               ALTER TABLE Configuracao
                               ADD PRIMARY KEY (Filial, Tela, Config)
                            END";
                AtualizaBancoBLL.runCommandDB(command);
            }
            UpdateAutomaticUI.logHistory.Add("    > Concluída atualização versão 27");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(27);
        }

        /// <summary>
        /// Creates the Marca table and adds a Marca uniqueidentifier column to Produtos. Both steps
        /// are guarded, so a rerun changes nothing.
        /// </summary>
        public static void upVersion28()
        {
            string command = string.Empty;
            #region Adiciona tabela de Marca
            UpdateAutomaticUI.logHistory.Add("    > Criando tabela de Marcas");
            UpdateAutomaticUI.updateLog();
            // Rows are keyed by the Ide uniqueidentifier. Codigo is a plain int NOT NULL with no
            // unique constraint, so two rows may share the same Codigo.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Marca')
                        BEGIN
                        CREATE TABLE [dbo].[Marca](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Codigo] [int] NOT NULL,
                            [Nome] [varchar](50) NOT NULL,
                            [Data_Alteracao] [datetime] NOT NULL,
                        CONSTRAINT [PK_Marca] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion
            UpdateAutomaticUI.logHistory.Add("    > Adicionando campo na tabela de Produtos ");
            UpdateAutomaticUI.updateLog();
            // Like the other product columns, the check looks at Produtos and Produto but the
            // ALTER writes to Produtos. Existing products receive the uniqueidentifier literal
            // from the DEFAULT clause.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Marca')
                        BEGIN
                            ALTER TABLE Produtos ADD Marca uniqueidentifier NOT NULL DEFAULT ('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(command);
        }

        /// <summary>
        /// The order of steps matters here. Unidades is created, CSV rows are imported into it,
        /// Produtos gains Unidade_Venda__Ide, matching unit text is linked by SQL, and the
        /// remaining products are resolved in code. The SQL match can only link products to units
        /// that the import has already inserted.
        /// </summary>
        public static void upVersion29()
        {
            string command = string.Empty;
            #region Adiciona tabela de unidade
            UpdateAutomaticUI.logHistory.Add("          > Adicionando tabela de Unidade");
            UpdateAutomaticUI.updateLog();
            // Unidade is a varchar(10) text such as the one held in the old product unit column.
            // QtdeFracionada is a bit flag stored per unit.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Unidades')
                        BEGIN
                        CREATE TABLE [dbo].[Unidades](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Unidade] [varchar](10) NOT NULL,
                            [Descricao] [varchar](50) NOT NULL,
                            [QtdeFracionada] [bit] NOT NULL,
                            CONSTRAINT [PK_Unidade] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END;";
            AtualizaBancoBLL.runCommandDB(command);
            try
            {
                // All CSV rows are fetched first, then passed one by one to importUnidade with the
                // flag true.
                var linhas = Unidade_UABLL.GetCSV();
                // The counter is 1-based, so the third row processed shows "Importando linha 3" in
                // the footer.
                var i = 0;
                foreach (var linha in linhas)
                {
                    i++;
                    // strStatusRodape holds the footer text, and updateLog is called right after
                    // each change so the current row number is shown.
                    UpdateAutomaticUI.strStatusRodape = "Importando linha " + i;
                    UpdateAutomaticUI.updateLog();
                    Unidade_UABLL.importUnidade(linha, true);
                }
            }
            catch (ExceptionFP exFP)
            {
                UpdateAutomaticUI.logHistory.Add("Erro: " + exFP.getExceptionMessage());
            }
            catch (Exception ex)
            {

                UpdateAutomaticUI.logHistory.Add("Error: " + ex.getExceptionMessage());
            }
            // The footer is cleared on both the success path and the error path, because this line
            // comes after the try/catch.
            UpdateAutomaticUI.strStatusRodape = string.Empty;
            #endregion
            #region Adiciona campo Unidade_Venda__Ide na tabela de produtos
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Unidade de Venda");
            UpdateAutomaticUI.updateLog();
            // Existing products receive the fixed uniqueidentifier from the DEFAULT clause. The
            // UPDATE below looks for exactly that value when it picks the products to map.
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Unidade_Venda__Ide'))
                        BEGIN
                        ALTER TABLE Produtos ADD Unidade_Venda__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion
            #region Atualiza Unidade
            UpdateAutomaticUI.logHistory.Add("          > Migrando unidades");
            UpdateAutomaticUI.updateLog();
            // Products whose unit text names a unit get that unit; the others keep the empty Ide and
            // are mapped below. The UPDATE runs through EXEC so the batch compiles without Unidade_Venda.
            command = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Produtos'
                        AND (COLUMN_NAME = 'Unidade_Venda'))
                        BEGIN

                        EXEC('UPDATE Produtos SET Unidade_Venda__Ide = Unidades.Ide FROM Produtos, Unidades
                        WHERE UPPER(Produtos.Unidade_Venda) = UPPER(Unidades.Unidade) AND Produtos.Unidade_Venda__Ide = ''00000000-0000-0000-0000-000000000000''')
                        
                        END";
            // UPPER on both sides makes the match case-insensitive, so product text "kg" links to
            // unit "KG". Because the filter only touches rows still holding the default Ide, a
            // rerun leaves products that were already mapped unchanged.
            AtualizaBancoBLL.runCommandDB(command);
            // This entry is not followed by updateLog, so it becomes visible at the next refresh.
            UpdateAutomaticUI.logHistory.Add("          > Atualizando unidades");

            // Loads only the products whose unit Ide is still Guid.Empty, which are the products
            // the SQL text match above left unmapped.
            var produtos = Produto_UADAL.getByUnidadeIdeForUpdateAutomatic(Guid.Empty);

            // Each unmatched product's old unit text goes to checkPossibilidadesUNs, and the unit
            // it returns replaces the product's Unidade in memory. Every product is resolved
            // before any write happens. Nothing here catches exceptions, so a failure in either
            // pass leaves this method before upLastVersion(29) runs.
            produtos.ForEach(i => i.Unidade = Unidade_UABLL.checkPossibilidadesUNs(i.Unidade.Unidade));
            // This second pass writes each resolved unit back through upUnidade, one call per
            // product.
            produtos.ForEach(i => Produto_UADAL.upUnidade(i));
            #endregion
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 29");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(29);
        }

        /// <summary>
        /// Creates the Classificacao_Mercadologica table and adds a link column to Produtos. Unlike
        /// most steps, no completion entry is logged before the version is stored.
        /// </summary>
        public static void upVersion30()
        {
            string command = string.Empty;
            #region Adiciona tabela de Classificacao_Mercadologica
            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos do Movimento Financeiro");
            UpdateAutomaticUI.updateLog();
            // Only ClasseId is required. SubclasseId, GrupoId and FamiliaId are nullable, so a row
            // can stop at any level below the class.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Classificacao_Mercadologica')
                        BEGIN
                            CREATE TABLE [dbo].[Classificacao_Mercadologica](
                                [Ide] [uniqueidentifier] NOT NULL,
                                [ClasseId] [int] NOT NULL,
                                [SubclasseId] [int] NULL,
                                [GrupoId] [int] NULL,
                                [FamiliaId] [int] NULL,
                                [DataAlteracao] [datetime] NULL,
                             CONSTRAINT [PK_Mercadologica_Ide] PRIMARY KEY CLUSTERED 
                            (
                                [Ide] ASC
                            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                            ) ON [PRIMARY]                            
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            #region Adiciona campo de "Classificacao_Mercadologica__Ide" em produto

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo de Classificação Mercadológica na tabela de Produtos");
            UpdateAutomaticUI.updateLog();
            // The link column defaults to a fixed uniqueidentifier literal, so every existing
            // product starts with the same value until it is assigned a classification.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Classificacao_Mercadologica__Ide')
                            BEGIN
                            ALTER TABLE Produtos ADD Classificacao_Mercadologica__Ide uniqueidentifier NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            Version_UABLL.upLastVersion(30);
        }

        /// <summary>
        /// Adds the Venda_Por_Preco bit flag to Produtos. Existing rows start at 0 from DEFAULT
        /// (0).
        /// </summary>
        public static void upVersion31()
        {
            string command = string.Empty;
            #region Adiciona campo de Venda por preço

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo Venda por preço na tabela de Produtos");
            UpdateAutomaticUI.updateLog();
            // The check accepts either Produtos or Produto, but the column is always added to
            // Produtos.
            command = @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                        AND (COLUMN_NAME = 'Venda_Por_Preco'))
                        BEGIN
                        ALTER TABLE Produtos ADD Venda_Por_Preco BIT NOT NULL DEFAULT (0)
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 31");
            UpdateAutomaticUI.updateLog();
            Version_UABLL.upLastVersion(31);
        }

        /// <summary>
        /// Campo da Despesa acessória no movimento
        /// Tabela de Adicional e relacionamento
        /// </summary>
        public static void upVersion32()
        {
            string command = string.Empty;

            #region Atualiza o campo Ordem na tabela Carga_Tributaria
            UpdateAutomaticUI.logHistory.Add("          > Atualizando tabela de Carga");
            // The key is added only when neither Ordem nor Ide is reported as part of a primary
            // key. ADD PRIMARY KEY fails if Ordem allows NULL, holds NULL values, or holds
            // duplicate values in existing rows.
            if (!AtualizaBancoBLL.HasPrimaryKey("Carga_Tributaria", "Ordem")
                && !AtualizaBancoBLL.HasPrimaryKey("Carga_Tributaria", "Ide"))
            {
                command = @"BEGIN       
                               ALTER TABLE Carga_Tributaria
                               ADD PRIMARY KEY (Ordem)
                            END";
                AtualizaBancoBLL.runCommandDB(command);
            }
            #endregion

            #region Atualiza campo Despesa Acessória em Movimento
            UpdateAutomaticUI.logHistory.Add("          >  Atualizando campos em Movimento");
            UpdateAutomaticUI.updateLog();
            // DespesaAcessoria is decimal(18,2), and every existing Movimento row starts at 0.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                      AND (COLUMN_NAME = 'DespesaAcessoria'))

                      BEGIN
                           ALTER TABLE Movimento ADD DespesaAcessoria decimal(18,2) not null default 0
                      END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion

            #region Adiciona tabela de adicional
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Adicional");
            UpdateAutomaticUI.updateLog();
            // The guard also matches Produto_Adicional, so a database that already has that table
            // does not get Adicional. C_Mercadologica__Ide is nullable but has a default, so an
            // insert that omits the column stores the default rather than NULL.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Adicional' OR TABLE_NAME = 'Produto_Adicional')
                        BEGIN
                        CREATE TABLE [dbo].[Adicional](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Produto__Codigo] [varchar](30) NULL,
                            [C_Mercadologica__Ide] [uniqueidentifier] NULL DEFAULT ('00000000-0000-0000-0000-000000000000'),
                         CONSTRAINT [PK_Adicional_Produto] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion
            #region Adiciona tabela de Adicional_Produto_Item
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Adicional Produto Item");
            UpdateAutomaticUI.updateLog();
            // Rows point to Adicional through Adicional__Ide and to a product through
            // Produto__Codigo, but no foreign keys are declared, so the database does not enforce
            // either link. Observacao and Quantidade are bit flags, and Ordem and Tipo default to
            // 0 when omitted.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES 
                            WHERE TABLE_NAME = 'Adicional_Produto_Item')
                        BEGIN
                        CREATE TABLE [dbo].[Adicional_Produto_Item](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Adicional__Ide] [uniqueidentifier] NOT NULL,
                            [Produto__Codigo] [varchar](30) NOT NULL,
                            [Valor] [decimal](10, 2) NULL,
                            [Observacao] [bit] NULL DEFAULT ((0)),
                            [Quantidade] [bit] NULL DEFAULT ((0)),
                            [Ordem] [int] NOT NULL DEFAULT ((0)),
                            [Tipo] [int] NOT NULL DEFAULT ((0)),
                         CONSTRAINT [PK_Adicional_Produto_Item__Ide] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion
            #region Adiciona campo no parcelamento
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo na tabela de Movimento_Financeiro ");
            UpdateAutomaticUI.updateLog();
            // Parcelamento_Numero is varchar(20) NOT NULL, so every existing Movimento_Financeiro
            // row receives the value from the DEFAULT clause.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Parcelamento_Numero')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Parcelamento_Numero VARCHAR(20) NOT NULL DEFAULT ('')
                        END";
            AtualizaBancoBLL.runCommandDB(command);
            #endregion
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 32");
            UpdateAutomaticUI.updateLog();
            // The version is stored only after all five regions above have run their batches.
            Version_UABLL.upLastVersion(32);

        }
    }
}
