/*
 * Runs a series of SQL Server schema and data migration steps, each in its own static upVersion
 * method of the partial Update class. Every step writes a progress line to
 * UpdateAutomaticUI.logHistory, calls updateLog, and then sends T-SQL text to
 * BLL.AtualizaBancoBLL, mostly through runCommandDB. Most statements are guarded by
 * INFORMATION_SCHEMA existence checks, a primary-key check or a placeholder filter, so work that
 * is already done is skipped when a step runs again. The methods share no state except the log;
 * commandText is a local that each statement overwrites. The largest step moves Produto from its
 * Codigo key to a GUID Ide and copies that Ide into every table that refers to a product by code.
 */
namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Replaces Codigo with Ide as the key of Produto, then gives each dependent table a
        /// Produto__Ide column filled through its own product-code column. The order matters: the
        /// rename comes first, Ide must be filled before the primary key moves to it, and the
        /// dependent tables copy Produto.Ide only after it has real values.
        /// </summary>
        public static void upVersion367()
        {
            var commandText = string.Empty;

            // Each stage adds a line to logHistory and then calls updateLog, so progress is shown
            // before the slower SQL that follows.
            UpdateAutomaticUI.logHistory.Add("          > Migrando Código para Ide nos Produtos");
            UpdateAutomaticUI.updateLog();

            // The rename runs first because every later statement in this method refers to the
            // table by the name Produto.
            BLL.AtualizaBancoBLL.renameTable("Produtos", "Produto");

            // A NOT NULL column can only be added to a table with rows if it has a default, so
            // existing products first get the CAST(0x0 AS UNIQUEIDENTIFIER) placeholder, which the
            // next statement then replaces.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'Ide')
                        BEGIN
                            ALTER TABLE Produto ADD Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // The UPDATE is wrapped in EXEC so it is compiled only when it runs, after the IF
            // EXISTS check has passed. HASHBYTES with MD5 gives 16 bytes, which is exactly the
            // size of a UNIQUEIDENTIFIER, so the same Codigo always yields the same Ide. Only rows
            // still holding the placeholder are touched, so a rerun leaves filled rows alone.
            commandText = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'Ide')
                        BEGIN
                            EXEC ('UPDATE Produto SET Ide = CAST(HASHBYTES(''MD5'', Codigo) AS UNIQUEIDENTIFIER) WHERE Ide = CAST(0x0 AS UNIQUEIDENTIFIER)')
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // The key swap runs only while the primary key is still on Codigo, so it happens once.
            // Ide must already be distinct in every row here: two rows that still shared the
            // placeholder would make the new primary key fail.
            if (BLL.AtualizaBancoBLL.HasPrimaryKey("Produto", "Codigo"))
            {
                BLL.AtualizaBancoBLL.dropPrimaryKey("Produto", "Codigo");
                // The Ide key is NONCLUSTERED because the clustered index is taken by the Id
                // column added next.
                commandText = "ALTER TABLE Produto ADD CONSTRAINT PK_Ide_Produto PRIMARY KEY NONCLUSTERED (Ide)";
                BLL.AtualizaBancoBLL.runCommandDB(commandText);
            }

            // Adding an IDENTITY column numbers the existing rows from 1 upward in steps of 1, and
            // UNIQUE CLUSTERED makes Id the clustered index.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Produto' AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Produto ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Adicionais campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            // Every dependent table follows the same two steps: add Produto__Ide with the
            // placeholder default if it is missing, then fill it from Produto by matching on that
            // table's product-code column.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Adicional' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Adicional ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // The comma join in UPDATE ... FROM acts as an inner join. Adicional rows whose
            // Adicional__Codigo matches no Produto.Codigo keep the placeholder, and rows already
            // filled are skipped because of the placeholder filter.
            commandText = @"UPDATE Adicional SET Produto__Ide = Produto.Ide FROM Adicional, Produto
                                WHERE Produto.Codigo = Adicional.Adicional__Codigo AND Adicional.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Estoque Atual campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Estoque_Atual' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Estoque_Atual ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // In Estoque_Atual the product code is held in the column named Produto, not in a
            // __Codigo column.
            commandText = @"UPDATE Estoque_Atual SET Produto__Ide = Produto.Ide FROM Estoque_Atual, Produto
                                WHERE Produto.Codigo = Estoque_Atual.Produto AND Estoque_Atual.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Etiqueta campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Etiqueta' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Etiqueta ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // Etiqueta, Favorito_Produto and Movimento_Produto below all match on a column named
            // Produto__Codigo.
            commandText = @"UPDATE Etiqueta SET Produto__Ide = Produto.Ide FROM Etiqueta, Produto
                                WHERE Produto.Codigo = Etiqueta.Produto__Codigo AND Etiqueta.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Favorito_Produto campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Favorito_Produto' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Favorito_Produto ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            commandText = @"UPDATE Favorito_Produto SET Produto__Ide = Produto.Ide FROM Favorito_Produto, Produto
                                WHERE Produto.Codigo = Favorito_Produto.Produto__Codigo AND Favorito_Produto.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Movimento_Produto campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Movimento_Produto' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Movimento_Produto ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            commandText = @"UPDATE Movimento_Produto SET Produto__Ide = Produto.Ide FROM Movimento_Produto, Produto
                                WHERE Produto.Codigo = Movimento_Produto.Produto__Codigo AND Movimento_Produto.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produção campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Producao' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Producao ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // Producao is linked through ProdutoProduzido__Codigo, so its Produto__Ide refers to
            // the product that was produced.
            commandText = @"UPDATE Producao SET Produto__Ide = Produto.Ide FROM Producao, Produto
                                WHERE Produto.Codigo = Producao.ProdutoProduzido__Codigo AND Producao.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produto produção campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProducaoProduto' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE ProducaoProduto ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // ProducaoProduto is matched on its own ProducaoProduto__Codigo column.
            commandText = @"UPDATE ProducaoProduto SET Produto__Ide = Produto.Ide FROM ProducaoProduto, Produto
                                WHERE Produto.Codigo = ProducaoProduto.ProducaoProduto__Codigo AND ProducaoProduto.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produto comissao campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Produto_Comissao' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Produto_Comissao ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            commandText = @"UPDATE Produto_Comissao SET Produto__Ide = Produto.Ide FROM Produto_Comissao, Produto
                                WHERE Produto.Codigo = Produto_Comissao.Produto__Codigo AND Produto_Comissao.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produto fornecedores campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Produto_Fornecedores' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Produto_Fornecedores ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            commandText = @"UPDATE Produto_Fornecedores SET Produto__Ide = Produto.Ide FROM Produto_Fornecedores, Produto
                                WHERE Produto.Codigo = Produto_Fornecedores.Produto__Codigo AND Produto_Fornecedores.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produto foto campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            // The second EXISTS keeps the ALTER from running when INFORMATION_SCHEMA lists no
            // columns for Produto_Foto, which is the case when that table does not exist.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Produto_Foto' AND COLUMN_NAME = 'Produto__Ide'  OR TABLE_NAME = 'Foto')
                            AND EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Produto_Foto')    
                            BEGIN
                                ALTER TABLE Produto_Foto ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // The fill is run through a separate valExists check on this count, because an UPDATE
            // that names a missing table or column would fail. Here the product code is read from
            // Produto_Foto.CodigoProduto.
            commandText = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Produto_Foto'
                                    AND COLUMN_NAME = 'Produto__Ide'";
            if (BLL.AtualizaBancoBLL.valExists(commandText))
            {
                commandText = @"UPDATE Produto_Foto SET Produto__Ide = Produto.Ide FROM Produto_Foto, Produto
                                WHERE Produto.Codigo = Produto_Foto.CodigoProduto AND Produto_Foto.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
                BLL.AtualizaBancoBLL.runCommandDB(commandText);
            }

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produto promoção campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            // The existence check accepts either table name, but only Produto_Promocao is altered.
            // The UPDATE sits inside EXEC because it names a column added earlier in the same
            // batch, and a plain UPDATE would be compiled before that column exists. The fill runs
            // only in the batch that adds the column.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                                WHERE (TABLE_NAME = 'Produto_Promocao' OR TABLE_NAME = 'ProdutoPromocao') AND COLUMN_NAME = 'Produto__Ide')
                                BEGIN
                                    ALTER TABLE Produto_Promocao ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                                    EXEC ('UPDATE Produto_Promocao SET Produto__Ide = Produto.Ide 
                                           FROM Produto_Promocao, Produto
                                           WHERE Produto.Codigo = Produto_Promocao.Produto__Codigo AND Produto_Promocao.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)');        
                                END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produto remarca preço campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Produto_RemarcaPreco' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Produto_RemarcaPreco ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // Produto_RemarcaPreco, ProdutoComposicao and ProdutoPreco are matched on
            // Produto__Codigo in the same way as the tables above.
            commandText = @"UPDATE Produto_RemarcaPreco SET Produto__Ide = Produto.Ide FROM Produto_RemarcaPreco, Produto
                                WHERE Produto.Codigo = Produto_RemarcaPreco.Produto__Codigo AND Produto_RemarcaPreco.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando ProdutoComposicao campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProdutoComposicao' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE ProdutoComposicao ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            commandText = @"UPDATE ProdutoComposicao SET Produto__Ide = Produto.Ide FROM ProdutoComposicao, Produto
                                WHERE Produto.Codigo = ProdutoComposicao.Produto__Codigo AND ProdutoComposicao.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produto insumo campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProdutoInsumo' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE ProdutoInsumo ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // ProdutoInsumo is matched on ProdutoInsumo__Codigo rather than Produto__Codigo.
            commandText = @"UPDATE ProdutoInsumo SET Produto__Ide = Produto.Ide FROM ProdutoInsumo, Produto
                                WHERE Produto.Codigo = ProdutoInsumo.ProdutoInsumo__Codigo AND ProdutoInsumo.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produto preço campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProdutoPreco' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE ProdutoPreco ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            commandText = @"UPDATE ProdutoPreco SET Produto__Ide = Produto.Ide FROM ProdutoPreco, Produto
                                WHERE Produto.Codigo = ProdutoPreco.Produto__Codigo AND ProdutoPreco.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produto grade campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            // The column check looks at both Produtos_Grade and ProdutoGrade, but the ALTER is
            // applied only to Produtos_Grade.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE (TABLE_NAME = 'Produtos_Grade' OR TABLE_NAME = 'ProdutoGrade')
                            AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Produtos_Grade ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // As with Produto_Foto, the UPDATE runs only when Produtos_Grade really has
            // Produto__Ide. There the product code is in the column named Codigo.
            commandText = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Produtos_Grade'
                                    AND COLUMN_NAME = 'Produto__Ide'";
            if (BLL.AtualizaBancoBLL.valExists(commandText))
            {
                commandText = @"UPDATE Produtos_Grade SET Produto__Ide = Produto.Ide FROM Produtos_Grade, Produto
                                WHERE Produto.Codigo = Produtos_Grade.Codigo AND Produtos_Grade.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
                BLL.AtualizaBancoBLL.runCommandDB(commandText);
            }

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Produto validade campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ProdutoValidade' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE ProdutoValidade ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // ProdutoValidade and Transferencia_Produto, the last tables in this step, use
            // Produto__Codigo as their product-code column.
            commandText = @"UPDATE ProdutoValidade SET Produto__Ide = Produto.Ide FROM ProdutoValidade, Produto
                                WHERE Produto.Codigo = ProdutoValidade.Produto__Codigo AND ProdutoValidade.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando Transferencia produto campos para Ide produto");
            UpdateAutomaticUI.updateLog();

            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Transferencia_Produto' AND COLUMN_NAME = 'Produto__Ide')
                            BEGIN
                                ALTER TABLE Transferencia_Produto ADD Produto__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            commandText = @"UPDATE Transferencia_Produto SET Produto__Ide = Produto.Ide FROM Transferencia_Produto, Produto
                                WHERE Produto.Codigo = Transferencia_Produto.Produto__Codigo AND Transferencia_Produto.Produto__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);
        }

        /// <summary>
        /// Adds the DetalhamentoRetiradas flag to Caixas.
        /// </summary>
        public static void upVersion366()
        {
            var commandText = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna de DetalhamentoRetiradas na tabela Caixas");
            UpdateAutomaticUI.updateLog();

            // Because the column is NOT NULL with DEFAULT(0), every existing Caixas row gets 0
            // when it is added. The guard makes a rerun do nothing.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Caixas' AND 
                            COLUMN_NAME = 'DetalhamentoRetiradas')
                        BEGIN
                            ALTER TABLE Caixas ADD DetalhamentoRetiradas BIT NOT NULL DEFAULT(0)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);
        }

        /// <summary>
        /// Creates MovimentoDocumentoReferenciado and moves the Doc_Referenciado text out of
        /// Movimento into rows of that table, then drops the old column.
        /// </summary>
        public static void upVersion365()
        {
            var commandText = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de MovimentoDocumentoReferenciado");
            UpdateAutomaticUI.updateLog();

            // The table is looked for in INFORMATION_SCHEMA.COLUMNS by table name alone, so any
            // listed column counts as proof that it exists. Like the other tables made in this
            // file, Ide is a nonclustered primary key and Id is a clustered IDENTITY.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MovimentoDocumentoReferenciado')
                         BEGIN
                            CREATE TABLE MovimentoDocumentoReferenciado (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Movimento__Ide UNIQUEIDENTIFIER NOT NULL,
                                Tipo INT NOT NULL,
                                ChaveAcesso VARCHAR(60) NOT NULL,
                                UF VARCHAR(2) NOT NULL,
                                AnoMes VARCHAR(8) NOT NULL,
                                CNPJ VARCHAR(30) NOT NULL,
                                Inscricao VARCHAR(30) NOT NULL,
                                Modelo VARCHAR(5) NOT NULL,
                                Serie INT NOT NULL,
                                Numero INT NOT NULL,
                                FunRural DECIMAL(18,2) NOT NULL,
                                OrdemECF INT NOT NULL,
                                COO INT NOT NULL,
                                TokenBridge UNIQUEIDENTIFIER NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_MovimentoDocumentoReferenciado] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                         END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            // The copy runs only while Movimento still has Doc_Referenciado. Once that column is
            // dropped below, later runs skip the whole block.
            commandText = @"SELECT ISNULL(COUNT(TABLE_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Doc_Referenciado'";
            if (BLL.AtualizaBancoBLL.valExists(commandText))
            {
                // Fields are cut from fixed positions in the reference string. AnoMes is taken
                // from characters 3 to 6, Modelo from 21 to 22, Serie from 23 to 25 and Numero
                // from 26 to 34. For example, SUBSTRING(s, 26, 9) returns the nine characters
                // starting at the 26th. Serie and Numero are INT columns, so those pieces must
                // convert to numbers. The LEFT JOIN also copies movements whose Cli_For__Ide
                // matches no Cli_For row, with empty CNPJ and Inscricao. Empty references are
                // skipped. NOT IN skips movements that already have a row, so a rerun adds no
                // duplicates. Tipo is always 1, UF is always empty, and TokenBridge is the
                // all-zero identifier.
                commandText = @"INSERT INTO MovimentoDocumentoReferenciado(Ide, Movimento__Ide, Tipo, ChaveAcesso, UF, AnoMes, CNPJ, Inscricao, Modelo, Serie, Numero, FunRural, OrdemECF, COO, TokenBridge, DataAlteracao, Status) 
                                    SELECT NEWID(), Movimento.Ide, 1, Movimento.Doc_Referenciado, '', SUBSTRING(Movimento.Doc_Referenciado, 3, 4), ISNULL(Cli_For.CNPJ, ''),
                                        ISNULL(Cli_For.Inscricao, ''), SUBSTRING(Movimento.Doc_Referenciado, 21, 2), SUBSTRING(Movimento.Doc_Referenciado, 23, 3), 
                                        SUBSTRING(Movimento.Doc_Referenciado, 26, 9), 0, 0, 0, CAST(CAST(0 AS BINARY) AS UNIQUEIDENTIFIER), GETDATE(), 0
                                    FROM Movimento LEFT JOIN Cli_For ON Movimento.Cli_For__Ide = Cli_For.Ide
                                    WHERE Movimento.Doc_Referenciado <> '' AND Movimento.Ide NOT IN (SELECT Movimento__Ide FROM MovimentoDocumentoReferenciado)";
                BLL.AtualizaBancoBLL.runCommandDB(commandText);
                // The column is dropped only after the INSERT has copied its values. Reversing
                // these two lines would lose the data.
                BLL.AtualizaBancoBLL.dropColumn("Movimento", "Doc_Referenciado");
            }
        }

        /// <summary>
        /// Adds the cMsg and xMsg columns to Movimento_NFe, each behind its own existence check.
        /// </summary>
        public static void upVersion364()
        {
            var commandText = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo cMsg na tabela Movimento_Nfe");
            UpdateAutomaticUI.updateLog();

            // Existing rows get cMsg = 0 from the NOT NULL default.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe' 
                            AND COLUMN_NAME = 'cMsg')
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD cMsg INT NOT NULL DEFAULT (0);
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo xMsg na tabela Movimento_Nfe");
            UpdateAutomaticUI.updateLog();

            // Existing rows get an empty xMsg from the default, and new values are limited to 255
            // characters.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_NFe' 
                            AND COLUMN_NAME = 'xMsg')
                            BEGIN
                                ALTER TABLE Movimento_NFe ADD xMsg VARCHAR(255) NOT NULL DEFAULT ('');
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);
        }

        /// <summary>
        /// Creates the Budget table and then resets the Inativo flag on older PlanoConta1 rows.
        /// </summary>
        public static void upVersion363()
        {
            var commandText = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Budget");
            UpdateAutomaticUI.updateLog();

            // PlanoConta__Codigo is a plain INT with no foreign key declared, and Nota is
            // VARCHAR(MAX) NOT NULL, so inserts must supply at least an empty string.
            commandText = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Budget')
                        BEGIN
                           CREATE TABLE Budget (
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                PlanoConta__Codigo INT NOT NULL,
                                MesBase DATETIME NOT NULL,
                                ValorBase DECIMAL(18,2) NOT NULL,
                                Nota VARCHAR(MAX) NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_Budget] PRIMARY KEY NONCLUSTERED
                                    ([Ide] ASC)
                                    WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY])
                                    ON [PRIMARY]
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);

            UpdateAutomaticUI.logHistory.Add("          > Ajustando os plano de conta como inativo para ativo");
            UpdateAutomaticUI.updateLog();

            // This runs only when PlanoConta1 has an Inativo column. It clears Inativo and stamps
            // DataAlteracao with the current time for rows last changed before the cutoff. Since
            // the rows it touches get the current time, a later run no longer matches them once
            // that time is past the cutoff.
            commandText = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'PlanoConta1' AND COLUMN_NAME = 'Inativo')
                        BEGIN
                            UPDATE PlanoConta1 SET Inativo = 0, DataAlteracao = GETDATE() WHERE DataAlteracao < '2020-6-1';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(commandText);
        }
    }
}
