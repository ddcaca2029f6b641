/*
 * Applies versioned SQL Server schema upgrades, one static method per version, all following the
 * same sequence. Each step appends a progress message to UpdateAutomaticUI.logHistory, refreshes
 * the display with updateLog, and sends one T-SQL batch to BLL.AtualizaBancoBLL.runCommandDB.
 * Nearly every batch first checks INFORMATION_SCHEMA.COLUMNS, so running a version a second time
 * skips columns and tables that already exist. Within a method the steps run in order, and some
 * later steps rely on earlier ones, such as the backfill in upVersion446 and the renames in
 * upVersion438. The only state shared across steps is the log list and the reused command string.
 */
using System.ServiceProcess;
using System.Windows.Forms;
using BLL;
using System.Security.Cryptography;
using System.Net.Http;
using System.Web.Script.Serialization;
using Newtonsoft.Json;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Adds the MotivoDescontoAcrescimo__Ide UNIQUEIDENTIFIER column to both Movimento and
        /// Movimento_Produto, and adds two VARCHAR(30) text columns to Movimento_Produto. The four
        /// steps are independent of each other, and each one has its own existence guard.
        /// </summary>
        public static void upVersion449()
        {
            // This local is reassigned before every runCommandDB call, so its initial empty value
            // is never sent to the database.
            string command = string.Empty;

            // The message is added and the display refreshed before the SQL runs. While a slow
            // ALTER is executing, the last line shown names the step in progress.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo MotivoDescontoAcrescimo__Ide na tabela de Movimento");
            UpdateAutomaticUI.updateLog();

            // In SQL Server, adding a NOT NULL column to a table that already holds rows needs a
            // DEFAULT, which the engine writes into every existing row. Without the DEFAULT
            // clause, the ALTER would be rejected on any non-empty Movimento table.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'MotivoDescontoAcrescimo__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD MotivoDescontoAcrescimo__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";

            // The guard lives inside the SQL batch rather than in C#, so this call is made
            // unconditionally and the server decides whether the ALTER runs.
            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna MotivoDescontoAcrescimo na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // The guard filters on both TABLE_NAME and COLUMN_NAME. A column with the same name on
            // a different table does not stop this ALTER from running.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'MotivoDescontoAcrescimo')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD MotivoDescontoAcrescimo VARCHAR(30) NOT NULL DEFAULT('')
                        END";

            // Existing Movimento_Produto rows get an empty string rather than NULL, so readers of
            // this column never see NULL for rows created before the upgrade.
            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna MotivoCancelamento na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // This follows the same pattern as the previous step: VARCHAR(30), NOT NULL, and an
            // empty-string default for existing rows.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'MotivoCancelamento')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD MotivoCancelamento VARCHAR(30) NOT NULL DEFAULT('')
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo MotivoDescontoAcrescimo__Ide na tabela de Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // This is the same column name and type that was added to Movimento at the start of
            // this method, now on the item table. The guard is per table, so the earlier step does
            // not cause this one to be skipped.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'MotivoDescontoAcrescimo__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD MotivoDescontoAcrescimo__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";

            // This is the last step of this version, and nothing runs after it inside this method.
            BLL.AtualizaBancoBLL.runCommandDB(command);

        }

        /// <summary>
        /// Adds two DECIMAL(18,2) amount columns, Estadual and Municipal, to both Movimento_Produto
        /// and Movimento, for four guarded ALTER statements in total.
        /// </summary>
        public static void upVersion448()
        {
            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna ValorAproximadoTributosEstadual na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // DECIMAL(18,2) allows 16 digits before the point and 2 after. A value such as 12.345
            // written later is rounded by SQL Server to 12.35. The DEFAULT (0) fills pre-existing
            // rows with 0.00 so the NOT NULL constraint can be met.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'ValorAproximadoTributosEstadual')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD ValorAproximadoTributosEstadual DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";

            // Each column gets its own batch and guard, so a column that already exists is skipped
            // without affecting the others.
            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna ValorAproximadoTributosMunicipal na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // This is the Municipal counterpart of the previous column, with the same precision
            // and default.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'ValorAproximadoTributosMunicipal')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD ValorAproximadoTributosMunicipal DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna ValorAproximadoTributosEstadual na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // The INFORMATION_SCHEMA filter uses table and column names only, with no schema name,
            // so it matches a table called Movimento in any schema of the database.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'ValorAproximadoTributosEstadual')
                        BEGIN
                            ALTER TABLE Movimento ADD ValorAproximadoTributosEstadual DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";

            // After this call, Movimento carries the Estadual column at the same DECIMAL(18,2)
            // precision as the item table.
            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna ValorAproximadoTributosMunicipal na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // This is the last of the four amount columns and mirrors the Movimento_Produto
            // Municipal column.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'ValorAproximadoTributosMunicipal')
                        BEGIN
                            ALTER TABLE Movimento ADD ValorAproximadoTributosMunicipal DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";

            // No data is copied between the item and header columns here. All four start at 0 on
            // existing rows.
            BLL.AtualizaBancoBLL.runCommandDB(command);
        }

        /// <summary>
        /// Changes the type of two existing Movimento columns instead of adding new ones, so both
        /// guards test IF EXISTS rather than IF NOT EXISTS.
        /// </summary>
        public static void upVersion447()
        {
            string command = string.Empty;

            // The log message is written even when the column is missing and the guarded ALTER is
            // skipped.
            UpdateAutomaticUI.logHistory.Add("          > Aumentamos o tamanho do campo Peso_Liquido da tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // DECIMAL(18,9) keeps 9 digits on each side of the point, so the largest value is
            // 999999999.999999999. An existing value such as 1234567890.5 cannot be converted, and
            // SQL Server rejects the whole ALTER. The guard checks existence, not the current
            // type, so the ALTER runs on every execution.
            command = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'Peso_Liquido')
                        BEGIN
                            ALTER TABLE Movimento ALTER COLUMN Peso_Liquido DECIMAL(18,9) NOT NULL;
                        END";

            // In ALTER COLUMN, nullability not stated explicitly falls back to the session
            // default. Restating NOT NULL keeps the column non-nullable, and the ALTER fails if
            // any row currently holds NULL.
            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Aumentamos o tamanho do campo Peso_Bruto da tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // This has the same conversion range and the same NOT NULL rule as Peso_Liquido,
            // applied to the gross-weight column.
            command = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'Peso_Bruto')
                        BEGIN
                            ALTER TABLE Movimento ALTER COLUMN Peso_Bruto DECIMAL(18,9) NOT NULL;
                        END";

            // The two columns are changed in separate batches, so one can succeed while the other
            // fails its conversion.
            BLL.AtualizaBancoBLL.runCommandDB(command);
        }

        /// <summary>
        /// Adds the INT column LayoutCnab to ContaBancariaCarteira, then sets every row whose value
        /// is 0 to 2. Only one log message covers both statements.
        /// </summary>
        public static void upVersion446()
        {
            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de LayoutCnab na tabela ContaBancariaCarteira");
            UpdateAutomaticUI.updateLog();

            // The new column starts at 0 on every existing row because of DEFAULT (0). This gives
            // the second batch a predictable value to replace.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                TABLE_NAME = 'ContaBancariaCarteira' AND 
                                COLUMN_NAME = 'LayoutCnab')
                            BEGIN
                                ALTER TABLE ContaBancariaCarteira ADD LayoutCnab INT NOT NULL DEFAULT (0);
                            END";

            // This batch must finish before the next one is sent. SQL Server compiles a whole
            // batch before executing it, so an UPDATE naming LayoutCnab in the same batch as the
            // ADD would fail with an invalid column name.
            BLL.AtualizaBancoBLL.runCommandDB(command);

            // The UPDATE is guarded only by the column existing, so it runs on every execution of
            // this version. Rows with values 0, 1 and 2 become 2, 1 and 2. Any row reset to 0
            // later is changed to 2 again on a rerun.
            command = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                TABLE_NAME = 'ContaBancariaCarteira' AND 
                                COLUMN_NAME = 'LayoutCnab')
                            BEGIN
                                UPDATE ContaBancariaCarteira SET LayoutCnab = 2 WHERE LayoutCnab = 0;
                            END";

            // Rows that already hold a non-zero layout value are left untouched by the WHERE
            // clause.
            BLL.AtualizaBancoBLL.runCommandDB(command);
        }

        /// <summary>
        /// Adds ten columns across eight tables: a BIT sync flag plus two INT id columns on
        /// Produto, and one INT id column each on Foto, Classes, Subclasses, Grupo, Familias,
        /// Classificacao_Mercadologica and Cli_For.
        /// </summary>
        public static void upVersion445()
        {

            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo SincronizarNuvemShop na tabela de Produto");
            UpdateAutomaticUI.updateLog();

            // The parentheses around the TABLE_NAME test do not change the logic. The condition is
            // still table name AND column name.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE (TABLE_NAME = 'Produto') AND COLUMN_NAME = 'SincronizarNuvemShop')
                        BEGIN
                            ALTER TABLE Produto ADD SincronizarNuvemShop BIT NOT NULL DEFAULT (0);
                        END";

            // With BIT NOT NULL DEFAULT (0), every existing product starts with the flag cleared.
            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdNuvemShop para a tabela de Produto");
            UpdateAutomaticUI.updateLog();

            // The INT id columns all use NOT NULL DEFAULT(0), so existing rows hold 0 right after
            // the upgrade.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'IdNuvemShop')
                        BEGIN
                            ALTER TABLE Produto ADD IdNuvemShop INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdVariantNuvemShop para a tabela de Produto");
            UpdateAutomaticUI.updateLog();

            // This second id column on Produto is independent of IdNuvemShop and has its own
            // guard.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'IdVariantNuvemShop')
                        BEGIN
                            ALTER TABLE Produto ADD IdVariantNuvemShop INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdNuvemShop para a tabela de Foto");
            UpdateAutomaticUI.updateLog();

            // From here on, the same column name is added to several tables. Each guard checks its
            // own table, so the ALTERs do not interfere with one another.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Foto' AND COLUMN_NAME = 'IdNuvemShop')
                        BEGIN
                            ALTER TABLE Foto ADD IdNuvemShop INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdNuvemShop para a tabela de Classe");
            UpdateAutomaticUI.updateLog();

            // The SQL targets the table Classes even though the log text uses a singular name. The
            // guard and the ALTER use the same name, so they stay consistent.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Classes' AND COLUMN_NAME = 'IdNuvemShop')
                        BEGIN
                            ALTER TABLE Classes ADD IdNuvemShop INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdNuvemShop para a tabela de Subclasse");
            UpdateAutomaticUI.updateLog();

            // The same plural naming applies here: the statement acts on Subclasses.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Subclasses' AND COLUMN_NAME = 'IdNuvemShop')
                        BEGIN
                            ALTER TABLE Subclasses ADD IdNuvemShop INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdNuvemShop para a tabela de Grupo");
            UpdateAutomaticUI.updateLog();

            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Grupo' AND COLUMN_NAME = 'IdNuvemShop')
                        BEGIN
                            ALTER TABLE Grupo ADD IdNuvemShop INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdNuvemShop para a tabela de Familias");
            UpdateAutomaticUI.updateLog();

            // The guard and the ALTER both name Familias, which matches the log text.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Familias' AND COLUMN_NAME = 'IdNuvemShop')
                        BEGIN
                            ALTER TABLE Familias ADD IdNuvemShop INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdNuvemShop para a tabela de Classificação Mercadológica");
            UpdateAutomaticUI.updateLog();

            // This uses the underscored table name Classificacao_Mercadologica, while the log
            // message spells it out with spaces and accents.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Classificacao_Mercadologica' AND COLUMN_NAME = 'IdNuvemShop')
                        BEGIN
                            ALTER TABLE Classificacao_Mercadologica ADD IdNuvemShop INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo IdNuvemShop para a tabela de Cli_For");
            UpdateAutomaticUI.updateLog();

            // This is the final step of this version, and the only one in it that touches the
            // client/supplier table.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'IdNuvemShop')
                        BEGIN
                            ALTER TABLE Cli_For ADD IdNuvemShop INT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);
        }
            

        /// <summary>
        /// Adds a single UNIQUEIDENTIFIER column, FuncionarioQuitacao__Ide, to Financeiro_Conta.
        /// </summary>
        public static void upVersion444()
        {
            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de FuncionarioQuitacao__Ide na tabela Financeiro_Conta");
            UpdateAutomaticUI.updateLog();

            // The default here is written as a cast of a binary literal rather than the quoted
            // GUID string used in upVersion449. Existing rows receive whatever that cast produces.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Financeiro_Conta' AND COLUMN_NAME = 'FuncionarioQuitacao__Ide')
                            BEGIN
                                ALTER TABLE Financeiro_Conta ADD FuncionarioQuitacao__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);
        }
            

        /// <summary>
        /// Adds two DECIMAL(18,2) amount columns to Movimento_Produto, each defaulting to 0 on
        /// existing rows.
        /// </summary>
        public static void upVersion443()
        {
            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna ValorDifal na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // This has the same precision and rounding as the tax columns of upVersion448: two
            // decimal places, so a value like 7.005 is stored rounded to two places.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'ValorDifal')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD ValorDifal DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna ValorAntecipacaoIcms na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // This is independent of ValorDifal, so either column can exist without the other, and
            // each guard decides separately.
            command = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'ValorAntecipacaoIcms')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD ValorAntecipacaoIcms DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);
        }

        /// <summary>
        /// Adds the Inicializar text column to Filial.
        /// </summary>
        public static void upVersion442()
        {
            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionamos coluna de Inicializar na tabela Filial");
            UpdateAutomaticUI.updateLog();

            // The default is a literal string of three characters, which fits easily inside
            // VARCHAR(30). Every existing Filial row receives exactly that string.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Inicializar')
                        BEGIN
                            ALTER TABLE Filial ADD Inicializar VARCHAR(30) NOT NULL DEFAULT('0;1')
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);
        }

        /// <summary>
        /// Adds a VARCHAR(160) column with an empty-string default to both Filial and Movimento.
        /// The two steps are independent.
        /// </summary>
        public static void upVersion441()
        {
            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo AutorizadoDefaultDownloadXmlNfe na tabela Filial");
            UpdateAutomaticUI.updateLog();

            // VARCHAR(160) holds at most 160 characters. Longer values written later are rejected
            // by SQL Server rather than silently stored.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'AutorizadoDefaultDownloadXmlNfe')
                        BEGIN
                            ALTER TABLE Filial ADD AutorizadoDefaultDownloadXmlNfe VARCHAR(160) NOT NULL DEFAULT ('');
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);


            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo AutorizadoDownloadXmlNfe na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // This uses the same type and default as the Filial column just above, under a
            // different column name, on Movimento.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Movimento' AND COLUMN_NAME = 'AutorizadoDownloadXmlNfe')
                        BEGIN
                            ALTER TABLE Movimento ADD AutorizadoDownloadXmlNfe VARCHAR(160) NOT NULL DEFAULT ('');
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);
        }

        /// <summary>
        /// Adds a single UNIQUEIDENTIFIER column, Funcao__Ide, to Cli_For, using the same cast
        /// default as upVersion444.
        /// </summary>
        public static void upVersion440()
        {
            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Funcao__Ide na tabela Cli_For");
            UpdateAutomaticUI.updateLog();

            // No foreign key is declared, so the database does not check this column against any
            // other table.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'Funcao__Ide')
                            BEGIN
                                ALTER TABLE Cli_For ADD Funcao__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);
        }

        /// <summary>
        /// Adds AcrescimoPercentual to Cli_For. The log text calls the table Clientes, but the SQL
        /// acts on Cli_For.
        /// </summary>
        public static void upVersion439()
        {
            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna AcrescimoPercentual na tabela Clientes");
            UpdateAutomaticUI.updateLog();
            // The default is written as the string '0', which SQL Server converts implicitly to
            // the decimal 0.00 for existing rows.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'AcrescimoPercentual')
                        BEGIN
                            ALTER TABLE Cli_For ADD AcrescimoPercentual [decimal](18, 2) NOT NULL DEFAULT('0')
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(command);
        }

        /// <summary>
        /// Adds seven text columns to PessoaReceituario and two to PessoaReceituarioDetalhes, then
        /// renames Cil and Esf on the detail table. The renames run only after every add has been
        /// sent.
        /// </summary>
        public static void upVersion438()
        {
            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de MedicoNome na tabela PessoaReceituario");
            UpdateAutomaticUI.updateLog();

            // Most of these columns are VARCHAR(30) with an empty-string default. The two detail
            // columns further down use VARCHAR(MAX) instead.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'PessoaReceituario' AND COLUMN_NAME = 'MedicoNome')
                            BEGIN
                                ALTER TABLE PessoaReceituario ADD MedicoNome VARCHAR(30) NOT NULL DEFAULT('');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de AroHorizontal na tabela PessoaReceituario");
            UpdateAutomaticUI.updateLog();

            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'PessoaReceituario' AND COLUMN_NAME = 'AroHorizontal')
                            BEGIN
                                ALTER TABLE PessoaReceituario ADD AroHorizontal VARCHAR(30) NOT NULL DEFAULT('');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de AroVertical na tabela PessoaReceituario");
            UpdateAutomaticUI.updateLog();

            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'PessoaReceituario' AND COLUMN_NAME =  'AroVertical')
                            BEGIN
                                ALTER TABLE PessoaReceituario ADD AroVertical VARCHAR(30) NOT NULL DEFAULT('');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de MaiorDiagonalEd na tabela PessoaReceituario");
            UpdateAutomaticUI.updateLog();

            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'PessoaReceituario' AND COLUMN_NAME = 'MaiorDiagonalEd')
                            BEGIN
                                ALTER TABLE PessoaReceituario ADD MaiorDiagonalEd VARCHAR(30) NOT NULL DEFAULT('');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Ponte na tabela PessoaReceituario");
            UpdateAutomaticUI.updateLog();

            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'PessoaReceituario' AND COLUMN_NAME = 'Ponte')
                            BEGIN
                                ALTER TABLE PessoaReceituario ADD Ponte VARCHAR(30) NOT NULL DEFAULT('');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de ArmacaoDetalhe na tabela PessoaReceituario");
            UpdateAutomaticUI.updateLog();

            // VARCHAR(MAX) removes the 30-character limit, so this column and LenteDetalhe can
            // hold long free text.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'PessoaReceituario' AND COLUMN_NAME = 'ArmacaoDetalhe')
                            BEGIN
                                ALTER TABLE PessoaReceituario ADD ArmacaoDetalhe VARCHAR(MAX) NOT NULL DEFAULT('');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de LenteDetalhe na tabela PessoaReceituario");
            UpdateAutomaticUI.updateLog();

            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'PessoaReceituario' AND COLUMN_NAME = 'LenteDetalhe')
                            BEGIN
                                ALTER TABLE PessoaReceituario ADD LenteDetalhe VARCHAR(MAX) NOT NULL DEFAULT('');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de EsfPerto na tabela PessoaReceituarioDetalhes");
            UpdateAutomaticUI.updateLog();

            // These two new detail columns use names that differ from the renamed targets CilLonge
            // and EsfLonge, so adding them cannot collide with the renames that follow.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'PessoaReceituarioDetalhes' AND COLUMN_NAME = 'EsfPerto')
                            BEGIN
                                ALTER TABLE PessoaReceituarioDetalhes ADD EsfPerto VARCHAR(30) NOT NULL DEFAULT('');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de CilPerto na tabela PessoaReceituarioDetalhes");
            UpdateAutomaticUI.updateLog();

            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'PessoaReceituarioDetalhes' AND COLUMN_NAME = 'CilPerto')
                            BEGIN
                                ALTER TABLE PessoaReceituarioDetalhes ADD CilPerto VARCHAR(30) NOT NULL DEFAULT('');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);

            // The log line covers both renames that follow.
            UpdateAutomaticUI.logHistory.Add("          > Renomeando os campos Cil e Esf PessoaReceituarioDetalhes");
            UpdateAutomaticUI.updateLog();

            // These calls go through renameColumn instead of runCommandDB, and no
            // INFORMATION_SCHEMA guard is written in this method. After both calls,
            // PessoaReceituarioDetalhes has Longe and Perto variants of Cil and Esf.
            BLL.AtualizaBancoBLL.renameColumn("PessoaReceituarioDetalhes", "Cil", "CilLonge");
            BLL.AtualizaBancoBLL.renameColumn("PessoaReceituarioDetalhes", "Esf", "EsfLonge");
        }

        /// <summary>
        /// Creates the FuncionarioSetor table, then adds FuncionarioSetor__Ide to Funcionario. The
        /// table is created first so that it exists before any Funcionario row refers to it.
        /// </summary>
        public static void upVersion437()
        {
            string command = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de FuncionarioSetor");
            UpdateAutomaticUI.updateLog();

            // The guard asks COLUMNS for any row with this table name, which is true as soon as
            // the table exists. In the table, Id is an IDENTITY starting at 1 and stepping by 1,
            // marked UNIQUE CLUSTERED, so rows are stored in Id order. Ide is the NONCLUSTERED
            // primary key.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'FuncionarioSetor')
                        BEGIN
                           CREATE TABLE FuncionarioSetor (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo INT NOT NULL,
                                Nome VARCHAR(50) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL
                                CONSTRAINT[PK_Ide_FuncionarioSetor] PRIMARY KEY NONCLUSTERED
                                   ([Ide] ASC)
                                    WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY])
                                    ON[PRIMARY]
                        END";

            // The CREATE runs as a single batch, so either the whole table is created or none of
            // it is.
            BLL.AtualizaBancoBLL.runCommandDB(command);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de FuncionarioSetor__Ide na tabela Funcionario");
            UpdateAutomaticUI.updateLog();

            // No foreign key is declared from this column to FuncionarioSetor, so the database
            // does not enforce the link.
            command = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'FuncionarioSetor__Ide')
                            BEGIN
                                ALTER TABLE Funcionario ADD FuncionarioSetor__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(command);
        }

        /// <summary>
        /// Adds a BIT Pix column to AdministradoraCartao with a default of 0.
        /// </summary>
        public static void upVersion436()
        {

            string command = string.Empty;

            // This is the only method in the file whose SQL step also carries an inline comment.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Pix na table de Administradora Cartao");
            UpdateAutomaticUI.updateLog();

            //Adicionando campo Pix na tabela AdministradoraCartao
            command = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'AdministradoraCartao'
                            AND COLUMN_NAME = 'Pix')
                        BEGIN
                            ALTER TABLE AdministradoraCartao ADD Pix BIT NOT NULL DEFAULT(0);
                        END";

            // Existing AdministradoraCartao rows get Pix = 0 because of the NOT NULL DEFAULT(0)
            // clause.
            BLL.AtualizaBancoBLL.runCommandDB(command);
        }
    }
}
