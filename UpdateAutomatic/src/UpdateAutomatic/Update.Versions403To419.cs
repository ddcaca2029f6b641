/*
 * Schema upgrade steps for the database, with one static method per release from 4.3 to 4.19. Each
 * method writes progress lines through UpdateAutomaticUI.logHistory and updateLog, then sends
 * T-SQL batches through AtualizaBancoBLL. Most batches are wrapped in IF NOT EXISTS or IF EXISTS
 * checks against INFORMATION_SCHEMA or sys.indexes, so running a method again on an upgraded
 * database skips those steps instead of failing on a duplicate column, table or index.
 * upVersion419 is the one multistep migration: it reshapes Produtos_Grade into ProdutoGrade with a
 * GUID primary key and then links five other tables to it by that key, so its steps must run in
 * the written order.
 */
using BLL;
using System.Data.SqlClient;
using System.Windows.Controls;
using Util;
using Util.Extensions;
using System.Data.Common;
using DevExpress.Xpf.Core;
using System.Windows;
using System.ServiceProcess;
using System.Security.AccessControl;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Windows.Markup;
using Microsoft.Win32;
using UpdateAutomatic;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Atualiza a versão 4.19.0.0 da MisaZo.
        /// </summary>
        public static void upVersion419()
        {
            // comm is reused for every SQL batch in this method; each assignment replaces the
            // previous text, so a runCommandDB call always sends the batch built just before it.
            string comm = string.Empty;

            #region Produtos_Grade

            // Each step first appends a message to the shared log list and then calls updateLog,
            // so the user sees which step was reached if a later command throws.
            UpdateAutomaticUI.logHistory.Add("          > Refatorando tabela Produtos_Grade");
            UpdateAutomaticUI.updateLog();

            #region Renomeia a tabela Produtos_Grade para ProdutoGrade; Dropar a Primary Key Antiga

            UpdateAutomaticUI.logHistory.Add("          > Renomeando tabela Produtos_Grade para ProdutoGrade");
            UpdateAutomaticUI.updateLog();
            // Renaming must come first, because every later batch in this method refers to
            // ProdutoGrade. Dropping the old primary key here is also required before the new key
            // on Ide is added further down, since a table can carry only one primary key.
            AtualizaBancoBLL.renameTable("Produtos_Grade", "ProdutoGrade");
            AtualizaBancoBLL.dropPrimaryKey("ProdutoGrade", "Ide");

            #endregion

            #region Cria o Campo CodigoEan

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo CodigoEan na tabela ProdutoGrade");
            UpdateAutomaticUI.updateLog();

            // The column is added NOT NULL with an empty-string default. The default fills
            // existing rows, which is what lets a NOT NULL column be added to a table that already
            // has data.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'ProdutoGrade' 
                            AND COLUMN_NAME = 'CodigoEan')
                        BEGIN
                            ALTER TABLE ProdutoGrade ADD CodigoEan varchar(30) NOT NULL DEFAULT ('');
                        END";

            // The guard checks INFORMATION_SCHEMA for the column first, so a second run skips the
            // ALTER instead of failing on a duplicate column.
            AtualizaBancoBLL.runCommandDB(comm);

            #endregion

            #region Renomeia Campos

            // Ordem -> Id

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campo Ordem para Id na tabela ProdutoGrade");
            UpdateAutomaticUI.updateLog();
            // The renames must finish before the Ide rebuild. That batch both checks for and reads
            // Produto__Codigo, Tamanho__Codigo and Cor__Codigo, so if any of these names is
            // missing, its guard is false and Ide is left unchanged.
            AtualizaBancoBLL.renameColumn("ProdutoGrade", "Ordem", "Id");

            // Produto -> Produto__Codigo

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campo Produto para Produto__Codigo na tabela ProdutoGrade");
            UpdateAutomaticUI.updateLog();
            // The renamed Produto__Codigo, Tamanho__Codigo and Cor__Codigo columns are the inputs
            // to the Ide hash built below.
            AtualizaBancoBLL.renameColumn("ProdutoGrade", "Produto", "Produto__Codigo");

            // Tamanho -> Tamanho__Codigo

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campo Tamanho para Tamanho__Codigo na tabela ProdutoGrade");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameColumn("ProdutoGrade", "Tamanho", "Tamanho__Codigo");

            // Cor -> Cor__Codigo

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campo Cor para Cor__Codigo na tabela ProdutoGrade");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameColumn("ProdutoGrade", "Cor", "Cor__Codigo");

            // Alteracao_Data -> AlteracaoData

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campo Alteracao_Data para AlteracaoData na tabela ProdutoGrade");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameColumn("ProdutoGrade", "Alteracao_Data", "AlteracaoData");

            // Alteracao_Funcionario -> AlteracaoFuncionario

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campo Alteracao_Funcionario para AlteracaoFuncionario na tabela ProdutoGrade");
            UpdateAutomaticUI.updateLog();
            AtualizaBancoBLL.renameColumn("ProdutoGrade", "Alteracao_Funcionario", "AlteracaoFuncionario");

            // Alteracao_Funcionario__Ide -> AlteracaoFuncionario__Ide

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campo Alteracao_Funcionario__Ide para AlteracaoFuncionario__Ide na tabela ProdutoGrade");
            UpdateAutomaticUI.updateLog();
            // This is the last rename; all later SQL in this method uses only the new column
            // names.
            AtualizaBancoBLL.renameColumn("ProdutoGrade", "Alteracao_Funcionario__Ide", "AlteracaoFuncionario__Ide");

            #endregion

            #region Ajustando Ide da Grade

            // The UPDATE is wrapped in EXEC so SQL Server compiles it only when the guard passes;
            // written inline, the whole batch would fail to compile on a database where a
            // referenced column does not exist. The LIKE mask is built by replacing each 0 in the
            // template with [0-9a-fA-F], giving a 36-character hex pattern with hyphens in GUID
            // positions. Rows whose Ide already has that shape are kept. Every other row gets
            // HASHBYTES MD5 of product, size, color and status concatenated, and those 16 bytes
            // are cast to a uniqueidentifier.
            comm = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProdutoGrade' AND COLUMN_NAME = 'Ide') AND
                               EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProdutoGrade' AND COLUMN_NAME = 'Produto__Codigo') AND
                               EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProdutoGrade' AND COLUMN_NAME = 'Tamanho__Codigo') AND
                               EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProdutoGrade' AND COLUMN_NAME = 'Cor__Codigo')
                        BEGIN
                            EXEC ('UPDATE ProdutoGrade
                                SET Ide = CAST(HASHBYTES(''MD5'', CONCAT(Produto__Codigo, Tamanho__Codigo, Cor__Codigo, Status)) AS UNIQUEIDENTIFIER)
                                WHERE (Ide NOT LIKE REPLACE(''00000000-0000-0000-0000-000000000000'', ''0'', ''[0-9a-fA-F]''))');
                        END";

            // The hash depends only on the four column values, so a rerun gives an unchanged row
            // the same Ide. CONCAT treats a NULL argument as an empty string instead of making the
            // whole result NULL.
            AtualizaBancoBLL.runCommandDB(comm);

            #endregion

            #region Alterando Ide para Not Null

            // Ide has to be NOT NULL before the next batch, because SQL Server will not build a
            // primary key on a nullable column.
            comm = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'ProdutoGrade' 
                            AND COLUMN_NAME = 'Ide')
                        BEGIN
                            ALTER TABLE ProdutoGrade ALTER COLUMN Ide UNIQUEIDENTIFIER NOT NULL;
                        END";

            // The ALTER COLUMN also fixes the type as UNIQUEIDENTIFIER, so whatever text Ide held
            // is converted here, and the column is ready for the key.
            AtualizaBancoBLL.runCommandDB(comm);

            #endregion

            #region Criando PK com o Ide

            // The primary key is declared NONCLUSTERED, which leaves the clustered slot free for
            // the unique clustered constraint on Id added next. It depends on the old primary key
            // having been dropped at the start of this method.
            comm = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'ProdutoGrade' 
                            AND COLUMN_NAME = 'Ide')
                        BEGIN
                            ALTER TABLE ProdutoGrade ADD PRIMARY KEY NONCLUSTERED
                            ([Ide] ASC)
                            WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY];
                        END";

            // This batch has no check for an existing primary key, only for the Ide column.
            AtualizaBancoBLL.runCommandDB(comm);

            #endregion

            #region Criando PK no campo Id (Item) com Unique Clustered Key

            // A table can hold only one clustered index, so the unique clustered constraint on Id
            // is attempted only when hasClusteredKey reports none. After a successful run it is
            // skipped.
            if (!AtualizaBancoBLL.hasClusteredKey("ProdutoGrade"))
            {
                comm = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'ProdutoGrade' 
                            AND COLUMN_NAME = 'Id')
                        BEGIN
                            ALTER TABLE ProdutoGrade ADD UNIQUE CLUSTERED 
                            ([Id] ASC)
                            WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON);
                        END";

                // UNIQUE on Id means the renamed Ordem values must be distinct for this constraint
                // to be created.
                AtualizaBancoBLL.runCommandDB(comm);
            }

            #endregion

            #region Cria Índice Para o Produto__Codigo

            // The guard looks the index name up in sys.indexes scoped to ProdutoGrade's object id,
            // so an index with the same name on another table does not block creating this one.
            comm = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_ProdutoGrade__Codigo' AND object_id = OBJECT_ID('ProdutoGrade'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_ProdutoGrade__Codigo ON ProdutoGrade (Codigo)
                        END;";

            // The index covers Codigo, the column that the fill queries below join on.
            AtualizaBancoBLL.runCommandDB(comm);

            #endregion

            #endregion

            //
            // Movimento_Produto
            // 

            // ProdutoGrade__Ide
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de ProdutoGrade__Ide na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // Each dependent table follows the same pattern. First ProdutoGrade__Ide is added NOT
            // NULL with a constant default, so existing rows get a value. Then it is filled from
            // ProdutoGrade. The add must run before the fill because the fill names the new
            // column.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'ProdutoGrade__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD ProdutoGrade__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";

            // On a rerun the column already exists, so only the fill below does any work.
            AtualizaBancoBLL.runCommandDB(comm);

            // populate campo
            comm = @"UPDATE Movimento_Produto SET Movimento_Produto.ProdutoGrade__Ide = ProdutoGrade.Ide FROM Movimento_Produto, ProdutoGrade
                            WHERE ProdutoGrade.Codigo = Movimento_Produto.Produto__Codigo_Grade AND Movimento_Produto.ProdutoGrade__Ide = CAST(0x0 AS UNIQUEIDENTIFIER);";

            // The fill joins ProdutoGrade.Codigo to Movimento_Produto.Produto__Codigo_Grade. It
            // writes only rows whose ProdutoGrade__Ide still equals CAST(0x0 AS UNIQUEIDENTIFIER),
            // so links set by an earlier run are not overwritten. For example, a row with
            // Produto__Codigo_Grade 15 takes the Ide of the ProdutoGrade row whose Codigo is 15. A
            // row with no matching grade is left as it is.
            AtualizaBancoBLL.runCommandDB(comm);

            //
            // Estoque_Atual
            //

            // ProdutoGrade__Ide
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de ProdutoGrade__Ide na tabela Estoque Atual");
            // Estoque_Atual gets the same add-then-fill treatment as Movimento_Produto.
            UpdateAutomaticUI.updateLog();

            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Estoque_Atual' 
                            AND COLUMN_NAME = 'ProdutoGrade__Ide')
                        BEGIN
                            ALTER TABLE Estoque_Atual ADD ProdutoGrade__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";

            // NOT NULL with a default keeps existing Estoque_Atual rows valid until the fill below
            // replaces their value.
            AtualizaBancoBLL.runCommandDB(comm);

            // populate campo
            comm = @"UPDATE Estoque_Atual SET Estoque_Atual.ProdutoGrade__Ide = ProdutoGrade.Ide FROM Estoque_Atual, ProdutoGrade
                            WHERE ProdutoGrade.Codigo = Estoque_Atual.Produto__Codigo_Grade AND Estoque_Atual.ProdutoGrade__Ide = CAST(0x0 AS UNIQUEIDENTIFIER);";

            // This fill copies ProdutoGrade.Ide as it stands after the hash step earlier in this
            // method, so it must run after that step to pick up the rebuilt keys.
            AtualizaBancoBLL.runCommandDB(comm);

            //
            // Etiqueta
            //

            // ProdutoGrade__Ide
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de ProdutoGrade__Ide na tabela Etiqueta");
            // Etiqueta gets the same add-then-fill treatment.
            UpdateAutomaticUI.updateLog();

            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Etiqueta' 
                            AND COLUMN_NAME = 'ProdutoGrade__Ide')
                        BEGIN
                            ALTER TABLE Etiqueta ADD ProdutoGrade__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";

            // The guard is on Etiqueta and ProdutoGrade__Ide, so a rerun does not add the column
            // twice.
            AtualizaBancoBLL.runCommandDB(comm);

            // populate campo
            comm = @"UPDATE Etiqueta SET Etiqueta.ProdutoGrade__Ide = ProdutoGrade.Ide FROM Etiqueta, ProdutoGrade
                            WHERE ProdutoGrade.Codigo = Etiqueta.Produto__Codigo_Grade AND Etiqueta.ProdutoGrade__Ide = CAST(0x0 AS UNIQUEIDENTIFIER);";

            // The match is again on Produto__Codigo_Grade. Etiqueta rows whose grade code has no
            // row in ProdutoGrade keep the default.
            AtualizaBancoBLL.runCommandDB(comm);

            //
            // Transferencia_Produto
            //

            // ProdutoGrade__Ide
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de ProdutoGrade__Ide na tabela Transferencia Produto");
            // Transferencia_Produto gets the same add-then-fill treatment.
            UpdateAutomaticUI.updateLog();

            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Transferencia_Produto' 
                            AND COLUMN_NAME = 'ProdutoGrade__Ide')
                        BEGIN
                            ALTER TABLE Transferencia_Produto ADD ProdutoGrade__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";

            // Adding the column with a default fills every existing transfer row in the same
            // statement.
            AtualizaBancoBLL.runCommandDB(comm);

            // populate campo
            comm = @"UPDATE Transferencia_Produto SET Transferencia_Produto.ProdutoGrade__Ide = ProdutoGrade.Ide FROM Transferencia_Produto, ProdutoGrade
                            WHERE ProdutoGrade.Codigo = Transferencia_Produto.Produto__Codigo_Grade AND Transferencia_Produto.ProdutoGrade__Ide = CAST(0x0 AS UNIQUEIDENTIFIER);";

            // The fill skips rows already holding a value other than CAST(0x0 AS
            // UNIQUEIDENTIFIER), so repeated runs do not change them.
            AtualizaBancoBLL.runCommandDB(comm);

            //
            // Produto_Fornecedores
            //

            // ProdutoGrade__Ide
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de ProdutoGrade__Ide na tabela Produto Fornecedores");
            // Produto_Fornecedores is the last table linked to ProdutoGrade by Ide.
            UpdateAutomaticUI.updateLog();

            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Produto_Fornecedores' 
                            AND COLUMN_NAME = 'ProdutoGrade__Ide')
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ADD ProdutoGrade__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";

            // The same guarded add is used here, so this step is harmless on a database that
            // already has the column.
            AtualizaBancoBLL.runCommandDB(comm);

            // populate campo
            comm = @"UPDATE Produto_Fornecedores SET Produto_Fornecedores.ProdutoGrade__Ide = ProdutoGrade.Ide FROM Produto_Fornecedores, ProdutoGrade
                            WHERE ProdutoGrade.Codigo = Produto_Fornecedores.Produto__Codigo_Grade AND Produto_Fornecedores.ProdutoGrade__Ide = CAST(0x0 AS UNIQUEIDENTIFIER);";

            // This is the last step of the migration; when it finishes, all five dependent tables
            // carry ProdutoGrade__Ide next to their older Produto__Codigo_Grade column.
            AtualizaBancoBLL.runCommandDB(comm);
        }

        /// <summary>
        /// Atualiza a versão 4.18.0.0 da MisaZo.
        /// </summary>
        public static void upVersion418()
        {
            // Three font columns are added to LayoutImpressaoField, and FontSize is then seeded
            // from existing layout rows.
            string comm = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas de personalização na tabela Layout Impressão Field");
            UpdateAutomaticUI.updateLog();

            // FontFamily defaults to 0 for existing and new rows.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'LayoutImpressaoField'
                            AND COLUMN_NAME = 'FontFamily')
                        BEGIN
                            ALTER TABLE LayoutImpressaoField ADD FontFamily INT NOT NULL DEFAULT (0);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            // The FontStyle default is not a literal. string.Format inserts
            // System.Drawing.FontStyle.Bold converted with toInt, so existing rows, and later
            // inserts that omit the column, get that enum member's integer value.
            comm = string.Format(@"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'LayoutImpressaoField'
                            AND COLUMN_NAME = 'FontStyle')
                        BEGIN
                            ALTER TABLE LayoutImpressaoField ADD FontStyle INT NOT NULL DEFAULT ({0});
                        END", System.Drawing.FontStyle.Bold.toInt());

            AtualizaBancoBLL.runCommandDB(comm);

            // FontSize starts at 0. The update below treats 0 as "not yet set".
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'LayoutImpressaoField'
                            AND COLUMN_NAME = 'FontSize')
                        BEGIN
                            ALTER TABLE LayoutImpressaoField ADD FontSize INT NOT NULL DEFAULT (0);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            // For each row with FontSize 0, the new size is the Tamanho of one row in the same
            // layout (same LayoutImpressao__Ide) with Grupo 3 and Status 0. COALESCE gives 0 when
            // the layout has no such row. For example, if a layout's Grupo 3 row has Tamanho 10,
            // every FontSize 0 row in that layout becomes 10. Rows already set to another size are
            // not touched, and rows left at 0 are looked at again on the next run.
            comm = @"UPDATE LayoutImpressaoField 
                        SET FontSize = 
                            COALESCE((SELECT TOP 1 Tamanho 
                             FROM LayoutImpressaoField lifs
                             WHERE Grupo = 3
                             AND lifs.LayoutImpressao__Ide = LayoutImpressaoField.LayoutImpressao__Ide and Status  = 0),0)
                        WHERE FontSize = 0";

            AtualizaBancoBLL.runCommandDB(comm);
        }

        /// <summary>
        /// Atualiza a versão 4.17.0.0 da MisaZo.
        /// </summary>
        public static void upVersion417()
        {
            // Only one guarded batch runs here, so comm is assigned once.
            string comm = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo ExibirObsVenda na tabela Produto");
            UpdateAutomaticUI.updateLog();

            // BIT NOT NULL DEFAULT (0) gives every existing product a value of 0 for
            // ExibirObsVenda.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'ExibirObsVenda')
                        BEGIN
                            ALTER TABLE Produto ADD ExibirObsVenda BIT NOT NULL DEFAULT (0);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);
        }

        /// <summary>
        /// Atualiza a versão 4.16.0.0 da MisaZo.
        /// </summary>
        public static void upVersion416()
        {
            string comm = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de BloquearFechamentoMesaAberto na tabela Caixas");
            UpdateAutomaticUI.updateLog();

            // The three Caixas flags are added in separate guarded batches, so a run that stopped
            // partway adds only the columns still missing.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Caixas' AND COLUMN_NAME = 'BloquearFechamentoMesaAberto')
                        BEGIN
                            ALTER TABLE Caixas ADD BloquearFechamentoMesaAberto BIT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de BloquearFechamentoPedidoAberto na tabela Caixas");
            UpdateAutomaticUI.updateLog();

            // The second flag follows the same BIT default 0 pattern as the first.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Caixas' AND COLUMN_NAME = 'BloquearFechamentoPedidoAberto')
                        BEGIN
                            ALTER TABLE Caixas ADD BloquearFechamentoPedidoAberto BIT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de BloquearFechamentoDeliveryAberto na tabela Caixas");
            UpdateAutomaticUI.updateLog();

            // The third flag follows the same pattern.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Caixas' AND COLUMN_NAME = 'BloquearFechamentoDeliveryAberto')
                        BEGIN
                            ALTER TABLE Caixas ADD BloquearFechamentoDeliveryAberto BIT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);
        }
        /// <summary>
        /// Atualiza a versão 4.15.0.0 da MisaZo.
        /// </summary>
        public static void upVersion415()
        {
            string comm = string.Empty;

            #region Tabela Foto
            // This log line has a shorter indent than the other step messages.
            UpdateAutomaticUI.logHistory.Add(" > Criando tabela Foto");
            UpdateAutomaticUI.updateLog();

            // Table existence is tested through INFORMATION_SCHEMA.COLUMNS: any column row for
            // Foto means the table is there, so CREATE TABLE is skipped. Ide is the nonclustered
            // primary key. Id is an IDENTITY counter from 1 with a unique clustered index, so rows
            // are physically ordered by insertion number rather than by GUID.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                        WHERE TABLE_NAME = 'Foto')
                    BEGIN
                        CREATE TABLE Foto (
                            Ide UNIQUEIDENTIFIER NOT NULL,
                            Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                            RelacionadoIde UNIQUEIDENTIFIER NOT NULL,
                            Imagem VARBINARY(MAX),
                            DataAlteracao DATETIME NOT NULL,
                            Status INT NOT NULL,
                            CONSTRAINT [PK_Ide_Foto] PRIMARY KEY NONCLUSTERED
                                ([Ide] ASC)
                                WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                ON [PRIMARY]
                                
                    END";

            AtualizaBancoBLL.runCommandDB(comm);

            UpdateAutomaticUI.logHistory.Add("          > Criando campo Foto__RelacionadoIde na tabela Cli_For");
            UpdateAutomaticUI.updateLog();
            // The guard passes only if neither Foto__RelacionadoIde nor Foto__Relacionado__Ide
            // exists, so a Cli_For table that has either name gets no new column.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For' 
                            AND (COLUMN_NAME = 'Foto__RelacionadoIde' OR COLUMN_NAME = 'Foto__Relacionado__Ide'))
                            BEGIN
                                ALTER TABLE Cli_For ADD Foto__RelacionadoIde UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";

            AtualizaBancoBLL.runCommandDB(comm);

            #endregion
        }

        /// <summary>
        /// Atualiza a versão 4.14.0.0 da MisaZo.
        /// </summary>
        public static void upVersion414()
        {
            string comm = string.Empty;

            #region Movimento Scanntech
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de sincronização Scanntech na tabela de Movimento");
            UpdateAutomaticUI.updateLog();

            // SincronizadoScanntech is BIT default 0, so every existing Movimento row starts with
            // this flag at 0.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'SincronizadoScanntech')
                        BEGIN
                            ALTER TABLE Movimento ADD SincronizadoScanntech BIT NOT NULL DEFAULT (0);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);
            #endregion
        }

        /// <summary>
        /// Atualiza a versão 4.13.0.0 da MisaZo.
        /// </summary>
        public static void upVersion413()
        {
            string comm = string.Empty;

            #region Movimento
            UpdateAutomaticUI.logHistory.Add("          > Adicionando os campos ImpressaoData e ImpressaoPor__Ide na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // The check accepts either ImpressaoData or TicketImpressoData, so the column is added
            // only if neither exists. Existing rows get the fixed date 1900-01-01 as their value.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Movimento' AND (COLUMN_NAME = 'ImpressaoData' OR COLUMN_NAME = 'TicketImpressoData'))
                        BEGIN
                            ALTER TABLE Movimento ADD ImpressaoData DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00');
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            // The same two-name check is used for ImpressaoPor__Ide. Here the default is written
            // as CAST(0x0 AS UNIQUEIDENTIFIER) rather than a GUID string.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND (COLUMN_NAME = 'ImpressaoPor__Ide' OR COLUMN_NAME = 'TicketImpressoPor__Ide'))
                        BEGIN
                            ALTER TABLE Movimento ADD ImpressaoPor__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);
            #endregion
        }

        /// <summary>
        /// Atualiza a versão 4.12.0.0 da MisaZo.
        /// </summary>
        public static void upVersion412()
        {
            string comm = string.Empty;

            #region Operação
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de inativo na tabela de Operação");
            UpdateAutomaticUI.updateLog();

            // Inativo is BIT default 0 for every existing Operacao row.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Operacao' AND COLUMN_NAME = 'Inativo')
                        BEGIN
                            ALTER TABLE Operacao ADD Inativo BIT NOT NULL DEFAULT (0);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);
            #endregion
        }

        /// <summary>
        /// Atualiza a versão 4.11.0.0 da MisaZo.
        /// </summary>
        public static void upVersion411()
        {
            var comm = string.Empty;

            #region ManifestoDestinatario
            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de XML na tabela de Manifesto destinatário");
            UpdateAutomaticUI.updateLog();

            // XmlDocumento is VARCHAR(MAX) with an empty-string default, so existing rows are
            // filled without any size limit being set.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'ManifestoDestinatario' AND COLUMN_NAME = 'XmlDocumento')
                        BEGIN
                            ALTER TABLE ManifestoDestinatario ADD XmlDocumento VARCHAR(MAX) NOT NULL DEFAULT ('');
                        END";

            AtualizaBancoBLL.runCommandDB(comm);
            #endregion
        }

        /// <summary>
        /// Atualiza a versão 4.10.0.0 da MisaZo.
        /// </summary>
        public static void upVersion410()
        {
            string comm = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Add campo AlteradoPor__Ide na tabela ProdutoPreco");
            UpdateAutomaticUI.updateLog();

            // The column type is written in bracketed form, [uniqueidentifier]; the NOT NULL
            // default fills existing ProdutoPreco rows.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoPreco' 
                            AND COLUMN_NAME = 'AlteradoPor__Ide')
                            BEGIN
                                ALTER TABLE ProdutoPreco ADD AlteradoPor__Ide [uniqueidentifier] NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";

            AtualizaBancoBLL.runCommandDB(comm);
        }

        /// <summary>
        /// Atualiza a versão 4.9.0.0 da MisaZo.
        /// </summary>
        public static void upVersion409()
        {
            string comm = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo OsIdentificador1 para OS personalizado");
            UpdateAutomaticUI.updateLog();

            // OsIdentificador1 holds up to 50 characters and defaults to an empty string.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'OsIdentificador1')
                        BEGIN
                            ALTER TABLE Cli_For ADD OsIdentificador1 VARCHAR(50) NOT NULL DEFAULT('');
                        END";

            AtualizaBancoBLL.runCommandDB(comm);
        }

        /// <summary>
        /// Atualiza a versão 4.8.0.0 da MisaZo.
        /// </summary>
        public static void upVersion408()
        {
            string comm = string.Empty;
            #region Produto

            UpdateAutomaticUI.logHistory.Add("          > Criando campo ImpressaoIndividual na tabela Produto");
            UpdateAutomaticUI.updateLog();
            // ImpressaoIndividual is BIT default 0 on every existing product.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto' 
                            AND COLUMN_NAME = 'ImpressaoIndividual')
                            BEGIN
                                ALTER TABLE Produto ADD ImpressaoIndividual BIT NOT NULL DEFAULT(0);
                            END";

            AtualizaBancoBLL.runCommandDB(comm);

            #endregion
        }

        /// <summary>
        /// Atualiza a versão 4.7.0.0 da MisaZo.
        /// </summary>
        public static void upVersion407()
        {
            string comm = string.Empty;
            #region Produto

            UpdateAutomaticUI.logHistory.Add("          > Criando campo para cálculo de área na tabela Produto");
            UpdateAutomaticUI.updateLog();
            // VendaPorDimensao is an INT rather than a BIT, so it can hold more than two states;
            // existing products get 0.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto' 
                            AND COLUMN_NAME = 'VendaPorDimensao')
                            BEGIN
                                ALTER TABLE Produto ADD VendaPorDimensao INT NOT NULL DEFAULT(0);
                            END";

            AtualizaBancoBLL.runCommandDB(comm);

            #endregion
        }

        /// <summary>
        /// Atualiza a versão 4.6.0.0 da MisaZo.
        /// </summary>
        public static void upVersion406()
        {
            string comm = string.Empty;

            #region Produto

            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas da unidade tributável na tabela Produtos");
            UpdateAutomaticUI.updateLog();

            // UnidadeTributavel__Ide uses the CAST(0x0 AS UNIQUEIDENTIFIER) default, as in
            // upVersion413.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto'
                            AND COLUMN_NAME = 'UnidadeTributavel__Ide')
                        BEGIN
                            ALTER TABLE Produto ADD UnidadeTributavel__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            // DECIMAL(15,4) stores up to 11 integer digits and 4 decimal places, for example
            // 12345678901.2345. Existing products get a factor of 0.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto'
                            AND COLUMN_NAME = 'UnidadeTributavelFator')
                        BEGIN
                            ALTER TABLE Produto ADD UnidadeTributavelFator DECIMAL(15,4) NOT NULL DEFAULT(0)
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            #endregion
        }

        /// <summary>
        /// Atualiza a versão 4.5.0.0 da MisaZo.
        /// </summary>
        public static void upVersion405()
        {
            string comm = string.Empty;

            #region Cliente

            UpdateAutomaticUI.logHistory.Add("          > Atualizando os campos FiliacaoPai e FiliacaoMae na tabela de Cliente");
            UpdateAutomaticUI.updateLog();

            // FiliacaoPai and FiliacaoMae are checked and added separately, each as varchar(60)
            // with an empty-string default.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Cli_For' 
                            AND COLUMN_NAME = 'FiliacaoPai')
                        BEGIN
                            ALTER TABLE Cli_For ADD FiliacaoPai varchar(60) NOT NULL DEFAULT ('')
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Cli_For' 
                            AND COLUMN_NAME = 'FiliacaoMae')
                        BEGIN
                            ALTER TABLE Cli_For ADD FiliacaoMae varchar(60) NOT NULL DEFAULT ('')
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            #endregion
        }

        /// <summary>
        /// Atualiza a versão 4.4.0.0 da MisaZo.
        /// </summary>
        public static void upVersion404()
        {
            string comm = string.Empty;

            #region Movimento

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de Status na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // SituacaoMovimento is an INT default 0, so existing Movimento rows all start with a
            // situation value of 0.
            comm = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'SituacaoMovimento')
                        BEGIN
                            ALTER TABLE Movimento ADD SituacaoMovimento INT NOT NULL DEFAULT(0);
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            #endregion
        }

        /// <summary>
        /// Atualiza a versão 4.3.0.0 da MisaZo.
        /// </summary>
        public static void upVersion403()
        {
            string comm = string.Empty;

            #region Tabelas NFE

            UpdateAutomaticUI.logHistory.Add("          > Adicionando registros WebService NFSe para RJ");
            UpdateAutomaticUI.updateLog();

            // The insert is skipped when a row already matches all five values UF, Ambiente,
            // Versao, Servico and CodCidade, so reruns add no duplicate. NEWID() gives the new row
            // its own Ide, and Data_Alteracao is set to the fixed date 1900-1-1.
            comm = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE UF = 'RJ' AND Ambiente = 1 AND Versao = 3.10 AND Servico = 'AutorizacaoNFSE' AND CodCidade = 3306305)
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide, CodCidade) VALUES 
                                ('RJ', 1, 'https://www.issnetonline.com.br/webserviceabrasf/voltaredonda/servicos.asmx', 'AutorizacaoNFSE', 3.10, '1900-1-1', NEWID(), 3306305)
                        END";

            AtualizaBancoBLL.runCommandDB(comm);

            #endregion
        }
    }
}
