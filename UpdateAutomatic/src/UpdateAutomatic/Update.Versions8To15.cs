/*
 * Applies database upgrade steps for versions 8 through 15, one public static method per version.
 * Each method adds a progress line to UpdateAutomaticUI.logHistory and calls updateLog to refresh
 * it, then sends SQL batches through BLL.AtualizaBancoBLL or writes rows through the DAL helpers.
 * Most schema changes are guarded by INFORMATION_SCHEMA checks so that a repeated run skips work
 * already done. Long loops show per-row progress in UpdateAutomaticUI.strStatusRodape and clear it
 * afterwards. Each method calls Version_UABLL.upLastVersion with its own number as its last step,
 * after all its SQL has been sent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Entity;
using Util;
using Entity.Configs;
using System.Dynamic;
using Util.Extensions;
using System.Linq.Expressions;

namespace UpdateAutomatic
{
    public partial class Update
    {
        #region [v8]
        /// <summary>
        /// Creates the price-table and product-price tables, then moves each legacy per-product
        /// price column of Produtos into one Tabela_Precos row plus one Produtos_Preco row per
        /// product.
        /// </summary>
        public static void upVersion8()
        {
            string sql = string.Empty;
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela para Tabela de Preços");
            UpdateAutomaticUI.updateLog();

            #region Tabela de Preços
            // The guard checks both the underscored name and the TabelaPreco name, so the table is
            // not created when either one is already present.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES 
                             WHERE TABLE_NAME = 'Tabela_Precos' OR TABLE_NAME = 'TabelaPreco' )
                        BEGIN
                        CREATE TABLE [dbo].[Tabela_Precos](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Nome] [varchar](30) NOT NULL,
                            [Custo] [bit] NOT NULL,
                            [Data_Alteracao] [datetime] NOT NULL,
                         CONSTRAINT [PK_Tabela_Precos] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            #endregion

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela para Tabela de Preços dos produtos");
            UpdateAutomaticUI.updateLog();

            #region Preço da tabela
            // Preco keeps 5 decimal places and Margem keeps 2; Tabela is a uniqueidentifier, the
            // same type as the Ide key of Tabela_Precos.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES 
                             WHERE (TABLE_NAME = 'Produtos_Preco' OR TABLE_NAME = 'ProdutoPreco'))
                        BEGIN
                        CREATE TABLE [dbo].[Produtos_Preco](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Produto] [varchar](30) NOT NULL,
                            [Tabela] [uniqueidentifier] NOT NULL,
                            [Preco] [decimal](18, 5) NOT NULL,
                            [Margem] [decimal](18, 2) NOT NULL,
                            [Data_Alteracao] [datetime] NOT NULL,
                         CONSTRAINT [PK_Produtos_Preco] PRIMARY KEY CLUSTERED 
                        (
                            [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            #endregion

            #region importa dados da tabela CSV
            // The column count is above zero only when Produtos_Preco exists; valExists decides
            // from this count whether the imports below run.
            sql = $@"SELECT ISNULL(COUNT(TABLE_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produtos_Preco'";

            if (BLL.AtualizaBancoBLL.valExists(sql))
            {
                // Each name is both the Produtos column that is read and the Nome given to the
                // price table created for it.
                checkTabelaExisteAndImport("Custo1");
                checkTabelaExisteAndImport("Preco1");
                checkTabelaExisteAndImport("Preco2");
                checkTabelaExisteAndImport("Preco3");
                checkTabelaExisteAndImport("Preco4");
                checkTabelaExisteAndImport("Preco5");
                checkTabelaExisteAndImport("Preco6");
            }
            #endregion
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 8");
            UpdateAutomaticUI.updateLog();
            // The version is recorded only after both tables and all seven imports have been
            // handled.
            BLL.Version_UABLL.upLastVersion(8);
        }

        /// <summary>
        /// Copies one price column of Produtos into Produtos_Preco under a price table named after
        /// that column, creating or updating the table row first so its Ide can be used as the
        /// foreign value.
        /// </summary>
        private static void checkTabelaExisteAndImport(string tabela)
        {

            UpdateAutomaticUI.logHistory.Add($"          > Importando {tabela}");
            UpdateAutomaticUI.updateLog();

            string sql = string.Empty;
            string val = "0";
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Produtos' 
                            AND COLUMN_NAME = '[tabela]')
                        BEGIN
                        SELECT ISNULL(COUNT(Codigo), 0) AS Total
                            FROM Produtos
                            WHERE ([tabela] > 0)
                        END";
            // Both placeholders are replaced, so "Preco2" produces COLUMN_NAME = 'Preco2' and
            // WHERE (Preco2 > 0), which counts the products that have a positive value in that
            // column.
            sql = sql.Replace("[tabela]", tabela);
            val = BLL.AtualizaBancoBLL.runReturnString(sql);

            // Any result other than "0" starts the import. A count of zero leaves both the price
            // table and the product prices untouched.
            if (!val.Equals("0"))
            {
                TabelaPreco tbp = DAL.TabelaPreco_UADAL.get(tabela);
                // An empty Ide is handled as a table not yet stored: it takes the column name, and
                // only "Custo1" is marked as a cost table.
                if (tbp.Ide.Equals(Guid.Empty))
                {
                    tbp.Nome = tabela;
                    tbp.Custo = tabela.Equals("Custo1");
                }

                // The same test then chooses between inserting with a new Guid and updating. An
                // existing table is written back through up with the fields it already had.
                if (tbp.Ide.Equals(Guid.Empty))
                {
                    tbp.Ide = Guid.NewGuid();
                    DAL.TabelaPreco_UADAL.set(tbp);
                }
                else
                {
                    DAL.TabelaPreco_UADAL.up(tbp);
                }

                List<Produto> rows = DAL.Produto_UADAL.listByTabela(tabela);
                foreach (Produto row in rows)
                {
                    // The footer shows the current table and product code for each row; this is
                    // progress text only.
                    UpdateAutomaticUI.strStatusRodape = $"Importando Tabela: {tabela}. Produto: {row.Codigo}";
                    UpdateAutomaticUI.updateLog();
                    ProdutoPreco pdt = DAL.Produto_Preco_UADAL.get(row.Codigo, tbp.Ide);
                    // Only prices whose DataAlteracao is still 1900-01-01 are written. A price
                    // stamped with DateTime.Now by an earlier run is skipped, so a repeated run
                    // does not overwrite it.
                    if (pdt.DataAlteracao == new DateTime(1900, 1, 1))
                    {
                        // A price with no Ide gets its product code and price table set. A price
                        // that has an Ide keeps its existing links and only gets a new value.
                        if (pdt.Ide.Equals(Guid.Empty))
                        {
                            pdt.Produto__Codigo = row.Codigo;
                            pdt.TabelaPreco = tbp;
                        }

                        pdt.DataAlteracao = DateTime.Now;
                        // The column name selects the source field. Margem is copied only for
                        // Preco1; for example, "Preco3" sets Preco = row.Preco3 and leaves Margem
                        // as loaded.
                        if (tabela.Equals("Custo1"))
                            pdt.Preco = row.Custo1;
                        else if (tabela.Equals("Preco1"))
                        {
                            pdt.Preco = row.Preco1;
                            pdt.Margem = row.Margem;
                        }
                        else if (tabela.Equals("Preco2"))
                            pdt.Preco = row.Preco2;
                        else if (tabela.Equals("Preco3"))
                            pdt.Preco = row.Preco3;
                        else if (tabela.Equals("Preco4"))
                            pdt.Preco = row.Preco4;
                        else if (tabela.Equals("Preco5"))
                            pdt.Preco = row.Preco5;
                        else if (tabela.Equals("Preco6"))
                            pdt.Preco = row.Preco6;

                        // An empty Ide means an insert with a fresh Guid; otherwise the existing
                        // row is updated.
                        if (pdt.Ide.Equals(Guid.Empty))
                        {
                            pdt.Ide = Guid.NewGuid();
                            DAL.Produto_Preco_UADAL.set(pdt);
                        }
                        else
                        {
                            DAL.Produto_Preco_UADAL.up(pdt);
                        }
                    }
                }
                // The footer is cleared after the loop so the last product code does not stay on
                // screen.
                UpdateAutomaticUI.strStatusRodape = string.Empty;
            }
        }
        #endregion

        #region [v9]
        /// <summary>
        /// Converts the text link columns of Financeiro_Caixa_Link to uniqueidentifier and renames
        /// them, makes Keys.Filial and Cli_For.Nao_Mala_Direta required with backfilled values,
        /// widens Configuracao.Valor, and creates the direct-mail group tables.
        /// </summary>
        public static void upVersion9()
        {
            string sql = string.Empty;
            UpdateAutomaticUI.logHistory.Add("          > Removendos históricos incompatíveis");
            UpdateAutomaticUI.updateLog();
            #region ajustando estruturas
            // The DELETE is wrapped in EXEC so SQL Server compiles it only when the guard passes;
            // a static statement naming missing columns would fail at compile time. REPLACE turns
            // each '0' of the 8-4-4-4-12 template into a hex-digit class, so any text not shaped
            // like a GUID is deleted. This must run before the ALTER COLUMN steps, because text
            // that cannot convert makes the type change fail.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Financeiro_Caixa_Link' 
                            AND COLUMN_NAME = 'Identificador_Pai') AND EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa_Link' AND COLUMN_NAME = 'Identificador_Filho')
                        BEGIN
                            EXEC ('DELETE FROM Financeiro_Caixa_Link
                            WHERE (Identificador_Pai NOT LIKE REPLACE(''00000000-0000-0000-0000-000000000000'', ''0'', ''[0-9a-fA-F]'')) OR
                            (DATALENGTH(Identificador_Filho) > 0 AND Identificador_Filho NOT LIKE REPLACE(''00000000-0000-0000-0000-000000000000'', ''0'', ''[0-9a-fA-F]''));')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando tabelas de histórico de contas");
            UpdateAutomaticUI.updateLog();

            // After the rename, Identificador_Pai no longer exists, so this guard is false on a
            // repeated run and the batch is skipped.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Financeiro_Caixa_Link' 
                            AND COLUMN_NAME = 'Identificador_Pai')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa_Link ALTER COLUMN Identificador_Pai [uniqueidentifier] NOT NULL;
                            EXEC sp_RENAME 'Financeiro_Caixa_Link.Identificador_Pai', 'Ide_Filho', 'COLUMN';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // Empty Identificador_Filho values are replaced with a GUID literal first, because an
            // empty string cannot be converted to uniqueidentifier. The column is then made NOT
            // NULL and renamed to Ide_Pai.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Financeiro_Caixa_Link' 
                            AND COLUMN_NAME = 'Identificador_Filho')
                        BEGIN
                            EXEC ('UPDATE Financeiro_Caixa_Link SET Identificador_Filho = ''00000000-0000-0000-0000-000000000000'' WHERE DATALENGTH(Identificador_Filho) = 0')
                            ALTER TABLE Financeiro_Caixa_Link ALTER COLUMN Identificador_Filho [uniqueidentifier] NOT NULL
                            EXEC sp_RENAME 'Financeiro_Caixa_Link.Identificador_Filho', 'Ide_Pai', 'COLUMN'
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Filial nos Seriais");
            UpdateAutomaticUI.updateLog();

            // Adding a nullable column with a DEFAULT leaves existing rows NULL; the next batch
            // fills them.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Keys' 
                            AND COLUMN_NAME = 'Filial')
                        BEGIN
                        ALTER TABLE Keys ADD Filial [int] NULL DEFAULT('1')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // This runs as a separate call because the column may have been added in the previous
            // batch. Nulls become 1 and other values stay, so a row with 3 keeps 3; the column can
            // then become NOT NULL.
            sql = @"UPDATE Keys SET 
                            Filial = (CASE WHEN (Filial IS NULL) THEN 1 ELSE Filial END);

                        ALTER TABLE Keys ALTER COLUMN Filial [int] NOT NULL;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // No guard applies here, so the column is redefined every time this version runs. The
            // change fails if any row still has a NULL Valor.
            sql = "ALTER TABLE Configuracao ALTER COLUMN Valor [varchar](300) NOT NULL;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            #endregion

            #region Mala Direta 

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de grupo de mala direta");
            UpdateAutomaticUI.updateLog();

            // Codigo is a plain int key with no identity, so whatever inserts groups must supply
            // the code.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES 
                             WHERE TABLE_NAME = 'Grupo_Mala_Direta')
                        BEGIN
                        CREATE TABLE [dbo].[Grupo_Mala_Direta](
                            [Codigo] [int] NOT NULL,
                            [Nome] [varchar](30) NOT NULL,
                            [Data_Alteracao] [datetime] NOT NULL,
                         CONSTRAINT [PK_Grupo_Mala_Direta] PRIMARY KEY CLUSTERED 
                        (
                            [Codigo] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Cli_For is bigint and Grupo_Mala_Direta is int, matching the Codigo type of the
            // group table. No foreign keys are declared.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES 
                             WHERE TABLE_NAME = 'Cli_For_Grupo_Mala_Direta')
                        BEGIN
                        CREATE TABLE [dbo].[Cli_For_Grupo_Mala_Direta](
                        [Ide] [uniqueidentifier] NOT NULL,
                        [Cli_For] [bigint] NOT NULL,
                        [Grupo_Mala_Direta] [int] NOT NULL,
                        CONSTRAINT [PK_Cli_For_Grupo_Mala_Direta] PRIMARY KEY CLUSTERED 
                        (
                        [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Cli_For' 
                            AND COLUMN_NAME = 'Nao_Mala_Direta')
                        BEGIN
                        ALTER TABLE Cli_For ADD Nao_Mala_Direta [bit] NULL DEFAULT('False')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Same two-step pattern as Keys.Filial: existing NULLs become 'False' before the
            // column is made NOT NULL.
            sql = @"UPDATE Cli_For SET 
                            Nao_Mala_Direta = (CASE WHEN (Nao_Mala_Direta IS NULL) THEN 'False' ELSE Nao_Mala_Direta END);

                        ALTER TABLE Cli_For ALTER COLUMN Nao_Mala_Direta [bit] NOT NULL;
                        ";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            #endregion

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 9");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(9);
        }
        #endregion

        #region [v10]
        /// <summary>
        /// Adds the Complemento text column to Movimento_Produto and makes it required.
        /// </summary>
        public static void upVersion10()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de complemento para produtos");
            UpdateAutomaticUI.updateLog();

            sql = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'Complemento')
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD Complemento VARCHAR(MAX) NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Existing NULLs are set to '' so the later NOT NULL change succeeds. A separate call
            // is used because the column may have just been added.
            sql = @"update Movimento_Produto set Complemento = '' WHERE (Complemento IS NULL)

                        ALTER TABLE Movimento_Produto ALTER COLUMN Complemento VARCHAR(MAX) NOT NULL";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 10");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(10);
        }

        #endregion

        #region [v11]
        /// <summary>
        /// Makes sure at least one cost price table exists, then gives every branch a default cost
        /// table setting.
        /// </summary>
        public static void upVersion11()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Ajustando tabela de custo padrão");
            UpdateAutomaticUI.updateLog();

            List<TabelaPreco> custos = DAL.TabelaPreco_UADAL.listCustos();
            // When no cost table exists, a Custo1 table is created in the same form version 8 uses
            // for its cost column.
            if (custos.Count == 0)
            {
                TabelaPreco custo1 = new TabelaPreco
                {
                    Nome = "Custo1",
                    Custo = true
                };
                // Ide is tested on the newly built object. The insert branch assigns a fresh Guid;
                // up runs only if construction already filled Ide.
                if (custo1.Ide.isEmpty())
                {
                    custo1.Ide = Guid.NewGuid();
                    DAL.TabelaPreco_UADAL.set(custo1);
                }
                else
                    DAL.TabelaPreco_UADAL.up(custo1);
                // Adding the new table keeps custos[0] valid in the branch loop below.
                custos.Add(custo1);
            }

            //cria em todas as filiais
            List<Filial> funf = DAL.Filial_UADAL.listAll();
            // The setting is written per branch, so each Filial returned by listAll gets its own
            // Configuracao row.
            foreach (Filial f in funf)
            {
                string val = DAL.Configuracao_UADAL.getValor(f.Codigo, "Tabela_Padrao_Custo", "TABELA_PRECO_CONFIG");
                Tabela_Preco_Config tbpc = new Tabela_Preco_Config();
                Configuracao cfg = new Configuracao
                {
                    Filial = f.Codigo,
                    Tela = tbpc.TELA,
                    Config = Tool.GETNAME((Expression<Func<Guid, Guid>>)(x => tbpc.Tabela_Padrao_Custo)),
                    Valor = (val.isEmpty()) ? custos[0].Ide.ToString() : val
                };
                // The result of Configuracao_UADAL.val chooses between set and up for this
                // branch's row.
                if (DAL.Configuracao_UADAL.val(cfg))
                    DAL.Configuracao_UADAL.set(cfg);
                else
                    DAL.Configuracao_UADAL.up(cfg);
            }

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 11");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(11);
        }

        #endregion

        #region [v12]
        /// <summary>
        /// Creates the ICMS_UFs rate table, adds eight ICMS sharing columns to Movimento_Produto,
        /// and imports the CSV lines returned by GetCSV one at a time.
        /// </summary>
        public static void upVersion12()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de aliquotas de ICMS estaduais");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES 
                             WHERE TABLE_NAME = 'ICMS_UFs')
                        BEGIN
                        CREATE TABLE [dbo].[ICMS_UFs](
                            [Ide] [uniqueidentifier] NOT NULL,
                            [Origem] [varchar](2) NOT NULL,
                            [Destino] [varchar](2) NOT NULL,
                            [Aliquota] [decimal](18, 2) NOT NULL,
                            [FundoCombatePobreza] [decimal](18, 2) NOT NULL,
                            [Data_Alteracao] [datetime] NOT NULL,
                        CONSTRAINT [PK_ICMS_UFs] PRIMARY KEY CLUSTERED 
                        (
                        [Ide] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Criando campo de Partilha do ICMS nas Movimentações");
            UpdateAutomaticUI.updateLog();

            // The guard is all-or-nothing: if any one of the eight columns already exists, none
            // are added, so partial column sets are not completed here.
            sql = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND (COLUMN_NAME = 'vBCUFDest' OR COLUMN_NAME = 'pFCPUFDest'
                            OR COLUMN_NAME = 'pICMSUFDest' OR COLUMN_NAME = 'pICMSInter'
                            OR COLUMN_NAME = 'pICMSInterPart' OR COLUMN_NAME = 'vFCPUFDest'
                            OR COLUMN_NAME = 'vICMSUFDest' OR COLUMN_NAME = 'vICMSUFRemet'))
                        BEGIN
                        ALTER TABLE Movimento_Produto ADD vBCUFDest [decimal](18, 2) NULL DEFAULT('0');
                        ALTER TABLE Movimento_Produto ADD pFCPUFDest [decimal](18, 2) NULL DEFAULT('0');
                        ALTER TABLE Movimento_Produto ADD pICMSUFDest [decimal](18, 2) NULL DEFAULT('0');
                        ALTER TABLE Movimento_Produto ADD pICMSInter [decimal](18, 2) NULL DEFAULT('0');
                        ALTER TABLE Movimento_Produto ADD pICMSInterPart [decimal](18, 2) NULL DEFAULT('0');
                        ALTER TABLE Movimento_Produto ADD vFCPUFDest [decimal](18, 2) NULL DEFAULT('0');
                        ALTER TABLE Movimento_Produto ADD vICMSUFDest [decimal](18, 2) NULL DEFAULT('0');
                        ALTER TABLE Movimento_Produto ADD vICMSUFRemet [decimal](18, 2) NULL DEFAULT('0');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Every NULL among the eight columns is set to 0 before each column is made NOT NULL.
            // This runs as its own batch so the new columns are visible when it compiles.
            sql = @"UPDATE Movimento_Produto SET 
                            vBCUFDest = (CASE WHEN (vBCUFDest IS NULL) THEN 0 ELSE vBCUFDest END),
                            pFCPUFDest = (CASE WHEN (pFCPUFDest IS NULL) THEN 0 ELSE pFCPUFDest END),
                            pICMSUFDest = (CASE WHEN (pICMSUFDest IS NULL) THEN 0 ELSE pICMSUFDest END),
                            pICMSInter = (CASE WHEN (pICMSInter IS NULL) THEN 0 ELSE pICMSInter END),
                            pICMSInterPart = (CASE WHEN (pICMSInterPart IS NULL) THEN 0 ELSE pICMSInterPart END),
                            vFCPUFDest = (CASE WHEN (vFCPUFDest IS NULL) THEN 0 ELSE vFCPUFDest END),
                            vICMSUFDest = (CASE WHEN (vICMSUFDest IS NULL) THEN 0 ELSE vICMSUFDest END),
                            vICMSUFRemet = (CASE WHEN (vICMSUFRemet IS NULL) THEN 0 ELSE vICMSUFRemet END);

                        ALTER TABLE Movimento_Produto ALTER COLUMN vBCUFDest [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN pFCPUFDest [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN pICMSUFDest [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN pICMSInter [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN pICMSInterPart [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN vFCPUFDest [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN vICMSUFDest [decimal](18, 2) NOT NULL;
                        ALTER TABLE Movimento_Produto ALTER COLUMN vICMSUFRemet [decimal](18, 2) NOT NULL;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Importando ICMS");
            UpdateAutomaticUI.updateLog();
            string[] linhas = BLL.ICMS_UFs_UABLL.GetCSV();
            int cnt = 0;
            // Lines are imported in array order. The counter is for display only, so the third
            // line shows "Importando linha 3"; importICMS receives each raw line unchanged.
            foreach (string linha in linhas)
            {
                cnt = cnt + 1;
                UpdateAutomaticUI.strStatusRodape = $"Importando linha {cnt}";
                UpdateAutomaticUI.updateLog();
                BLL.ICMS_UFs_UABLL.importICMS(linha);
            }
            // The footer is cleared once every line has been handled.
            UpdateAutomaticUI.strStatusRodape = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 12");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(12);
        }

        #endregion

        #region [v13]
        /// <summary>
        /// Splits the single Movimento efetivação state into separate stock and financial flags,
        /// dates and users.
        /// </summary>
        public static void upVersion13()
        {
            string sql = string.Empty;
            UpdateAutomaticUI.logHistory.Add("          > Criando campo de efetivação de estoque e financeiro");
            UpdateAutomaticUI.updateLog();
            // All six columns are added only when none of the listed names exists on Movimento.
            sql = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento' 
                            AND (COLUMN_NAME = 'EfetivadoEstoque' OR COLUMN_NAME = 'EfetivadoEstoque_Data'
                            OR COLUMN_NAME = 'EfetivadoEstoquePor' OR COLUMN_NAME = 'EfetivadoFinanceiro' 
                            OR COLUMN_NAME = 'EfetivadoFinanceiroData' OR COLUMN_NAME = 'EfetivadoFinanceiroPor'))
                        BEGIN
                        ALTER TABLE Movimento ADD EfetivadoEstoque [bit] NULL DEFAULT('0');
                        ALTER TABLE Movimento ADD EfetivadoEstoqueData [datetime] NULL DEFAULT(((1900)-(1))-(1));
                        ALTER TABLE Movimento ADD EfetivadoEstoquePor [int] NULL DEFAULT((0));
                        
                        ALTER TABLE Movimento ADD EfetivadoFinanceiro [bit] NULL DEFAULT('0');
                        ALTER TABLE Movimento ADD EfetivadoFinanceiroData [datetime] NULL DEFAULT(((1900)-(1))-(1));
                        ALTER TABLE Movimento ADD EfetivadoFinanceiroPor [int] NULL DEFAULT((0));
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Rows with NULL in the new columns copy Efetivado, Efetivado_Data and Efetivado_Por,
            // so each existing movement starts with identical stock and financial state. Columns
            // are then made NOT NULL.
            sql = @"update Movimento set 
                            EfetivadoEstoque = (CASE WHEN (EfetivadoEstoque IS NULL) THEN Efetivado ELSE EfetivadoEstoque END),
                            EfetivadoEstoqueData = (CASE WHEN (EfetivadoEstoqueData IS NULL) THEN Efetivado_Data ELSE EfetivadoEstoqueData END),
                            EfetivadoEstoquePor = (CASE WHEN (EfetivadoEstoquePor IS NULL) THEN Efetivado_Por ELSE EfetivadoEstoquePor END),

                            EfetivadoFinanceiro = (CASE WHEN (EfetivadoFinanceiro IS NULL) THEN Efetivado ELSE EfetivadoFinanceiro END),
                            EfetivadoFinanceiroData = (CASE WHEN (EfetivadoFinanceiroData IS NULL) THEN Efetivado_Data ELSE EfetivadoFinanceiroData END),
                            EfetivadoFinanceiroPor = (CASE WHEN (EfetivadoFinanceiroPor IS NULL) THEN Efetivado_Por ELSE EfetivadoFinanceiroPor END);


                        ALTER TABLE Movimento ALTER COLUMN EfetivadoEstoque [bit] NOT NULL;
                        ALTER TABLE Movimento ALTER COLUMN EfetivadoEstoqueData [datetime] NOT NULL;
                        ALTER TABLE Movimento ALTER COLUMN EfetivadoEstoquePor [int] NOT NULL;
                        
                        ALTER TABLE Movimento ALTER COLUMN EfetivadoFinanceiro [bit] NOT NULL;
                        ALTER TABLE Movimento ALTER COLUMN EfetivadoFinanceiroData [datetime] NOT NULL;
                        ALTER TABLE Movimento ALTER COLUMN EfetivadoFinanceiroPor [int] NOT NULL;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 13");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(13);
        }
        #endregion

        #region [v14]
        /// <summary>
        /// Widens Log.Descricao to VARCHAR(MAX) and records version 14.
        /// </summary>
        public static void upVersion14()
        {
            string sql = string.Empty;
            // No updateLog call follows, so this line appears when the completion message
            // refreshes the log.
            UpdateAutomaticUI.logHistory.Add("          > Melhoramento registros de Log");

            // This runs without a guard and fails if any Descricao is NULL.
            sql = @"ALTER TABLE Log ALTER COLUMN Descricao VARCHAR(MAX) NOT NULL";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 14");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(14);
        }
        #endregion

        #region [v15]
        /// <summary>
        /// Adds the Insumo and Fabricado flags to Produtos and makes them required with 0 as the
        /// backfill.
        /// </summary>
        public static void upVersion15()
        {
            string sql = string.Empty;
            UpdateAutomaticUI.logHistory.Add("          > Criando campos de produtos fabricados e insumo");
            UpdateAutomaticUI.updateLog();
            // The guard looks in both Produtos and Produto, but the columns are added only to
            // Produtos. If either flag exists in either table, neither flag is added.
            sql = @"
                        IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND (COLUMN_NAME = 'Insumo' OR COLUMN_NAME = 'Fabricado'))
                        BEGIN
                        ALTER TABLE Produtos ADD Insumo [bit] NULL DEFAULT(0);
                        ALTER TABLE Produtos ADD Fabricado [bit] NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Atualizando campos de produtos fabricados e insumo");
            UpdateAutomaticUI.updateLog();
            // Runs only when a flag exists in Produtos. NULLs become 0 before each column is made
            // NOT NULL; a separate batch is used so the newly added columns compile.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Produtos' 
                            AND (COLUMN_NAME = 'Insumo' OR COLUMN_NAME = 'Fabricado'))
                        BEGIN

                            UPDATE Produtos SET Insumo = 0 WHERE (Insumo IS NULL);
                            UPDATE Produtos SET Fabricado = 0 WHERE (Fabricado IS NULL);

                            ALTER TABLE Produtos ALTER COLUMN Insumo [bit] NOT NULL;
                            ALTER TABLE Produtos ALTER COLUMN Fabricado [bit] NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 15");
            UpdateAutomaticUI.updateLog();
            BLL.Version_UABLL.upLastVersion(15);
        }
        #endregion

    }
}
