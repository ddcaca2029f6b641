/*
 * Upgrades a SQL Server schema for versions 260 through 264, with one static method of the partial
 * Update class per version. Each method builds T-SQL in a local string and hands it to
 * BLL.AtualizaBancoBLL.runCommandDB. Most statements sit behind an INFORMATION_SCHEMA or
 * sys.indexes existence check, so on a repeated run those steps are skipped. Progress messages are
 * appended to the shared UpdateAutomaticUI.logHistory list, each followed by updateLog.
 * upVersion263 renames tables to ContaBancaria, ContaBancariaCarteira and ContaBancariaMov, and
 * upVersion264 alters ContaBancariaMov by that new name, so 263's changes must be in place before
 * 264 runs.
 */
namespace UpdateAutomatic
{
    public partial class Update
    {
        // FUNÇÃO CHAMADA QUANDO A VERSÃO É A 264
        public static void upVersion264()
        {
            // VARIAVEL PARA COLOCAR OS COMANDOS SQL
            string sql = string.Empty;


            // ADICIONANDO CAMPOS NA TABELA DE CONTA BANCARIA
            UpdateAutomaticUI.logHistory.Add(" > Adicionando campos na table de Conta Bancaria");
            // updateLog follows every logHistory.Add in this file, so each newly appended message
            // is passed on before the schema statements it announces start running.
            UpdateAutomaticUI.updateLog();

            // CAMPO OFXDATA
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'OfxData')
                        BEGIN
                            ALTER TABLE ContaBancariaMov ADD OfxData DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00');
                        END";
            // Each ADD in this method is wrapped in an INFORMATION_SCHEMA.COLUMNS check on table
            // and column name, so a second run finds the column and skips it instead of failing on
            // a duplicate column. The NOT NULL columns carry a DEFAULT so that rows already in
            // ContaBancariaMov get a value when the column is added; here every existing row gets
            // 1900-01-01 00:00:00 as its OfxData.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // CAMPO OFXVALOR
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'OfxValor')
                        BEGIN
                            ALTER TABLE ContaBancariaMov ADD OfxValor DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            // DECIMAL(18,2) keeps 16 digits before the point and 2 after, so a value such as
            // 1234.567 is stored as 1234.57; existing rows receive 0.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // CAMPO OFXMEMO
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'OfxMemo')
                        BEGIN
                            ALTER TABLE ContaBancariaMov ADD OfxMemo VARCHAR(255) NOT NULL DEFAULT '';
                        END";
            // Existing rows get an empty string, which lets the column be NOT NULL on a populated
            // table; text longer than 255 characters does not fit.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // CAMPO OFXCHECKNUM
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'OfxCheckNum')
                        BEGIN
                            ALTER TABLE ContaBancariaMov ADD OfxCheckNum VARCHAR(255) NOT NULL DEFAULT '';
                        END";
            // The existence check and the ALTER must name the same column, here OfxCheckNum; if
            // the two names drifted apart, the check would never find the added column and every
            // later run would try to add it again.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // CAMPO OFXTRANSACTIONID
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'OfxTransactionId')
                        BEGIN
                            ALTER TABLE ContaBancariaMov ADD OfxTransactionId VARCHAR(255) NOT NULL DEFAULT '';
                        END";
            // Like the other Ofx text columns, OfxTransactionId defaults to an empty string rather
            // than NULL, so code reading rows that existed before this column must treat an empty
            // string as no value.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // CAMPO OFXREFERENCENUMBER
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'OfxReferenceNumber')
                        BEGIN
                            ALTER TABLE ContaBancariaMov ADD OfxReferenceNumber VARCHAR(255) NOT NULL DEFAULT '';
                        END";
            // The guard tests the column name only, so an existing OfxReferenceNumber of a
            // different type or length is left as it is.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // CAMPO OFXSIC
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'OfxSic')
                        BEGIN
                            ALTER TABLE ContaBancariaMov ADD OfxSic VARCHAR(255) NOT NULL DEFAULT '';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // CAMPO OFXPAYEEID
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'OfxPayeeId')
                        BEGIN
                            ALTER TABLE ContaBancariaMov ADD OfxPayeeId VARCHAR(255) NOT NULL DEFAULT '';
                        END";
            // OfxPayeeId completes the Ofx text columns, all VARCHAR(255) NOT NULL with an
            // empty-string default.
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            // CAMPO IMPORTADO
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'Importado')
                        BEGIN
                            ALTER TABLE ContaBancariaMov ADD Importado BIT NOT NULL DEFAULT 0;
                        END";
            // Importado is a BIT flag; with DEFAULT 0, every row present before this update reads
            // as 0.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // ALTERAÇÃO TAMANHO CAMPO DESCRICAO TABELA CONTA BANCARIA
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'ContaBancariaMov' AND COLUMN_NAME = 'Descricao' AND CHARACTER_MAXIMUM_LENGTH = 100)
                        BEGIN
                            ALTER TABLE ContaBancariaMov ALTER COLUMN Descricao VARCHAR(255) NOT NULL
                        END";
            // The widening runs only when Descricao is exactly 100 characters wide, so a column
            // already at 255, or at any other length, is left alone and the statement can run
            // again without effect. Going from VARCHAR(100) to VARCHAR(255) keeps the stored text,
            // and ALTER COLUMN restates NOT NULL because leaving it out would make the column
            // nullable.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // ALTERAÇÃO TAMANHO CAMPO REFERENCIA TABELA CONTA BANCARIA
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'ContaBancariaMov' AND COLUMN_NAME = 'Referencia' AND CHARACTER_MAXIMUM_LENGTH = 30)
                        BEGIN
                            ALTER TABLE ContaBancariaMov ALTER COLUMN Referencia VARCHAR(255) NOT NULL
                        END";
            // Same exact-length guard, here matching only a Referencia column that is 30
            // characters wide.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // ALTERAÇÃO TAMANHO CAMPO TRANSACTIONID TABELA CONTA BANCARIA
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'ContaBancariaMov' AND COLUMN_NAME = 'TransactionID' AND CHARACTER_MAXIMUM_LENGTH = 50)
                        BEGIN
                            ALTER TABLE ContaBancariaMov ALTER COLUMN TransactionID VARCHAR(255) NOT NULL
                        END";
            // TransactionID is widened only from exactly 50 characters; it is a different column
            // from the OfxTransactionId added above.
            BLL.AtualizaBancoBLL.runCommandDB(sql);


        }

        // FUNÇÃO CHAMADA QUANDO A VERSÃO É A 263
        public static void upVersion263()
        {
            // VARIAVEL PARA COLOCAR OS COMANDOS SQL
            string sql = string.Empty;


            // CONTA CORRENTE PARA CONTA BANCARIA
            UpdateAutomaticUI.logHistory.Add("          > Renomeando tabela de Conta Corrente para Conta Bancaria");
            // The steps run in a fixed order: each table is renamed first, then its columns are
            // renamed under the new table name, then its keys are rebuilt. Every later call
            // therefore names the table by its new name.
            UpdateAutomaticUI.updateLog();

            // RENOMEANDO TABELA DE CONTA CORRENTE PARA CONTA BANCARIA
            BLL.AtualizaBancoBLL.renameTable("Conta_Corrente", "ContaBancaria");

            // RENOMEANDO COLUNAS DE CONTA CORRENTE PARA CONTA BANCARIA
            UpdateAutomaticUI.logHistory.Add("          > Renomeando campos Conta Bancaria");
            // These column renames pass the already renamed table name ContaBancaria, so they
            // depend on the renameTable call above having taken effect.
            UpdateAutomaticUI.updateLog();
            // Each renameColumn call takes the table, the current column name and the new name;
            // here the underscore is dropped, so Banco_Digito becomes BancoDigito.
            BLL.AtualizaBancoBLL.renameColumn("ContaBancaria", "Banco_Digito", "BancoDigito");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancaria", "Agencia_Digito", "AgenciaDigito");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancaria", "Conta_Digito", "ContaDigito");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancaria", "Data_Alteracao", "DataAlteracao");

            // ALTERANDO INDEX PARA CONTA BANCARIA
            UpdateAutomaticUI.logHistory.Add("          > Criando index para Conta Bancaria");
            // A table can hold only one clustered index. The clustered primary key on Ide must
            // therefore be dropped and rebuilt as NONCLUSTERED before the unique clustered
            // constraint on Id below can be created.
            UpdateAutomaticUI.updateLog();
            // SE TIVER CHAVE PRIMARIA, EXCUIR, E CRIAR NOVA CHAVE NO CAMPO IDE
            if (BLL.AtualizaBancoBLL.hasPrimaryKeyClustered("ContaBancaria"))
            {
                // DELECTAR A CHAVE PRIMARIA
                BLL.AtualizaBancoBLL.dropPrimaryKey("ContaBancaria", "Ide");

                // ATUALIZA A CHAVE PARA NON CLUSTERED
                sql = @"ALTER TABLE ContaBancaria 
                            ADD CONSTRAINT PK_Ide_ContaBancaria
                            PRIMARY KEY NONCLUSTERED (Ide)";
                // The key is re-created under the fixed name PK_Ide_ContaBancaria; when
                // hasPrimaryKeyClustered returns false, the whole branch is skipped and the
                // existing key stays.
                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }
            // The Id check runs whether or not the key branch ran. IDENTITY(1,1) numbers existing
            // rows from 1 in steps of 1, so a table holding 3 rows gets Ids 1, 2 and 3 and the
            // next insert gets 4. UNIQUE CLUSTERED then makes Id the table's clustered index.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ContaBancaria'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE ContaBancaria ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            // CONTA CORRENTE CARTEIRA PARA CONTA BANCARIA CARTEIRA
            UpdateAutomaticUI.logHistory.Add("          > Renomeando tabela de Conta Corrente Carteira para Conta Bancaria Carteira");
            UpdateAutomaticUI.updateLog();
            // The same rename-then-columns sequence used for ContaBancaria is applied to the
            // carteira table.
            BLL.AtualizaBancoBLL.renameTable("Conta_Corrente_Carteira", "ContaBancariaCarteira");

            // RENOMEANDO COLUNAS DE CONTA CORRENTE CARTEIRA PARA CONTA BANCARIA CARTEIRA
            UpdateAutomaticUI.logHistory.Add("          > Renomeando campos Conta Bancaria Carteira");
            UpdateAutomaticUI.updateLog();
            // Conta_Corrente__Ide becomes ContaBancaria__Ide; the double underscore is kept and
            // only the old table-name part is replaced.
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Conta_Corrente__Ide", "ContaBancaria__Ide");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Carteira_Variacao", "CarteiraVariacao");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Carteira_Remessa", "CarteiraRemessa");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Cod_Transmissao", "CodTransmissao");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Convenio_Digito", "ConvenioDigito");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Ultima_Remessa", "UltimaRemessa");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Nosso_Numero", "NossoNumero");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Mensagem_Boleto1", "MensagemBoleto1");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Mensagem_Boleto2", "MensagemBoleto2");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Mensagem_Boleto3", "MensagemBoleto3");
            // Data_Alteracao exists in each of the three renamed tables and is renamed in each one
            // by a separate call.
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaCarteira", "Data_Alteracao", "DataAlteracao");

            // CONTA CORRENTE MOV PARA CONTA BANCARIA MOV
            UpdateAutomaticUI.logHistory.Add("          > Renomeando tabela de Conta Corrente Mov para Conta Bancaria Mov");
            UpdateAutomaticUI.updateLog();
            // ContaBancariaMov is the table that upVersion264 extends, so this rename must have
            // happened before those ALTER TABLE statements run.
            BLL.AtualizaBancoBLL.renameTable("Conta_Corrente_Mov", "ContaBancariaMov");

            // RENOMEANDO COLUNAS DE CONTA CORRENTE MOV PARA CONTA BANCARIA MOV
            UpdateAutomaticUI.logHistory.Add("          > Renomeando campos Conta Bancaria Carteira");
            UpdateAutomaticUI.updateLog();
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaMov", "Data_Alteracao", "DataAlteracao");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaMov", "Conta_Gerada_Vencimento", "ContaGeradaVencimento");
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaMov", "Conta_Gerada_Valor", "ContaGeradaValor");
            // This Conta_Corrente__Ide gets the same new name as the one in ContaBancariaCarteira,
            // so the column name stays the same in both tables.
            BLL.AtualizaBancoBLL.renameColumn("ContaBancariaMov", "Conta_Corrente__Ide", "ContaBancaria__Ide");

            // ALTERANDO INDEX PARA CONTA BANCARIA MOV
            UpdateAutomaticUI.logHistory.Add("          > Criando index para Conta Bancaria Mov");
            // The key swap repeats the ContaBancaria steps for ContaBancariaMov. It uses its own
            // constraint name, PK_Ide_ContaBancariaMov, because constraint names must be unique
            // within a schema.
            UpdateAutomaticUI.updateLog();
            // SE TIVER CHAVE PRIMARIA, EXCUIR, E CRIAR NOVA CHAVE NO CAMPO IDE
            if (BLL.AtualizaBancoBLL.hasPrimaryKeyClustered("ContaBancariaMov"))
            {
                // DELECTAR A CHAVE PRIMARIA
                BLL.AtualizaBancoBLL.dropPrimaryKey("ContaBancariaMov", "Ide");

                // ATUALIZA A CHAVE PARA NON CLUSTERED
                sql = @"ALTER TABLE ContaBancariaMov 
                            ADD CONSTRAINT PK_Ide_ContaBancariaMov
                            PRIMARY KEY NONCLUSTERED (Ide)";
                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }
            // As with ContaBancaria, existing movement rows receive sequential Id values, and Id
            // becomes the clustered index.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE ContaBancariaMov ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // CRIANDO CAMPO STATUS PARA CONTA MOV 
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ContaBancariaMov'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE ContaBancariaMov ADD Status INT NOT NULL DEFAULT 0
                        END";
            // Status is added as an INT defaulting to 0, so every movement row already present
            // starts at 0.
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            // OTIMIZAÇÃO NA TABELA DE CAIXA LINKS
            UpdateAutomaticUI.logHistory.Add("          > Otimizando Financeiro_Caixa_Link");
            UpdateAutomaticUI.updateLog();
            // Index names are unique only within a table, so the sys.indexes check matches both
            // the name and OBJECT_ID('Financeiro_Caixa_Link'). Without the object_id filter, an
            // index of the same name on another table would stop this one from being created.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_IdeFilho__FinanceiroCaixaLink' AND object_id = OBJECT_ID('Financeiro_Caixa_Link'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_IdeFilho__FinanceiroCaixaLink ON Financeiro_Caixa_Link (Ide_Filho)
                        END;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // A second, separate index covers Ide_Pai, so a lookup by either Ide_Filho or Ide_Pai
            // alone can seek on an index. A single composite index would only help searches on its
            // leading column.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_IdePai__FinanceiroCaixaLink' AND object_id = OBJECT_ID('Financeiro_Caixa_Link'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_IdePai__FinanceiroCaixaLink ON Financeiro_Caixa_Link (Ide_Pai)
                        END;";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

        }

        // FUNÇÃO CHAMADA QUANDO A VERSÃO É A 262
        public static void upVersion262()
        {
            // VARIAVEL PARA COLOCAR OS COMANDOS SQL
            string sql = string.Empty;

            // OTIMIZAÇÃO DE INDEX NA TABELA DE CIDADES
            UpdateAutomaticUI.logHistory.Add("          > Otimizando tabela de cidades");
            // upVersion262 applies the same clustered-key swap to Cidades before it adds an index,
            // the Ncm table and columns on Carga_Tributaria and CEST.
            UpdateAutomaticUI.updateLog();

            // SE TIVER CHAVE PRIMARIA, EXCUIR, E CRIAR NOVA CHAVE NO CAMPO IDE
            if (BLL.AtualizaBancoBLL.hasPrimaryKeyClustered("Cidades"))
            {
                // DELECTAR A CHAVE PRIMARIA
                BLL.AtualizaBancoBLL.dropPrimaryKey("Cidades", "Ide");

                // ATUALIZA A CHAVE PARA NON CLUSTERED
                sql = @"ALTER TABLE Cidades 
                            ADD CONSTRAINT PK_Ide_Cidades
                            PRIMARY KEY NONCLUSTERED (Ide)";
                // Same clustered-to-nonclustered swap as in upVersion263, here for Cidades with
                // the constraint PK_Ide_Cidades.
                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }
            // REMOVENDO CAMPO ORDEM DA TABELA CIDADES
            BLL.AtualizaBancoBLL.dropColumn("Cidades", "Ordem");
            // ADICIONNADO O CAMPO COMO SENDO CLUSTERED
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cidades'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Cidades ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            // The Ordem drop above runs on every call, whether or not the key branch ran. The Id
            // identity column is added only once because of the COLUMNS check.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // ADICIONADO INDEX PARA A TABELA DE CIDADES
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_CidadesComUf' AND object_id = OBJECT_ID('Cidades'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_CidadesComUf ON Cidades (UF,Cidade)
                        END;";
            // The composite index is ordered UF then Cidade. It serves searches by UF alone or by
            // UF and Cidade together, but a search by Cidade alone cannot seek on it.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // ADICIONAR A TABELA NCM
            UpdateAutomaticUI.logHistory.Add("          > Adicionando a tabela Ncm");
            UpdateAutomaticUI.updateLog();
            // COLUMNS is queried by table name only. This works as a table-existence check because
            // an existing Ncm table lists at least one column there.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Ncm')
                        BEGIN
                           CREATE TABLE Ncm(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo VARCHAR(15) NOT NULL,
                                Categoria VARCHAR(MAX) NOT NULL,
                                Descricao VARCHAR(MAX) NOT NULL,
                                InicioVigencia DATETIME NOT NULL,
                                FimVigencia DATETIME NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_Ncm] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            // Ncm gets the same key layout as the converted tables: Ide UNIQUEIDENTIFIER as the
            // nonclustered primary key and Id INT IDENTITY as the unique clustered index. Codigo
            // is limited to 15 characters, while Categoria and Descricao are VARCHAR(MAX).
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // CAMPOS NA TABELA CARGA TRIBUTARIA
            UpdateAutomaticUI.logHistory.Add("          > Incluindo campos da tabela de Carga Tributária");
            // Each Carga_Tributaria column below is added under its own existence check, so a
            // later run adds only the columns still missing.
            UpdateAutomaticUI.updateLog();
            // ALIQUOTA ESTADUAL
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Carga_Tributaria'
                            AND COLUMN_NAME = 'AliqEstadual')
                        BEGIN
                            ALTER TABLE Carga_Tributaria ADD AliqEstadual DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            // DECIMAL(18,2) rounds to two places, so a rate of 17.125 is stored as 17.13; existing
            // rows get 0 in both rate columns.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // ALIQUOTA MUNICIPAL
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Carga_Tributaria'
                            AND COLUMN_NAME = 'AliqMunicipal')
                        BEGIN
                            ALTER TABLE Carga_Tributaria ADD AliqMunicipal DECIMAL(18,2) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // ADICIONANDO CAMPOS EM CARGA TRIBUTARIA
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Carga_Tributaria'
                            AND COLUMN_NAME = 'InicioVigencia')
                        BEGIN
                            ALTER TABLE Carga_Tributaria ADD InicioVigencia DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00');
                        END";
            // Existing rows get 1900-01-01 00:00:00 in both InicioVigencia and FimVigencia, the
            // same default this file gives OfxData.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Carga_Tributaria'
                            AND COLUMN_NAME = 'FimVigencia')
                        BEGIN
                            ALTER TABLE Carga_Tributaria ADD FimVigencia DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Carga_Tributaria'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Carga_Tributaria ADD Status INT NOT NULL DEFAULT 0
                        END";
            // Status on Carga_Tributaria defaults to 0 for existing rows, as it does on
            // ContaBancariaMov and CEST.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // CAMPOS NA TABELA CEST
            UpdateAutomaticUI.logHistory.Add("          > Incluindo campos da tabela de Cest");
            UpdateAutomaticUI.updateLog();
            // STATUS
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'CEST'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE CEST ADD Status INT NOT NULL DEFAULT 0;
                        END";
            // The CEST check names the table in capitals. INFORMATION_SCHEMA comparisons follow
            // the database collation, so under a case-sensitive collation this name must match the
            // stored table name exactly.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

        }

        // FUNÇÃO CHAMADA QUANDO A VERSÃO É A 261
        public static void upVersion261()
        {
            // VARIAVEL PARA COLOCAR OS COMANDOS SQL
            string sql = string.Empty;

            // ADICIONANDO CAMPO FINALIDADE EM MOVIMENTO FINANCEIRO
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna Finalidade na tabela Movimento Financeiro");
            UpdateAutomaticUI.updateLog();
            // Finalidade defaults to 1, unlike the INT columns elsewhere in this file that default
            // to 0, so every movement that existed before the update gets Finalidade 1.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Financeiro'
                            AND COLUMN_NAME = 'Finalidade')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Finalidade INT NOT NULL DEFAULT 1
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }

        // FUNÇÃO CHAMADA QUANDO A VERSÃO É A 260
        public static void upVersion260()
        {
            // VARIAVEL PARA COLOCAR OS COMANDOS SQL
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campos do Responsável Técnico na tabela Filial");
            // Each Filial column is added under its own existence check, so a repeated run adds
            // only those still missing.
            UpdateAutomaticUI.updateLog();
            // CAMPOS PARA O RESPONSÁVEL TÉCNICO
            // TIPO
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ResponsavelTipo')
                        BEGIN
                            ALTER TABLE Filial ADD ResponsavelTipo INT NOT NULL DEFAULT 0;
                        END";
            // ResponsavelTipo is an INT, and existing Filial rows start at 0.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // CNPJ
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ResponsavelCnpj')
                        BEGIN
                            ALTER TABLE Filial ADD ResponsavelCnpj VARCHAR(14) NOT NULL DEFAULT '';
                        END";
            // VARCHAR(14) holds a CNPJ written as its 14 digits only; the same number with dots,
            // slash and dash would need 18 characters and would not fit.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // NOME
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ResponsavelNome')
                        BEGIN
                            ALTER TABLE Filial ADD ResponsavelNome VARCHAR(60) NOT NULL DEFAULT '';
                        END";
            // ResponsavelNome and ResponsavelEmail are both capped at 60 characters, with an empty
            // string for existing rows.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // EMAIL
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ResponsavelEmail')
                        BEGIN
                            ALTER TABLE Filial ADD ResponsavelEmail VARCHAR(60) NOT NULL DEFAULT '';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // FONE
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ResponsavelFone')
                        BEGIN
                            ALTER TABLE Filial ADD ResponsavelFone VARCHAR(14) NOT NULL DEFAULT '';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // ID CSRT
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ResponsavelIdCsrt')
                        BEGIN
                            ALTER TABLE Filial ADD ResponsavelIdCsrt INT NOT NULL DEFAULT 0;
                        END";
            // ResponsavelIdCsrt is an INT defaulting to 0, while the ResponsavelCsrt text added
            // next holds up to 36 characters and defaults to an empty string.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
            // CSRT
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ResponsavelCsrt')
                        BEGIN
                            ALTER TABLE Filial ADD ResponsavelCsrt VARCHAR(36) NOT NULL DEFAULT '';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
    }
}
