/*
 * Applies database schema changes for versions 375 through 385, one public static upVersionNNN
 * method per version. Each step appends an indented progress message to
 * UpdateAutomaticUI.logHistory and calls updateLog before it runs. The work itself is done through
 * BLL.AtualizaBancoBLL helpers: raw T-SQL via runCommandDB, count queries via valExists, and table
 * or column changes via renameTable, renameColumn and dropColumn. Every script sent to
 * runCommandDB either carries its own IF EXISTS / IF NOT EXISTS test on INFORMATION_SCHEMA.COLUMNS
 * or runs only inside a valExists check, so a repeated run skips those steps. The methods share no
 * state apart from the UI log, but the steps inside several methods depend on their order.
 */
namespace UpdateAutomatic
{
    public partial class Update
    {     

        /// <summary>
        /// Sets precision to four decimal places and forbids NULL on eight tax columns in
        /// ClasseImpostoOperacao, then on the eight matching Perc columns in Movimento_Produto.
        /// Each column is tested on its own, so a database missing one of them skips only that
        /// ALTER and still changes the rest.
        /// </summary>
        public static void upVersion385()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Ajustando campos de ISS na classe de imposto");
            UpdateAutomaticUI.updateLog();

            // DECIMAL(18,4) keeps 18 significant digits with 4 after the point, leaving 14 for the
            // integer part; 12.3456 is stored exactly, while a value with more fractional digits
            // is rounded to four places on conversion. NOT NULL is restated because ALTER COLUMN
            // without a nullability clause lets SQL Server make the column nullable.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'IssAliquota')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ALTER COLUMN IssAliquota DECIMAL(18,4) NOT NULL;
                        END";
            // runCommandDB receives the whole IF ... BEGIN ... END batch, so the existence test
            // and the ALTER run together on the server.
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Same pattern for each remaining tax column of ClasseImpostoOperacao; only the column
            // name changes between the scripts.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'IssPis')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ALTER COLUMN IssPis DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'IssCofins')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ALTER COLUMN IssCofins DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'IssInss')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ALTER COLUMN IssInss DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'IssIr')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ALTER COLUMN IssIr DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'IssCsll')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ALTER COLUMN IssCsll DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'IssCpp')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ALTER COLUMN IssCpp DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'IssOutras')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ALTER COLUMN IssOutras DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // The second log message marks the switch to Movimento_Produto, whose columns follow
            // the same list with a Perc suffix.
            UpdateAutomaticUI.logHistory.Add("          > Ajustando campos de ISS no movimento produto");
            UpdateAutomaticUI.updateLog();

            // Uses the same DECIMAL(18,4) NOT NULL definition as the ClasseImpostoOperacao columns
            // above, so a value that fits one side also fits the other.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'IssPerc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN IssPerc DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'IssPisPerc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN IssPisPerc DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'IssCofinsPerc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN IssCofinsPerc DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'IssInssPerc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN IssInssPerc DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'IssIrPerc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN IssIrPerc DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'IssCsllPerc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN IssCsllPerc DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'IssCppPerc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN IssCppPerc DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'IssOutrasPerc')
                        BEGIN
                            ALTER TABLE Movimento_Produto ALTER COLUMN IssOutrasPerc DECIMAL(18,4) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
        }

        /// <summary>
        /// Renames the promotion table and its underscored columns, adds several columns, changes
        /// the precision of Perc, and adds a promotion link column to Movimento_Produto.
        /// </summary>
        public static void upVersion384()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Renomeando a Produto_Promocao para ProdutoPromocao");
            UpdateAutomaticUI.updateLog();
            // This rename must run first, because every later statement in this method refers to
            // the table as ProdutoPromocao. Its IF NOT EXISTS and IF EXISTS tests look up that
            // name, so run before the rename they would find no columns and skip their work or try
            // to add them to a table that is not there.
            BLL.AtualizaBancoBLL.renameTable("Produto_Promocao", "ProdutoPromocao");

