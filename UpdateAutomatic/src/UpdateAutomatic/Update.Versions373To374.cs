/*
 * Brings an existing SQL Server schema up by two levels, running guarded DDL statements one at a
 * time through AtualizaBancoBLL.runCommandDB. upVersion374 adds columns to Filial, Operacao,
 * Movimento, Movimento_NFe, Produto, ClasseImpostoOperacao and Movimento_Produto, and widens one
 * existing column. upVersion373 adds a single column to Caixas. Before each table's batch, a line
 * goes into the shared UpdateAutomaticUI.logHistory list and updateLog is called. Every statement
 * first checks INFORMATION_SCHEMA.COLUMNS, so either method can run again over a database it
 * already changed without trying to add a column twice.
 */
using System.Data.Entity;
using System.Windows;
using System.Data.SqlClient;
using Microsoft.Win32;
using BLL;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Takes no input and returns nothing: its only effects are the log entries and the schema
        /// changes. No statement here reads a column that another one adds, so the groups could be
        /// reordered. Keep each log line ahead of the statements it announces, so that if a call
        /// throws, the last logged line names the group that was being applied.
        /// </summary>
        public static void upVersion374()
        {
            // Reused scratch buffer: each block overwrites it with the next statement, and the
            // previous text is not read again once runCommandDB has received it.
            string sql = string.Empty;

            // Every progress message starts with the same run of spaces and a '>' so they line up
            // as sub-steps. In every group of this file, the Add into the shared list is followed
            // straight away by an updateLog call.
            UpdateAutomaticUI.logHistory.Add("          > Criando campos para NFS-e na tabela Filial");
            UpdateAutomaticUI.updateLog();

            //Campos para NFSe na tabela Filial
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial' 
                            AND COLUMN_NAME = 'NfseUsuario')
                            BEGIN
                                ALTER TABLE Filial ADD NfseUsuario VARCHAR(20) NOT NULL DEFAULT('');
                            END";
            // The guard matches on table name and column name alone. Once NfseUsuario exists with
            // any type or length, the ALTER is skipped, so editing its definition here would not
            // reach databases that already ran this step. Because the column is NOT NULL, the
            // DEFAULT is what lets SQL Server add it to a table that already has rows: each
            // existing Filial row receives the default value.
            AtualizaBancoBLL.runCommandDB(sql);

            // NfseSenha is VARCHAR(50), so a value longer than 50 characters does not fit. Like
            // the other Filial columns, it gets its own guarded statement rather than sharing one
            // ALTER.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial' 
                            AND COLUMN_NAME = 'NfseSenha')
                            BEGIN
                                ALTER TABLE Filial ADD NfseSenha VARCHAR(50) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // NfseIdCertificado is plain text of up to 50 characters, not a UNIQUEIDENTIFIER like
            // the GUID columns added to Movimento and Movimento_NFe further down.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial' 
                            AND COLUMN_NAME = 'NfseIdCertificado')
                            BEGIN
                                ALTER TABLE Filial ADD NfseIdCertificado VARCHAR(50) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // NfseRpsSerie allows up to 15 characters and is created with the same NOT NULL plus
            // DEFAULT shape as the two text columns before it.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial' 
                            AND COLUMN_NAME = 'NfseRpsSerie')
                            BEGIN
                                ALTER TABLE Filial ADD NfseRpsSerie VARCHAR(15) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // NfseRpsNumero and the NfseRpsLote column that follows are INT, so they hold values
            // up to 2,147,483,647. Every Filial row that exists when this runs starts with 0 in
            // both, taken from DEFAULT(0).
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial' 
                            AND COLUMN_NAME = 'NfseRpsNumero')
                            BEGIN
                                ALTER TABLE Filial ADD NfseRpsNumero INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial' 
                            AND COLUMN_NAME = 'NfseRpsLote')
                            BEGIN
                                ALTER TABLE Filial ADD NfseRpsLote INT NOT NULL DEFAULT(0);
                            END";
            // The six Filial columns are added by six separate guarded statements instead of one
            // ALTER with a column list. If some of them exist and others don't, for example after
            // an earlier run stopped halfway, the next run adds only the ones still missing.
            AtualizaBancoBLL.runCommandDB(sql);

            //adicionando campos referentes a NFS-e na tabela operacao
            UpdateAutomaticUI.logHistory.Add("          > Incluindo campos de NFS-e na tabela Operacao");
            // The Operacao group adds two BIT flags, CalculaISS and PermiteEmitirNFSe. Because
            // both are NOT NULL DEFAULT (0), every existing Operacao row has both flags at 0 until
            // something writes 1.
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'CalculaISS')
                        BEGIN
                            ALTER TABLE Operacao ADD CalculaISS BIT NOT NULL DEFAULT (0);
                        END";
            // Once this call returns, CalculaISS exists, and the guard above will skip it on every
            // later run.
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'PermiteEmitirNFSe')
                        BEGIN
                            ALTER TABLE Operacao ADD PermiteEmitirNFSe BIT NOT NULL DEFAULT (0);
                        END";
            // Same guarded pattern as CalculaISS. The two flags don't depend on each other, so
            // either may exist without the other after a partial run.
            AtualizaBancoBLL.runCommandDB(sql);

            //incluindo campo NFSeIdentificador na tabela movimento
            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo NFSeIdentificador na tabela Movimento");
            // Movimento gets two UNIQUEIDENTIFIER columns in separate groups, each with its own
            // log line. Both are NOT NULL with a constant default, so every existing Movimento row
            // receives that same constant, not a freshly generated GUID per row.
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'NFSeIdentificador')
                        BEGIN
                            ALTER TABLE Movimento ADD NFSeIdentificador UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            // After this call NFSeIdentificador exists. Only GUID values can be stored in it,
            // because of its UNIQUEIDENTIFIER type.
            AtualizaBancoBLL.runCommandDB(sql);

            //incluindo campo CidadePrestacao__Ide na tabela Movimento
            UpdateAutomaticUI.logHistory.Add("          > Criando campos para CidadePrestacao__Ide na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // The double underscore is part of the column name. It has to be spelled the same way
            // in the guard and in the ALTER, or the guard would look for a different column than
            // the one it adds.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'CidadePrestacao__Ide') 
                            BEGIN
                                ALTER TABLE Movimento ADD CidadePrestacao__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                            END";
            // CidadePrestacao__Ide takes the same constant GUID default as NFSeIdentificador, so
            // existing rows hold identical values in both columns right after this runs.
            AtualizaBancoBLL.runCommandDB(sql);

            //adicionando nova coluna referente a nfse na tabela Movimento_NFe
            UpdateAutomaticUI.logHistory.Add("          > Criando campos para NFS-e na tabela Movimento_NFe");
            // Movimento_NFe gets six columns: one GUID, three text columns and two integers, each
            // guarded on its own.
            UpdateAutomaticUI.updateLog();

            // NfseProtocolo is a UNIQUEIDENTIFIER and accepts only GUID values. The NfseId column
            // added next is free text of up to 50 characters.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe' 
                            AND COLUMN_NAME = 'NfseProtocolo')
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD NfseProtocolo UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe' 
                            AND COLUMN_NAME = 'NfseId')
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD NfseId VARCHAR(50) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // RpsTipo and the RpsSerie column after it both allow 10 characters and default
            // existing rows to the same declared constant.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe' 
                            AND COLUMN_NAME = 'RpsTipo')
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD RpsTipo VARCHAR(10) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe' 
                            AND COLUMN_NAME = 'RpsSerie')
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD RpsSerie VARCHAR(10) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // RpsLote and the RpsNumero column after it are INT NOT NULL DEFAULT(0), the same
            // shape used for the NfseRps counters on Filial.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe' 
                            AND COLUMN_NAME = 'RpsLote')
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD RpsLote INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe' 
                            AND COLUMN_NAME = 'RpsNumero')
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD RpsNumero INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

           //Alterar tamanho coluna protocolo_cancelamento para 50 na tabela Movimento_NFe
            UpdateAutomaticUI.logHistory.Add("          > Aumentando tamanho da coluna Protocolo_Cancelamento da tabela Movimento_NFe");
            UpdateAutomaticUI.updateLog();

            // This step changes an existing column rather than adding one, so its guard is IF
            // EXISTS and it also checks CHARACTER_MAXIMUM_LENGTH = 20. A column sized 20 is
            // widened to 50. On the next run the length reads 50 and the block is skipped. A
            // column of any other size, such as 30, or a missing column, is left as it is. NOT
            // NULL is restated because ALTER COLUMN replaces the column's nullability, and under
            // SQL Server's usual defaults leaving it out would make the column nullable.
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_NFe' AND COLUMN_NAME = 'Protocolo_Cancelamento' AND CHARACTER_MAXIMUM_LENGTH = 20)
                        BEGIN
                            ALTER TABLE Movimento_NFe ALTER COLUMN Protocolo_Cancelamento VARCHAR(50) NOT NULL
                        END";
            // Widening a VARCHAR keeps the text already stored, so no data copy is needed around
            // this call.
            AtualizaBancoBLL.runCommandDB(sql);

            //Campos para ISS na tabela Produto
            UpdateAutomaticUI.logHistory.Add("          > Criando campos para ISS na tabela Produto");
            // Produto gets three text columns: two limited to 20 characters and one without a
            // fixed limit.
            UpdateAutomaticUI.updateLog();

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto' 
                            AND COLUMN_NAME = 'IssCodTributacao')
                            BEGIN
                                ALTER TABLE Produto ADD IssCodTributacao VARCHAR(20) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // IssCnae has the same VARCHAR(20) NOT NULL shape as IssCodTributacao just above.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto' 
                            AND COLUMN_NAME = 'IssCnae')
                            BEGIN
                                ALTER TABLE Produto ADD IssCnae VARCHAR(20) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // NomeServico is VARCHAR(MAX), so unlike the VARCHAR(n) columns here it is not capped
            // at a fixed length. The NOT NULL default still gives existing Produto rows a value.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto' 
                            AND COLUMN_NAME = 'NomeServico')
                            BEGIN
                                ALTER TABLE Produto ADD NomeServico VARCHAR(MAX) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            //Campos para ISS na tabela ClasseImpostoOperacao
            UpdateAutomaticUI.logHistory.Add("          > Criando campos para ISS na tabela ClasseImpostoOperacao");
            // ClasseImpostoOperacao gets fourteen columns. IssCst, IssExigibilidade, IssRetido,
            // IssProcessoSuspensao, IssCodigoDeducao and IssDeducao reappear later in
            // Movimento_Produto with identical types. Each of IssPis through IssOutras appears
            // there as a Perc and Valor pair instead.
            UpdateAutomaticUI.updateLog();

            // IssCst is an INT defaulting to 0, and the Movimento_Produto column of the same name
            // uses the same type.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssCst')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssCst INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssExigibilidade')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssExigibilidade INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // IssRetido is a BIT, so it holds only 0 or 1, and existing rows start at 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssRetido')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssRetido BIT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // DECIMAL(18,2) keeps two decimal places and up to 16 digits before the point. A value
            // of 5.125 is stored as 5.13, and 9999999999999999.99 is the largest that fits.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssAliquota')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssAliquota DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // IssProcessoSuspensao is text of up to 20 characters, matching the column of the same
            // name added to Movimento_Produto.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssProcessoSuspensao')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssProcessoSuspensao VARCHAR(20) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // IssCodigoDeducao is an INT, while the IssDeducao column that follows is VARCHAR(50),
            // so the two are kept in separate columns of different types.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssCodigoDeducao')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssCodigoDeducao INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssDeducao')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssDeducao VARCHAR(50) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // IssPis through IssOutras are seven DECIMAL(18,2) blocks with the same shape. To add
            // another, copy one block and change the column name in both the guard and the ALTER.
            // If the two names differ, the guard never finds the added column, and the next run
            // tries the ADD again and fails with a duplicate column name.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssPis')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssPis DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssCofins')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssCofins DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssInss')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssInss DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssIr')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssIr DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssCsll')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssCsll DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssCpp')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssCpp DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao' 
                            AND COLUMN_NAME = 'IssOutras')
                            BEGIN
                                ALTER TABLE ClasseImpostoOperacao ADD IssOutras DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            // Last ClasseImpostoOperacao column. The table now has all fourteen columns, whichever
            // of them existed before this call.
            AtualizaBancoBLL.runCommandDB(sql);


            //Campos para ISS na tabela Movimento_Produto
            UpdateAutomaticUI.logHistory.Add("          > Criando campos para ISS na tabela Movimento_Produto");
            // Movimento_Produto gets twenty-two columns: the six shared with
            // ClasseImpostoOperacao, IssPerc and IssValor, then seven Perc columns and seven Valor
            // columns.
            UpdateAutomaticUI.updateLog();
            // Same name and INT type as ClasseImpostoOperacao.IssCst, so a value read from one can
            // be written to the other without conversion.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssCst')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssCst INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssExigibilidade')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssExigibilidade INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssRetido')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssRetido BIT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // IssPerc and the IssValor column after it are DECIMAL(18,2). A rate given as 2.555 is
            // stored as 2.56, and one given as 2.5 reads back as 2.50.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssPerc')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssPerc DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssValor')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssValor DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssProcessoSuspensao')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssProcessoSuspensao VARCHAR(20) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssCodigoDeducao')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssCodigoDeducao INT NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssDeducao')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssDeducao VARCHAR(50) NOT NULL DEFAULT('');
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The seven Perc columns run from IssPisPerc to IssOutrasPerc in the same order as
            // IssPis to IssOutras on ClasseImpostoOperacao. All are DECIMAL(18,2) defaulting to 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssPisPerc')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssPisPerc DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssCofinsPerc')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssCofinsPerc DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssInssPerc')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssInssPerc DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssIrPerc')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssIrPerc DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssCsllPerc')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssCsllPerc DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssCppPerc')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssCppPerc DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssOutrasPerc')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssOutrasPerc DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            // The seven Valor columns follow in that same order, with the same DECIMAL(18,2) type
            // and default, so each tax has one Perc and one Valor column in this table.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssPisValor')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssPisValor DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssCofinsValor')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssCofinsValor DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssInssValor')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssInssValor DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssIrValor')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssIrValor DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssCsllValor')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssCsllValor DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssCppValor')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssCppValor DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'IssOutrasValor')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD IssOutrasValor DECIMAL(18,2) NOT NULL DEFAULT(0);
                            END";
            // Last statement of the method. It returns no status, so what it reports is only what
            // the log lines above recorded before each group.
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Adds one BIT column to Caixas with the same guard, so running this method twice still
        /// creates the column only once. It shares no state with upVersion374 beyond the log list.
        /// </summary>
        public static void upVersion373()
        {
            // Set once and passed straight to runCommandDB. There is only one statement here.
            string sql = string.Empty;
            //adicionando coluna CaixaPadraoBridge para preenchimento do caixa padrao do bridge
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo CaixaPadraoBridge na tabela Caixas");
            // The Caixas message is logged before the statement, as in every group of
            // upVersion374.
            UpdateAutomaticUI.updateLog();
            // CaixaPadraoBridge is BIT NOT NULL DEFAULT (0), so every existing Caixas row gets 0
            // and no row has the flag set until something writes 1.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas'
                            AND COLUMN_NAME = 'CaixaPadraoBridge')
                        BEGIN
                            ALTER TABLE Caixas ADD CaixaPadraoBridge BIT NOT NULL DEFAULT (0);
                        END";
            // After this call the column exists, and any later run skips the ALTER because of the
            // guard.
            AtualizaBancoBLL.runCommandDB(sql);
        }
    }
}
