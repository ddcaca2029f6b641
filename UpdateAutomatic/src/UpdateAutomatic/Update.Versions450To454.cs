/*
 * Applies the schema changes for database versions 450 through 454, one static method per version,
 * on a SQL Server database. Each method adds a log line and refreshes the UI log before each step,
 * then sends a T-SQL batch or a column, key or rename request through BLL.AtualizaBancoBLL. Most
 * batches check INFORMATION_SCHEMA first, so a table or column that already exists is left alone.
 * Within a method the steps depend on each other's order: a column must exist and be filled before
 * a key is built on it or a later update writes to it.
 */
using System.Data.SqlClient;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Creates the TipoJornadaTrabalho and JornadaTrabalho tables, links Funcionario to
        /// JornadaTrabalho through a new Ide column, and then drops three hour columns from
        /// Funcionario. Nothing in this method copies the values of HoraMes, HoraSemana or HoraDia
        /// anywhere before they are dropped.
        /// </summary>
        public static void upVersion454()
        {
            string sql = string.Empty;

            // The message is added and shown before the command runs, so the last logged line
            // names the step that was in progress if a later call throws.
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela TipoJornadaTrabalho");
            UpdateAutomaticUI.updateLog();

            // Filtering INFORMATION_SCHEMA.COLUMNS on TABLE_NAME alone returns rows as soon as any
            // table or view with that name has columns, so the CREATE runs only when no such
            // object exists. Ide is a nonclustered primary key, and the identity column Id carries
            // the unique clustered index, so the physical row order follows Id and not Ide.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'TipoJornadaTrabalho')
                        BEGIN
                           CREATE TABLE TipoJornadaTrabalho (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo INT NOT NULL,
                                Tipo INT NOT NULL,
                                Descricao VARCHAR(50) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_TipoJornadaTrabalho] PRIMARY KEY NONCLUSTERED ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela JornadaTrabalho");
            UpdateAutomaticUI.updateLog();

            // Every weekday from Domingo to Sabado gets the same six columns: entry, exit, break
            // start and break end as DATETIME, plus two DECIMAL(9,2) totals. That makes 7 × 6 = 42
            // weekday columns. They are all NOT NULL with no defaults, so every insert must supply
            // every one of them. DECIMAL(9,2) keeps two decimals and at most seven integer digits,
            // so a total tops out at 9999999.99.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'JornadaTrabalho')
                        BEGIN
                           CREATE TABLE JornadaTrabalho (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo INT NOT NULL,
                                Descricao VARCHAR(100) NOT NULL,

                                EntradaDomingo DATETIME NOT NULL,
                                SaidaDomingo DATETIME NOT NULL,
                                IntervaloInicioDomingo DATETIME NOT NULL,
                                IntervaloFimDomingo DATETIME NOT NULL,
                                TotalHorasDomingo DECIMAL(9,2) NOT NULL,
                                TotalIntervaloDomingo DECIMAL(9,2) NOT NULL,

                                EntradaSegunda DATETIME NOT NULL,
                                SaidaSegunda DATETIME NOT NULL,
                                IntervaloInicioSegunda DATETIME NOT NULL,
                                IntervaloFimSegunda DATETIME NOT NULL,
                                TotalHorasSegunda DECIMAL(9,2) NOT NULL,
                                TotalIntervaloSegunda DECIMAL(9,2) NOT NULL,

                                EntradaTerca DATETIME NOT NULL,
                                SaidaTerca DATETIME NOT NULL,
                                IntervaloInicioTerca DATETIME NOT NULL,
                                IntervaloFimTerca DATETIME NOT NULL,
                                TotalHorasTerca DECIMAL(9,2) NOT NULL,
                                TotalIntervaloTerca DECIMAL(9,2) NOT NULL,

                                EntradaQuarta DATETIME NOT NULL,
                                SaidaQuarta DATETIME NOT NULL,
                                IntervaloInicioQuarta DATETIME NOT NULL,
                                IntervaloFimQuarta DATETIME NOT NULL,
                                TotalHorasQuarta DECIMAL(9,2) NOT NULL,
                                TotalIntervaloQuarta DECIMAL(9,2) NOT NULL,

                                EntradaQuinta DATETIME NOT NULL,
                                SaidaQuinta DATETIME NOT NULL,
                                IntervaloInicioQuinta DATETIME NOT NULL,
                                IntervaloFimQuinta DATETIME NOT NULL,
                                TotalHorasQuinta DECIMAL(9,2) NOT NULL,
                                TotalIntervaloQuinta DECIMAL(9,2) NOT NULL,

                                EntradaSexta DATETIME NOT NULL,
                                SaidaSexta DATETIME NOT NULL,
                                IntervaloInicioSexta DATETIME NOT NULL,
                                IntervaloFimSexta DATETIME NOT NULL,
                                TotalHorasSexta DECIMAL(9,2) NOT NULL,
                                TotalIntervaloSexta DECIMAL(9,2) NOT NULL,

                                EntradaSabado DATETIME NOT NULL,
                                SaidaSabado DATETIME NOT NULL,
                                IntervaloInicioSabado DATETIME NOT NULL,
                                IntervaloFimSabado DATETIME NOT NULL,
                                TotalHorasSabado DECIMAL(9,2) NOT NULL,
                                TotalIntervaloSabado DECIMAL(9,2) NOT NULL,

                                Periodicidade INT NOT NULL,
                                TipoIntervalo INT NOT NULL,
                                
                                JornadaTipo__Ide UNIQUEIDENTIFIER NOT NULL,

                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,

                                CONSTRAINT [PK_Ide_JornadaTrabalho] PRIMARY KEY NONCLUSTERED ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo JornadaTrabalho__Ide na tabela Funcionario");
            UpdateAutomaticUI.updateLog();

            // The column is NOT NULL, so the DEFAULT is what lets the ALTER succeed on a table
            // that already has rows: SQL Server fills the existing rows with the default. Checking
            // COLUMN_NAME as well as TABLE_NAME makes a second run skip the ALTER.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                           WHERE TABLE_NAME = 'Funcionario' AND COLUMN_NAME = 'JornadaTrabalho__Ide')
                        BEGIN
                            ALTER TABLE Funcionario ADD JornadaTrabalho__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo HoraMes da tabela Funcionario");
            UpdateAutomaticUI.updateLog();

            // The dropColumn calls come after the new JornadaTrabalho__Ide column is added, and
            // each call names one table and one column.
            BLL.AtualizaBancoBLL.dropColumn("Funcionario", "HoraMes");

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo HoraSemana da tabela Funcionario");
            UpdateAutomaticUI.updateLog();

            BLL.AtualizaBancoBLL.dropColumn("Funcionario", "HoraSemana");

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo HoraDia da tabela Funcionario");
            UpdateAutomaticUI.updateLog();

            BLL.AtualizaBancoBLL.dropColumn("Funcionario", "HoraDia");
        }

        /// <summary>
        /// Creates the HorarioFuncionamento table if no object by that name exists.
        /// </summary>
        public static void upVersion453()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de HorarioFuncionamento");
            UpdateAutomaticUI.updateLog();

            // No constraint covers Filial__Codigo together with DiaSemana, so the database itself
            // accepts several rows for the same pair. All columns are NOT NULL without defaults,
            // so inserts must supply each one.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'HorarioFuncionamento')
                        BEGIN
                           CREATE TABLE HorarioFuncionamento (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Filial__Codigo INT NOT NULL,
                                DiaSemana INT NOT NULL,
                                HorarioAbertura DATETIME NOT NULL,
                                HorarioFechamento DATETIME NOT NULL,
                                Modulo INT NOT NULL,
                                Status INT NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                CONSTRAINT [PK_Ide_HorarioFuncionamento] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds Status and DataAlteracao columns to the ClasseImposto tables and renames and drops
        /// legacy ClasseImpostoOperacao columns. It moves ClasseImpostoOperacaoUf and ClasseImposto
        /// to an Ide primary key with an Id clustered identity. It then repoints
        /// ClasseImpostoOperacao, Cst and Produto from the old integer code to ClasseImposto.Ide.
        /// The code-to-Ide backfills only work after ClasseImposto.Ide has been filled, so the
        /// steps must stay in this order.
        /// </summary>
        public static void upVersion452()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de IcmsStSomaTotal na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // The BIT flag is added as NOT NULL with DEFAULT(0), so existing rows come out as 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'IcmsStSomaTotal')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IcmsStSomaTotal BIT NOT NULL DEFAULT(0);
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Status na tabela ClasseImposto");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'ClasseImposto' AND COLUMN_NAME = 'Status')
                            BEGIN
                                ALTER TABLE ClasseImposto ADD Status INT NOT NULL DEFAULT(0);
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DataAlteracao na tabela ClasseImpostoOperacaoUf");
            UpdateAutomaticUI.updateLog();

            // Existing rows get 1900-1-1 as DataAlteracao. This column must exist before the Ide
            // backfill further down, because that UPDATE also sets
            // ClasseImpostoOperacaoUf.DataAlteracao.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'ClasseImpostoOperacaoUf' AND COLUMN_NAME = 'DataAlteracao')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacaoUf ADD DataAlteracao DATETIME NOT NULL DEFAULT('1900-1-1');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Status na tabela ClasseImpostoOperacaoUf");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'ClasseImpostoOperacaoUf' AND COLUMN_NAME = 'Status')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacaoUf ADD Status INT NOT NULL DEFAULT(0);
                            END"; 
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Renomeando os campos ClasseImpostoOperacao CFOP para Cfop__Codigo");
            UpdateAutomaticUI.updateLog();

            // The renames run before any later statement in this method that might use the new
            // names.
            BLL.AtualizaBancoBLL.renameColumn("ClasseImpostoOperacao", "CFOP", "Cfop__Codigo");

            UpdateAutomaticUI.logHistory.Add("          > Renomeando os campos ClasseImpostoOperacaoUf UF para Uf");
            UpdateAutomaticUI.updateLog();

            BLL.AtualizaBancoBLL.renameColumn("ClasseImpostoOperacaoUf", "UF", "Uf");

            UpdateAutomaticUI.logHistory.Add("          > Removendo os campos ClasseImpostoOperacao ImpFiscalTipo");
            UpdateAutomaticUI.updateLog();

            // ImpFiscalTipo and ImpFiscalPerc are each dropped through their own dropColumn call,
            // one column at a time.
            BLL.AtualizaBancoBLL.dropColumn("ClasseImpostoOperacao", "ImpFiscalTipo");

            UpdateAutomaticUI.logHistory.Add("          > Removendo os campos ClasseImpostoOperacao ImpFiscalPerc");
            UpdateAutomaticUI.updateLog();

            BLL.AtualizaBancoBLL.dropColumn("ClasseImpostoOperacao", "ImpFiscalPerc");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Status na tabela ClasseImpostoOperacao");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'ClasseImpostoOperacao' AND COLUMN_NAME = 'Status')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD Status INT NOT NULL DEFAULT(0);
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de DataAlteracao na tabela ClasseImpostoOperacao");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                               WHERE TABLE_NAME = 'ClasseImpostoOperacao' AND COLUMN_NAME = 'DataAlteracao')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD DataAlteracao DATETIME NOT NULL DEFAULT('1900-1-1');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Ide na tabela ClasseImpostoOperacaoUf");
            UpdateAutomaticUI.updateLog();

            // Ide is added NOT NULL with a constant default, so every existing row first receives
            // the same value. A primary key cannot be built on it until the next batch gives each
            // row its own value.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ClasseImpostoOperacaoUf' AND COLUMN_NAME = 'Ide')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacaoUf ADD Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // The UPDATE is wrapped in EXEC because T-SQL compiles a whole batch before running
            // it. A direct reference to a missing column would fail even inside a false IF, while
            // EXEC delays that check until the column is known to exist. Only rows still holding
            // the default value are touched, so a rerun keeps the Ide values already assigned. For
            // example, three old rows that all share the default each get a distinct NEWID(), and
            // the primary key below can then be created.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ClasseImpostoOperacaoUf' AND COLUMN_NAME = 'Ide')
                        BEGIN
                            EXEC ('UPDATE ClasseImpostoOperacaoUf SET Ide = NEWID(), DataAlteracao = GETDATE() WHERE Ide = CAST(0x0 AS UNIQUEIDENTIFIER)')
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
            
            // A table can have only one primary key, so any key reported on ClasseImposto__Ide or
            // on Uf is dropped before the Ide key is added.
            if(BLL.AtualizaBancoBLL.HasPrimaryKey("ClasseImpostoOperacaoUf", "ClasseImpostoOperacao__Ide"))
                BLL.AtualizaBancoBLL.dropPrimaryKey("ClasseImpostoOperacaoUf", "ClasseImpostoOperacao__Ide");

            if (BLL.AtualizaBancoBLL.HasPrimaryKey("ClasseImpostoOperacaoUf", "Uf"))
                BLL.AtualizaBancoBLL.dropPrimaryKey("ClasseImpostoOperacaoUf", "Uf");

            // The key is added only when none of the three columns reports a primary key. After
            // the drops above, this usually means Ide has none yet. The check also stops a rerun
            // from adding PK_Ide_ClasseImpostoOperacaoUf a second time.
            if (!BLL.AtualizaBancoBLL.HasPrimaryKey("ClasseImpostoOperacaoUf", "Uf")
                    && !BLL.AtualizaBancoBLL.HasPrimaryKey("ClasseImpostoOperacaoUf", "ClasseImpostoOperacao__Ide")
                    && !BLL.AtualizaBancoBLL.HasPrimaryKey("ClasseImpostoOperacaoUf", "Ide"))
            {
                sql = @"ALTER TABLE ClasseImpostoOperacaoUf ADD CONSTRAINT PK_Ide_ClasseImpostoOperacaoUf PRIMARY KEY NONCLUSTERED (Ide)";
                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Id na tabela ClasseImpostoOperacaoUf");
            UpdateAutomaticUI.updateLog();

            // Adding an IDENTITY(1,1) column to a table that already has rows numbers those rows
            // as it is added, starting at 1. The UNIQUE CLUSTERED index is built on it at the same
            // time.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ClasseImpostoOperacaoUf' AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacaoUf ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Ide na tabela ClasseImposto");
            UpdateAutomaticUI.updateLog();

            // This repeats the add, fill and re-key sequence for ClasseImposto. Its Ide must be
            // unique and filled before the code-to-Ide backfills below read ClasseImposto.Ide.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ClasseImposto' AND COLUMN_NAME = 'Ide')
                        BEGIN
                            ALTER TABLE ClasseImposto ADD Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // This UPDATE also sets ClasseImposto.DataAlteracao, a column this method does not
            // add, so it must already exist on ClasseImposto.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ClasseImposto' AND COLUMN_NAME = 'Ide')
                        BEGIN
                            EXEC ('UPDATE ClasseImposto SET Ide = NEWID(), DataAlteracao = GETDATE() WHERE Ide = CAST(0x0 AS UNIQUEIDENTIFIER)')
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // The old key on Codigo is dropped first, because the table can hold only one primary
            // key. The following check then adds PK_Ide_ClasseImposto only if neither Codigo nor
            // Ide has a key.
            if (BLL.AtualizaBancoBLL.HasPrimaryKey("ClasseImposto", "Codigo"))
                BLL.AtualizaBancoBLL.dropPrimaryKey("ClasseImposto", "Codigo");

            if (!BLL.AtualizaBancoBLL.HasPrimaryKey("ClasseImposto", "Codigo") && !BLL.AtualizaBancoBLL.HasPrimaryKey("ClasseImposto", "Ide"))
            {
                sql = @"ALTER TABLE ClasseImposto ADD CONSTRAINT PK_Ide_ClasseImposto PRIMARY KEY NONCLUSTERED (Ide)";
                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Id na tabela ClasseImposto");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ClasseImposto' AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE ClasseImposto ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo ClasseImposto__Ide na tabela ClasseImpostoOperacao");
            UpdateAutomaticUI.updateLog();

            // The new reference column is added NOT NULL with a constant default, so existing rows
            // get that default until the backfill below replaces it.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ClasseImpostoOperacao' AND COLUMN_NAME = 'ClasseImposto__Ide')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD ClasseImposto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // valExists receives a COUNT of matching INFORMATION_SCHEMA rows, and its result
            // decides whether to backfill. Without that gate, the UPDATE would reference
            // ClasseImposto__Codigo after an earlier run had already dropped it.
            sql = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'ClasseImposto__Codigo'";

            if (BLL.AtualizaBancoBLL.valExists(sql))
            {
                // Each operation row takes the Ide of the ClasseImposto row whose Codigo equals
                // its old ClasseImposto__Codigo. Only rows whose ClasseImposto__Ide still equals
                // CAST(0x0 AS UNIQUEIDENTIFIER) are changed. For example, an operation row with
                // code 5 gets the Ide of the ClasseImposto row with Codigo 5. A row whose code
                // matches no ClasseImposto row keeps the marker value.
                sql = @"UPDATE ClasseImpostoOperacao SET ClasseImposto__Ide = ClasseImposto.Ide FROM ClasseImposto, ClasseImpostoOperacao
                                    WHERE ClasseImposto.Codigo = ClasseImpostoOperacao.ClasseImposto__Codigo AND ClasseImpostoOperacao.ClasseImposto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";

                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo ClasseImposto__Codigo na tabela ClasseImpostoOperacao");
            UpdateAutomaticUI.updateLog();

            // The old code column is dropped only when valExists, given the count of rows still
            // holding the marker value, lets the first branch run. Otherwise the column stays, so
            // the codes of unmatched rows are still there.
            sql = @"SELECT ISNULL(COUNT(ClasseImposto__Ide), 0) FROM ClasseImpostoOperacao WHERE ClasseImpostoOperacao.ClasseImposto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";

            if(!BLL.AtualizaBancoBLL.valExists(sql))
                BLL.AtualizaBancoBLL.dropColumn("ClasseImpostoOperacao", "ClasseImposto__Codigo");
            else
            {
                // This second path repeats the backfill and the marker count. If rows are still
                // unmatched afterwards, ClasseImposto__Codigo is kept and a later run tries again.
                sql = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'ClasseImposto__Codigo'";

                if (BLL.AtualizaBancoBLL.valExists(sql))
                {
                    sql = @"UPDATE ClasseImpostoOperacao SET ClasseImposto__Ide = ClasseImposto.Ide FROM ClasseImposto, ClasseImpostoOperacao
                                        WHERE ClasseImposto.Codigo = ClasseImpostoOperacao.ClasseImposto__Codigo AND ClasseImpostoOperacao.ClasseImposto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";

                    BLL.AtualizaBancoBLL.runCommandDB(sql);
                }

                sql = @"SELECT ISNULL(COUNT(ClasseImposto__Ide), 0) FROM ClasseImpostoOperacao WHERE ClasseImpostoOperacao.ClasseImposto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";

                if (!BLL.AtualizaBancoBLL.valExists(sql))
                    BLL.AtualizaBancoBLL.dropColumn("ClasseImpostoOperacao", "ClasseImposto__Codigo");
            }

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo ClasseImposto__Ide na tabela Cst");
            UpdateAutomaticUI.updateLog();

            // This repeats the add-and-backfill step for Cst, with the join again on
            // ClasseImposto.Codigo.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Cst' AND COLUMN_NAME = 'ClasseImposto__Ide')
                            BEGIN
                                ALTER TABLE Cst ADD ClasseImposto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cst'
                            AND COLUMN_NAME = 'ClasseImposto__Codigo'";

            if (BLL.AtualizaBancoBLL.valExists(sql))
            {
                sql = @"UPDATE Cst SET ClasseImposto__Ide = ClasseImposto.Ide FROM ClasseImposto, Cst
                                    WHERE ClasseImposto.Codigo = Cst.ClasseImposto__Codigo AND Cst.ClasseImposto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";

                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo ClasseImposto__Codigo na tabela Cst");
            UpdateAutomaticUI.updateLog();

            // Here dropColumn is called whether or not the backfill above ran and whatever rows
            // still hold the marker value.
            BLL.AtualizaBancoBLL.dropColumn("Cst", "ClasseImposto__Codigo");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo ClasseImposto__Ide na tabela Produto");
            UpdateAutomaticUI.updateLog();

            // Produto follows the same pattern, but its old code column is named Classe_Imposto
            // and not ClasseImposto__Codigo, so both the existence check and the join use that
            // name.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'ClasseImposto__Ide')
                            BEGIN
                                ALTER TABLE Produto ADD ClasseImposto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto'
                            AND COLUMN_NAME = 'Classe_Imposto'";

            if (BLL.AtualizaBancoBLL.valExists(sql))
            {
                sql = @"UPDATE Produto SET ClasseImposto__Ide = ClasseImposto.Ide FROM ClasseImposto, Produto
                                    WHERE ClasseImposto.Codigo = Produto.Classe_Imposto AND Produto.ClasseImposto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";

                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo Classe_Imposto na tabela Produto");
            UpdateAutomaticUI.updateLog();

            // As with ClasseImpostoOperacao, Classe_Imposto is dropped only after the marker-value
            // count lets it through. Otherwise the backfill is tried once more before a second
            // count decides.
            sql = @"SELECT ISNULL(COUNT(ClasseImposto__Ide), 0) FROM Produto WHERE Produto.ClasseImposto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";

            if(!BLL.AtualizaBancoBLL.valExists(sql))
                BLL.AtualizaBancoBLL.dropColumn("Produto", "Classe_Imposto");
            else
            {
                sql = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'Classe_Imposto'";

                if (BLL.AtualizaBancoBLL.valExists(sql))
                {
                    sql = @"UPDATE Produto SET ClasseImposto__Ide = ClasseImposto.Ide FROM ClasseImposto, Produto
                                        WHERE ClasseImposto.Codigo = Produto.Classe_Imposto AND Produto.ClasseImposto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";

                    BLL.AtualizaBancoBLL.runCommandDB(sql);
                }

                sql = @"SELECT ISNULL(COUNT(ClasseImposto__Ide), 0) FROM Produto WHERE Produto.ClasseImposto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";

                if (!BLL.AtualizaBancoBLL.valExists(sql))
                    BLL.AtualizaBancoBLL.dropColumn("Produto", "Classe_Imposto");
            }
        }

        /// <summary>
        /// Adds the ResumoTotalTaxaEntrega flag to Caixas. Existing rows get 0 from DEFAULT(0), and
        /// the COLUMN_NAME check makes a rerun skip the ALTER.
        /// </summary>
        public static void upVersion451()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando o campo de ResumoTotalTaxaEntrega na tabela Caixas");
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Caixas' AND COLUMN_NAME = 'ResumoTotalTaxaEntrega')
                        BEGIN
                            ALTER TABLE Caixas ADD ResumoTotalTaxaEntrega BIT NOT NULL DEFAULT(0);
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Creates the FilialSocio table if no object by that name exists. It uses the same Ide and
        /// Id key layout as the other tables created in this file.
        /// </summary>
        public static void upVersion450()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de FilialSocio");
            UpdateAutomaticUI.updateLog();

            // Every column is NOT NULL and none has a default. An insert must therefore supply all
            // of them, including the date columns Exclusao and ProcuradorRgEmissao and every
            // Procurador text field. The DECIMAL(18,2) money and percentage columns keep two
            // decimals.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'FilialSocio')
                        BEGIN
                           CREATE TABLE FilialSocio (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Filial__Codigo INT NOT NULL,
                                Pessoa__Ide UNIQUEIDENTIFIER NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                TipoSocio INT NOT NULL,
                                Administrador BIT NOT NULL, 
                                ResponsavelCnpj BIT NOT NULL,
                                PercentualCapital DECIMAL(18,2) NOT NULL,
                                ValorCapital DECIMAL(18,2) NOT NULL,
                                ValorProLabore DECIMAL(18,2) NOT NULL,
                                Entrada DATETIME NOT NULL,
                                Exclusao DATETIME NOT NULL,
                                ProcuradorNome VARCHAR(50) NOT NULL,
                                ProcuradorFisicaJuridica INT NOT NULL,
                                ProcuradorTipoIE VARCHAR(1) NOT NULL,
                                ProcuradorCpfCnpj VARCHAR(20) NOT NULL,
                                ProcuradorRgIe VARCHAR(20) NOT NULL,
                                ProcuradorRgOrgaoExpeditor VARCHAR(15) NOT NULL,
                                ProcuradorRgUfExpeditor VARCHAR(2) NOT NULL,
                                ProcuradorRgEmissao DATETIME NOT NULL,
                                CONSTRAINT[PK_Ide_FilialSocio] PRIMARY KEY NONCLUSTERED
                                   ([Ide] ASC)
                                    WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY])
                                    ON[PRIMARY]
                        END";

            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

    }
}