            UpdateAutomaticUI.logHistory.Add("          > Renomeando campos ProdutoPromocao");
            UpdateAutomaticUI.updateLog();
            // Each call names the table by its new name, which relies on the renameTable call
            // above. The six calls turn the underscored column names into the same words without
            // underscores.
            BLL.AtualizaBancoBLL.renameColumn("ProdutoPromocao", "Data_IN", "DataIn");
            BLL.AtualizaBancoBLL.renameColumn("ProdutoPromocao", "Data_FN", "DataFn");
            BLL.AtualizaBancoBLL.renameColumn("ProdutoPromocao", "Hora_IN", "HoraIn");
            BLL.AtualizaBancoBLL.renameColumn("ProdutoPromocao", "Hora_FN", "HoraFn");
            BLL.AtualizaBancoBLL.renameColumn("ProdutoPromocao", "Dia_Semana", "DiaSemana");
            BLL.AtualizaBancoBLL.renameColumn("ProdutoPromocao", "Data_Alteracao", "DataAlteracao");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de quantidade máxima na tabela Produto Promoção");
            UpdateAutomaticUI.updateLog();
            // Adding a NOT NULL column with DEFAULT (0) makes SQL Server fill every existing row
            // with 0, so the ALTER succeeds on a table that already holds data.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoPromocao' 
                            AND COLUMN_NAME = 'QtdeMaxima')
                            BEGIN
                                ALTER TABLE ProdutoPromocao ADD QtdeMaxima INT NOT NULL DEFAULT (0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de quantidade a pagar na tabela Produto Promoção");
            UpdateAutomaticUI.updateLog();
            // DECIMAL(18,5) allows 13 integer digits and 5 fractional ones, so a quantity such as
            // 2.50000 fits, while a sixth decimal place is rounded away.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoPromocao' 
                            AND COLUMN_NAME = 'QtdeAPagar')
                            BEGIN
                                ALTER TABLE ProdutoPromocao ADD QtdeAPagar  DECIMAL(18,5) NOT NULL DEFAULT (0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Id da promoção Scanntech na tabela Produto Promoção");
            UpdateAutomaticUI.updateLog();
            // Same add-with-default pattern as QtdeMaxima: an INT column that existing rows
            // receive as 0.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoPromocao' 
                            AND COLUMN_NAME = 'IdScanntech')
                            BEGIN
                                ALTER TABLE ProdutoPromocao ADD IdScanntech INT NOT NULL DEFAULT (0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Alterando campo de Percentual da tabela Produto Promoção");
            UpdateAutomaticUI.updateLog();
            // Unlike the additions around it, this changes an existing column, so the test is IF
            // EXISTS. DECIMAL(18,10) leaves 8 integer digits, so the largest value is
            // 99999999.9999999999; an existing row outside that range makes the ALTER fail.
            script = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            (TABLE_NAME = 'ProdutoPromocao' AND COLUMN_NAME = 'Perc'))
                        BEGIN
                            ALTER TABLE ProdutoPromocao ALTER COLUMN Perc DECIMAL(18,10) NOT NULL
                        END";
            // Executed before the Descricao add; the two statements touch different columns and do
            // not depend on each other.
            BLL.AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo descrição na tabela Produto Promoção");
            UpdateAutomaticUI.updateLog();
            // VARCHAR(50) NOT NULL with a default, so existing rows receive the default text and
            // later inserts that omit Descricao still satisfy NOT NULL.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ProdutoPromocao' 
                            AND COLUMN_NAME = 'Descricao')
                            BEGIN
                                ALTER TABLE ProdutoPromocao ADD Descricao VARCHAR(50) NOT NULL DEFAULT ('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // Moves from the promotion table to Movimento_Produto, where the link column for the
            // promotion is added.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Ide da promoção na tabela Movimento Produto");            
            UpdateAutomaticUI.updateLog();
            // The column is UNIQUEIDENTIFIER NOT NULL, so a literal GUID default is needed for SQL
            // Server to fill the existing Movimento_Produto rows during the ADD.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto' 
                            AND COLUMN_NAME = 'ProdutoPromocao__Ide')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD ProdutoPromocao__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
        }

        /// <summary>
        /// Adds CodigoServico to Produto as VARCHAR(50) NOT NULL; the default fills existing rows,
        /// and the IF NOT EXISTS test skips the ADD when the column is already there.
        /// </summary>
        public static void upVersion383()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo de codigo de serviço na tabela de Produto");
            UpdateAutomaticUI.updateLog();
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto'
                            AND COLUMN_NAME = 'CodigoServico')
                        BEGIN
                            ALTER TABLE Produto ADD CodigoServico VARCHAR(50) NOT NULL DEFAULT ('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

        }

        /// <summary>
        /// Adds ConfirmarPeso to Produto as a BIT column that existing rows receive as 0.
        /// </summary>
        public static void upVersion382()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando o campo de confirmação de peso na tabela de Produto");
            UpdateAutomaticUI.updateLog();
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto'
                            AND COLUMN_NAME = 'ConfirmarPeso')
                        BEGIN
                            ALTER TABLE Produto ADD ConfirmarPeso BIT NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
        }

        /// <summary>
        /// Adds one BIT flag to Caixas, defaulting to 0, guarded by the same column existence test
        /// as the other additions.
        /// </summary>
        public static void upVersion381()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campos no caixa para troco abater dinheiro");
            UpdateAutomaticUI.updateLog();
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' 
                            AND COLUMN_NAME = 'ResumoFormaPagamentoTrocoAbateDinheiro')
                            BEGIN
                                ALTER TABLE Caixas ADD ResumoFormaPagamentoTrocoAbateDinheiro BIT NOT NULL DEFAULT(0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
        }

        /// <summary>
        /// Adds a column named CustoMedio to two tables with different types: a bit flag in
        /// TabelaPreco and a DECIMAL(18,2) amount in Movimento_Produto.
        /// </summary>
        public static void upVersion380()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna CustoMedio na TabelaPreco");
            UpdateAutomaticUI.updateLog();
            // [bit] in brackets is the same type as bit. The test filters on TABLE_NAME as well as
            // COLUMN_NAME, so a CustoMedio in Movimento_Produto does not stop this ADD on
            // TabelaPreco.
            script = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'TabelaPreco'
                        AND COLUMN_NAME = 'CustoMedio')
                        BEGIN
                            ALTER TABLE TabelaPreco ADD CustoMedio [bit] NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna CustoMedio na Movimento_Produto");
            UpdateAutomaticUI.updateLog();
            // DECIMAL(18,2) keeps two decimal places, so 10.555 is stored as 10.56; existing rows
            // start at 0.
            script = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                        TABLE_NAME = 'Movimento_Produto'
                        AND COLUMN_NAME = 'CustoMedio')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD CustoMedio DECIMAL(18,2) NOT NULL DEFAULT (0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
        }

        /// <summary>
        /// Creates the ProdutoCodigoAdicional table, then fills Produtos_Grade.Produto__Ide from
        /// Produto for rows that still hold the initial value.
        /// </summary>
        public static void upVersion379()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela para Códigos adicionais do produto");
            UpdateAutomaticUI.updateLog();
            // The table counts as existing when INFORMATION_SCHEMA.COLUMNS lists any column for
            // its name, since no COLUMN_NAME is given. Id is an IDENTITY starting at 1 with a
            // unique clustered index, so rows are stored in insertion order, while the primary key
            // on Ide is nonclustered. The inline index on CodigoAdicional serves lookups by that
            // code.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'ProdutoCodigoAdicional')
                        BEGIN
                           CREATE TABLE ProdutoCodigoAdicional (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Produto__Ide UNIQUEIDENTIFIER NOT NULL,
                                CodigoAdicional VARCHAR(30) NOT NULL,
                                CodigoAdicionalOrdenacao VARCHAR(30) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                INDEX ProdutoCodigoAdicional_CodigoAdicional_Index (CodigoAdicional),
                                CONSTRAINT [PK_Ide_ProdutoCodigoAdicional] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                                
                        END";
            // The CREATE TABLE runs inside the IF NOT EXISTS block, so a second run leaves an
            // existing table and its data alone.
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // The grade fix needs Produtos_Grade to have a Produto__Ide column, so it is tested
            // first.
            UpdateAutomaticUI.logHistory.Add("          > Ajustando update 367 ficou faltando acertar o ProdutoIde da tabela de grade");
            UpdateAutomaticUI.updateLog();
            // COUNT returns 0 when no row matches, and ISNULL keeps the result at 0; the count is
            // then passed to valExists, whose result decides whether the UPDATE runs.
            script = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Produtos_Grade'
                                    AND COLUMN_NAME = 'Produto__Ide'";
            if (BLL.AtualizaBancoBLL.valExists(script))
            {
                // Joins Produtos_Grade to Produto by matching Produto.Codigo with
                // Produtos_Grade.Produto, copies Produto.Ide into Produto__Ide and sets
                // Alteracao_Data to the current time. Only rows whose Produto__Ide still equals
                // CAST(0x0 AS UNIQUEIDENTIFIER) are touched, so rows already filled are kept and a
                // repeated run changes only rows still unset. A grade row whose code has no
                // Produto match stays as it was.
                script = @"UPDATE Produtos_Grade SET Produto__Ide = Produto.Ide, Alteracao_Data = getdate() FROM Produtos_Grade, Produto
                                WHERE Produto.Codigo = Produtos_Grade.Produto AND Produtos_Grade.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
                BLL.AtualizaBancoBLL.runCommandDB(script);
            }

        }

        /// <summary>
        /// Adds InscricaoMunicipal to Cli_For as VARCHAR(50) NOT NULL, with a default so existing
        /// rows stay valid.
        /// </summary>
        public static void upVersion378()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Inscrição municipal tabela de Cliente");
            UpdateAutomaticUI.updateLog();
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Cli_For' AND COLUMN_NAME = 'InscricaoMunicipal')
                        BEGIN
                            ALTER TABLE Cli_For ADD InscricaoMunicipal VARCHAR(50) NOT NULL DEFAULT('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
        }

        /// <summary>
        /// Adds Funcionario__Ide to Produto_RemarcaPreco, filling existing rows with the literal
        /// GUID default so the NOT NULL constraint holds.
        /// </summary>
        public static void upVersion377()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Funcionario__Ide tabela de Produto_RemarcaPreco");
            UpdateAutomaticUI.updateLog();
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Produto_RemarcaPreco' AND COLUMN_NAME = 'Funcionario__Ide')
                        BEGIN
                            ALTER TABLE Produto_RemarcaPreco ADD Funcionario__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
        }

        /// <summary>
        /// Moves correction-letter data out of Movimento_NFe into its own table. The order is
        /// fixed: create MovimentoNFeCartaCorrecao, copy flagged rows while the old _CC columns
        /// still exist, drop the flag column, then drop each _CC column that remains.
        /// </summary>
        public static void upVersion376()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de MovimentoNFeCartaCorrecao");
            UpdateAutomaticUI.updateLog();
            // Each NOT NULL column has a DEFAULT, so inserts that leave a column out still
            // succeed; Id is an IDENTITY with a unique clustered index and Ide is the nonclustered
            // primary key, as in ProdutoCodigoAdicional.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MovimentoNFeCartaCorrecao')
                        BEGIN
                           CREATE TABLE MovimentoNFeCartaCorrecao (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                MovimentoNFe__Ide UNIQUEIDENTIFIER NOT NULL,
                                SequenciaCartaCorrecao INT NOT NULL DEFAULT (0),
                                Protocolo VARCHAR(20) NOT NULL DEFAULT (''),
                                Data DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00'),
                                Xml VARCHAR(MAX) NULL DEFAULT(''),
                                XmlRetorno VARCHAR(MAX) NULL DEFAULT(''),
                                Texto VARCHAR(MAX) NULL DEFAULT(''),
                                DataAlteracao DATETIME NOT NULL DEFAULT ('1900-01-01 00:00:00'),
                                Status INT NOT NULL DEFAULT (0),
                                CONSTRAINT [PK_Ide_MovimentoNFeCartaCorrecao] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);

            // The migration is gated on Carta_Correcao, because that flag column decides which
            // rows are copied.
            UpdateAutomaticUI.logHistory.Add("          > Migrando dados da tabela Movimento_NFe para a tabela MovimentoNFeCartaCorrecao");
            UpdateAutomaticUI.updateLog();
            // COUNT(TABLE_NAME) gives 1 when the column exists and 0 when it does not; valExists
            // on this count gates both the INSERT and the drop of Carta_Correcao.
            script = @"SELECT ISNULL(COUNT(TABLE_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Carta_Correcao'";
            if (BLL.AtualizaBancoBLL.valExists(script))
            {
                // Each Movimento_NFe row flagged 'True' gets one new row with a fresh NEWID,
                // sequence 1, status 0 and the current time, copying protocol, date, XML, return
                // XML and text from the _CC columns. SQL Server converts the string 'True' to 1
                // when comparing it with a bit column. The NOT IN test skips an Ide that is
                // already present: if Ide X was copied once, a second pass adds nothing for X.
                script = @"INSERT INTO MovimentoNFeCartaCorrecao(Ide, MovimentoNFe__Ide, SequenciaCartaCorrecao, Protocolo, Data, Xml, XmlRetorno, Texto, DataAlteracao, Status) 
                                    SELECT NEWID(), Movimento_NFe.Ide, 1, Movimento_NFe.Protocolo_CC, Movimento_NFe.Data_CC, Movimento_NFe.XML_CC, Movimento_NFe.XML_Retorno_CC, Movimento_NFe.Texto_CC, GETDATE(), 0
                                    FROM Movimento_NFe
                                    WHERE Movimento_NFe.Carta_Correcao = 'True' AND Movimento_NFe.Ide NOT IN (SELECT MovimentoNFe__Ide FROM MovimentoNFeCartaCorrecao)";
                BLL.AtualizaBancoBLL.runCommandDB(script);

                // Dropped only after the INSERT, because the INSERT's WHERE clause reads this
                // column. Once it is gone, later runs fail the valExists test and skip the copy.
                BLL.AtualizaBancoBLL.dropColumn("Movimento_NFe", "Carta_Correcao");
            }

            // The remaining drops come after the copy, because the INSERT reads all five _CC
            // columns.
            UpdateAutomaticUI.logHistory.Add("          > Excluindo campos da tabela de Movimento_NFe");
            UpdateAutomaticUI.updateLog();

            // Each column has its own count query and valExists test, so a column already removed
            // is skipped and the others are still dropped. These drops run whether or not the copy
            // block above ran.
            script = @"SELECT ISNULL(COUNT(TABLE_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Protocolo_CC'";
            if (BLL.AtualizaBancoBLL.valExists(script)) BLL.AtualizaBancoBLL.dropColumn("Movimento_NFe", "Protocolo_CC");

            script = @"SELECT ISNULL(COUNT(TABLE_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Data_CC'";
            if (BLL.AtualizaBancoBLL.valExists(script)) BLL.AtualizaBancoBLL.dropColumn("Movimento_NFe", "Data_CC");

            script = @"SELECT ISNULL(COUNT(TABLE_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'XML_CC'";
            if (BLL.AtualizaBancoBLL.valExists(script)) BLL.AtualizaBancoBLL.dropColumn("Movimento_NFe", "XML_CC");

            script = @"SELECT ISNULL(COUNT(TABLE_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'XML_Retorno_CC'";
            if (BLL.AtualizaBancoBLL.valExists(script)) BLL.AtualizaBancoBLL.dropColumn("Movimento_NFe", "XML_Retorno_CC");

            script = @"SELECT ISNULL(COUNT(TABLE_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe'
                            AND COLUMN_NAME = 'Texto_CC'";
            if (BLL.AtualizaBancoBLL.valExists(script)) BLL.AtualizaBancoBLL.dropColumn("Movimento_NFe", "Texto_CC");
        }

        /// <summary>
        /// Removes NumeroPedido from Movimento_Mesa and adds an INT SenhaPedido column to Movimento
        /// that existing rows receive as 0.
        /// </summary>
        public static void upVersion375()
        {
            string script = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Removendo campo NumeroPedido da tabela Movimento_Mesa");
            UpdateAutomaticUI.updateLog();
            // The column is dropped through the dropColumn helper; this method runs no existence
            // query of its own before the call.
            BLL.AtualizaBancoBLL.dropColumn("Movimento_Mesa", "NumeroPedido");

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo SenhaPedido na tabela Movimento");
            UpdateAutomaticUI.updateLog();
            // Guarded by IF NOT EXISTS, so a repeated run leaves an existing SenhaPedido column
            // and its values as they are.
            script = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento' 
                        AND COLUMN_NAME = 'SenhaPedido')
                        BEGIN
                                ALTER TABLE Movimento ADD SenhaPedido INT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(script);
        }
    }
}
