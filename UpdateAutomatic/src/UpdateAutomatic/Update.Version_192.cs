/*
 * Brings an existing SQL Server database up to the schema level this step targets. It creates the
 * event table, renames a tax class table and two columns, adds columns to Movimento_Produto and
 * Classe_Imposto_Operacao, widens percentage columns to DECIMAL(18,4), and inserts web service
 * rows. Each step puts a guarded T-SQL batch into one reused string and passes it to
 * BLL.AtualizaBancoBLL.runCommandDB, so a step that is already done is skipped when the update
 * runs again. Before some groups of steps, a message is appended to UpdateAutomaticUI.logHistory
 * and updateLog is called, so the visible log shows progress between groups. The steps run in a
 * fixed order because later ones depend on renames made by earlier ones.
 */
using System.Windows;
using UpdateAutomatic;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Runs every schema step in sequence on the calling thread and returns nothing. Each batch
        /// checks the catalog or the data before it changes anything, so calling this on a database
        /// that is partly or fully updated only applies what is missing. Keep the order: the table
        /// rename must come before any statement that names Classe_Imposto_Operacao, and the column
        /// renames must come before the ALTER COLUMN steps that use the new names.
        /// </summary>
        public static void upVersion192()
        {
            // One buffer is reused for every batch and overwritten before each call, so every
            // runCommandDB call sees only the script built just above it.
            string script = string.Empty;
            // The entry is added to the shared history list first, and updateLog is called next to
            // show it. Without the second call the message would sit in the list and not be
            // displayed before the slow DDL runs.
            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Enventos da NFe");
            UpdateAutomaticUI.updateLog();
            // The table is treated as present if INFORMATION_SCHEMA.COLUMNS has any row for its
            // name. Every table has at least one column, so this works as a table-exists test
            // without checking a column name. Ide is the primary key through a nonclustered index.
            // The clustered index is the UNIQUE constraint on the IDENTITY column Id, so rows are
            // stored in insert order while other tables can refer to rows by GUID. Status defaults
            // to 0 when an insert leaves it out.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Movimento_NFe_Evento')
                        BEGIN
                           CREATE TABLE Movimento_NFe_Evento(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Movimento__Ide UNIQUEIDENTIFIER NOT NULL,
                                Data DATETIME NOT NULL,
                                Chave_Acesso VARCHAR(44) NOT NULL,
                                Lote VARCHAR(15) NOT NULL,
                                Ambiente INT NOT NULL,
                                Tipo_Evento VARCHAR(6) NOT NULL,
                                Nome_Evento VARCHAR(60) NOT NULL,
                                Num_Seq_Evento INT NOT NULL,
                                Data_Evento VARCHAR(30) NOT NULL,
                                Protocolo VARCHAR(15) NOT NULL,
                                XML_Envio VARCHAR(MAX) NOT NULL,
                                XML_Resposta VARCHAR(MAX) NOT NULL,
                                Data_Alteracao DATETIME NOT NULL,
                                Status INT NOT NULL DEFAULT(0),
                                CONSTRAINT [PK_Ide_Movimento_NFe_Evento] PRIMARY KEY NONCLUSTERED
                                    (
                                        [Ide] ASC
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                    ) ON [PRIMARY]
                        END";
            // The same runner is used for every batch in this method. The script builds its own
            // existence check, so nothing here reads a result back.
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // This rename must run before every later step that names Classe_Imposto_Operacao
            // directly. If it did not, those ALTER and sp_rename statements would point at a table
            // name that does not exist yet on databases that still use the plural name.
            UpdateAutomaticUI.logHistory.Add("          > Renomeando tabela de classe de imposto para as operações");
            UpdateAutomaticUI.updateLog();
            // The check only looks for the old name. On a second run the old name is gone and the
            // rename is skipped. If both names ever existed together, sp_rename would fail because
            // the target name is taken.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Classes_Imposto_Operacoes') 
                            BEGIN
                                exec sp_rename 'Classes_Imposto_Operacoes', 'Classe_Imposto_Operacao'
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // The group of ADD COLUMN batches below all follow one pattern. Each checks TABLE_NAME
            // plus COLUMN_NAME, so every column is added independently, and a database missing
            // only some of them gets exactly those.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos de impostos no movimento");
            UpdateAutomaticUI.updateLog();
            // A NOT NULL column can only be added to a table that already has rows if it has a
            // default. SQL Server fills the existing rows with that default, so here every old row
            // gets an empty string.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'IPI_CST')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD IPI_CST VARCHAR(2) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Same pattern as the batch above: adds a two-character code column that starts as an
            // empty string on existing rows.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'PIS_CST')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD PIS_CST VARCHAR(2) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'COFINS_CST')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD COFINS_CST VARCHAR(2) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // DECIMAL(18,4) keeps four decimal places and fourteen integer digits. For example,
            // 1.65 is stored as 1.6500, and 0 is written into every existing row.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'PIS_Perc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD PIS_Perc DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'COFINS_Perc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD COFINS_Perc DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Integer code columns like this one start at 0 on existing rows. This is also the
            // value a later insert gets when it leaves the column out.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Origem_Mercadoria')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Origem_Mercadoria INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Unlike the two-character code columns above, this one is three characters wide, so
            // it holds a different code length.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'CSOSN')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD CSOSN VARCHAR(3) NOT NULL DEFAULT('')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // The next two batches add matching integer columns, one without and one with the ST
            // suffix. Each is guarded on its own, so one can exist without the other.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'modBC')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD modBC INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'modBCST')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD modBCST INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // The reduction percentages use four decimal places, like the other percentage columns
            // this method creates or widens.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'pRedBC')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD pRedBC DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'pRedBCST')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD pRedBCST DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Money-style amounts here use DECIMAL(18,2), two decimal places, unlike the
            // four-place percentage columns. A value of 10.555 would be stored rounded to two
            // places.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'vICMSDeson')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD vICMSDeson DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'motDesICMS')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD motDesICMS INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'vICMSOp')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD vICMSOp DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'pDif')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD pDif DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'vICMSDif')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD vICMSDif DECIMAL(18,2) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
            // ICMS_BC_MVA is a new column, separate from ICMS_BCST_MVA, which is produced by a
            // rename further down. The two names differ, so adding this one first causes no clash
            // with the rename.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'ICMS_BC_MVA')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD ICMS_BC_MVA DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // The renames below must run before the ALTER COLUMN steps near the end, which refer
            // to the new names ICMS_CST and ICMS_BCST_MVA.
            UpdateAutomaticUI.logHistory.Add("          > Alterando coluna ICMS_CST na tabela Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // sp_rename with a 'Table.Column' argument renames a column in place and keeps its
            // data and type. The EXISTS check on the old name makes a second run a no-op, because
            // the old name is gone after the first run.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Produto' 
                        AND (COLUMN_NAME = 'ICMS_ST'))
                        BEGIN
                            EXEC sp_rename 'Movimento_Produto.ICMS_ST', 'ICMS_CST';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
            // After this rename, the later ALTER COLUMN on Movimento_Produto.ICMS_BCST_MVA finds
            // the column under its new name.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Produto' 
                        AND (COLUMN_NAME = 'ICMS_MVA'))
                        BEGIN
                            EXEC sp_rename 'Movimento_Produto.ICMS_MVA', 'ICMS_BCST_MVA';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
            // The check accepts either table name, but the rename names only
            // Classe_Imposto_Operacao. It relies on the table rename near the top having already
            // run, so by this point the plural name no longer exists.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'ICMS_MVA'))
                        BEGIN
                            EXEC sp_rename 'Classe_Imposto_Operacao.ICMS_MVA', 'ICMS_BCST_MVA';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);


            // In each batch below, the guard looks in up to three table names and accepts two
            // spellings of the column. The column is added only if none of those combinations
            // exists, and it is always added to Classe_Imposto_Operacao.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos novos na classe de imposto");
            UpdateAutomaticUI.updateLog();
            // Example: if Classe_Imposto_Operacao already has a column named TipoBc, the NOT
            // EXISTS check is false and Tipo_BC is not added. If no matching name is found,
            // Tipo_BC is added with 0 in every existing row.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'Tipo_BC' OR COLUMN_NAME = 'TipoBc'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD Tipo_BC INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'Tipo_BC_ST' OR COLUMN_NAME = 'TipoBcSt'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD Tipo_BC_ST INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Same guarded add for a four-place percentage column, which starts at 0 on existing
            // rows.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'ICMS_Perc_Red_BC' OR COLUMN_NAME = 'IcmsPercRedBc'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD ICMS_Perc_Red_BC DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'ICMS_Perc_Red_BC_ST' OR COLUMN_NAME = 'IcmsPercRedBcSt'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD ICMS_Perc_Red_BC_ST DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'ICMS_Perc_Deson' OR COLUMN_NAME = 'IcmsPercDeson'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD ICMS_Perc_Deson DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
            // Integer reason code on the tax class. It starts at 0 like the other integer code
            // columns this method adds.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'Motivo_Desonerado' OR COLUMN_NAME = 'MotivoDesonerado'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD Motivo_Desonerado INT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'ICMS_Perc_Diferido' OR COLUMN_NAME = 'IcmsPercDiferido'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD ICMS_Perc_Diferido DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // This name matches the column added to Movimento_Produto earlier, so both tables
            // carry it with the same DECIMAL(18,4) type.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classes_Imposto_Operacoes' OR TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND (COLUMN_NAME = 'ICMS_BC_MVA' OR COLUMN_NAME = 'IcmsBcMva'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD ICMS_BC_MVA DECIMAL(18,4) NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);


            // The batches below change the type of columns that already exist. The guard checks
            // only Classe_Imposto_Operacao, so they rely on the earlier table rename.
            UpdateAutomaticUI.logHistory.Add("          > Ajustando campos de percentual na classe de imposto");
            UpdateAutomaticUI.updateLog();
            // ALTER COLUMN rewrites the type and nullability together, so NOT NULL has to be
            // restated or the column would become nullable. The change fails if any existing row
            // holds NULL. Values with more than four decimal places are rounded, so 2.12345
            // becomes 2.1235.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'ICMS_Perc' OR COLUMN_NAME = 'IcmsPerc'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN ICMS_Perc DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'ICMS_Perc_ST' OR COLUMN_NAME = 'IcmsPercSt'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN ICMS_Perc_ST DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Targets the column name produced by the ICMS_MVA rename earlier in this method. If
            // that rename had not run, this guard would find no match and the widening would be
            // skipped.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'ICMS_BCST_MVA' OR COLUMN_NAME = 'IcmsBcstMva'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN ICMS_BCST_MVA DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Same widening to DECIMAL(18,4) NOT NULL; it needs every existing value to be
            // non-null and to have no more than fourteen integer digits.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'Imp_Fiscal_Perc' OR COLUMN_NAME = 'ImpFiscalPerc'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN Imp_Fiscal_Perc DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'PIS_Perc' OR COLUMN_NAME = 'PisPerc'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN PIS_Perc DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'PIS_Perc_ST' OR COLUMN_NAME = 'PisPercSt'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN PIS_Perc_ST DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'COFINS_Perc' OR COLUMN_NAME = 'CofinsPerc'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN COFINS_Perc DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'COFINS_Perc_ST' OR COLUMN_NAME = 'CofinsPercSt'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN COFINS_Perc_ST DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'Perc_Cred_ICMS' OR COLUMN_NAME = 'PercCredIcms'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN Perc_Cred_ICMS DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'IPI_Perc' OR COLUMN_NAME = 'IpiPerc'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN IPI_Perc DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Last of the tax class widenings. Each one is guarded and run on its own, so a column
            // missing on one database does not stop the others.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao')
                            AND (COLUMN_NAME = 'ICMS_Perc_ST_Ret' OR COLUMN_NAME = 'IcmsPercStRet'))
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ALTER COLUMN ICMS_Perc_ST_Ret DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);


            // Widens existing percentage columns on Movimento_Produto to the same DECIMAL(18,4)
            // type used on the tax class. These guards check only the single exact column name.
            UpdateAutomaticUI.logHistory.Add("          > Ajustando campos de percentual nos produtos do movimento");
            UpdateAutomaticUI.updateLog();
            // Restating NOT NULL keeps the column non-nullable after the type change. Existing
            // rows with NULL here would make the statement fail.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Perc_Cred_ICMS')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN Perc_Cred_ICMS DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // This depends on the ICMS_MVA to ICMS_BCST_MVA rename on Movimento_Produto earlier.
            // On a database that never had either name, the guard is false and nothing happens.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'ICMS_BCST_MVA')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN ICMS_BCST_MVA DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'ICMS_Perc_ST')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN ICMS_Perc_ST DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // The UF-destination and interstate percentage columns below are widened only if they
            // already exist. This method does not create them.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'pFCBUFDest')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN pFCBUFDest DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'pICMSUFDest')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN pICMSUFDest DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'pICMSInter')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN pICMSInter DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'pICMSInterPart')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN pICMSInterPart DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'ICMS_Perc_ST_Ret')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN ICMS_Perc_ST_Ret DECIMAL(18,4) NOT NULL                        
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // The inserts below add configuration rows instead of schema changes. Each is guarded
            // on the data, not on the catalog.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando webservice AN para recepção evento");
            UpdateAutomaticUI.updateLog();
            // The duplicate check uses UF, Ambiente, Versao and Servico but not URL. A row that
            // already exists for this key is left untouched even if its URL differs. Versao is
            // compared as a number, so 4.00 also matches a stored 4. Data_Alteracao is set to a
            // fixed literal date, and Ide gets a new GUID from NEWID() for each insert.
            script = @"IF NOT EXISTS(SELECT * FROM NFe_WebServices
                        WHERE UF = 'AN' AND Ambiente = 1 AND Versao = 4.00 AND Servico = 'RecepcaoEvento')
                        BEGIN
                            INSERT INTO NFe_WebServices(UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES
                               ('AN', 1, 'https://www.nfe.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx', 'RecepcaoEvento', 4.00, '1900-1-1', NEWID())
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Same guarded insert for the DownloadNFe service at version 1.00. It is a separate
            // key from the RecepcaoEvento row above, so both rows can exist for the same UF and
            // Ambiente.
            script = @"IF NOT EXISTS(SELECT * FROM NFe_WebServices
                        WHERE UF = 'AN' AND Ambiente = 1 AND Versao = 1.00 AND Servico = 'DownloadNFe')
                        BEGIN
                            INSERT INTO NFe_WebServices(UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES
                               ('AN', 1, 'https://www1.nfe.fazenda.gov.br/NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx', 'DownloadNFe', 1.00, '1900-1-1', NEWID())
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Repeats the RecepcaoEvento insert for Ambiente 2. Ambiente is part of the key, so
            // this row does not collide with the Ambiente 1 row.
            script = @"IF NOT EXISTS(SELECT * FROM NFe_WebServices
                        WHERE UF = 'AN' AND Ambiente = 2 AND Versao = 4.00 AND Servico = 'RecepcaoEvento')
                        BEGIN
                            INSERT INTO NFe_WebServices(UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES
                               ('AN', 2, 'https://hom.nfe.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx', 'RecepcaoEvento', 4.00, '1900-1-1', NEWID())
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Last step: the DownloadNFe row for Ambiente 2. Together with the three rows above
            // it, it makes up the four UF 'AN' entries this method ensures exist, one for each
            // service and Ambiente pair.
            script = @"IF NOT EXISTS(SELECT * FROM NFe_WebServices
                        WHERE UF = 'AN' AND Ambiente = 2 AND Versao = 1.00 AND Servico = 'DownloadNFe')
                        BEGIN
                            INSERT INTO NFe_WebServices(UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) VALUES
                               ('AN', 2, 'https://hom.nfe.fazenda.gov.br/NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx', 'DownloadNFe', 1.00, '1900-1-1', NEWID())
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

        }
    }
}
