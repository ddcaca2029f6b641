/*
 * Brings a SQL Server database from version 265 up to 276, with one static method per version that
 * adds, widens or renames columns and tables, creates the Cst table, or seeds and updates rows.
 * Each step follows the same pattern: it appends a progress line to UpdateAutomaticUI.logHistory,
 * calls updateLog to redraw it, and passes a T-SQL batch to BLL.AtualizaBancoBLL.runCommandDB.
 * Almost every batch is wrapped in an INFORMATION_SCHEMA.COLUMNS existence check, so running a
 * version a second time skips what is already in place. The methods share no state besides that
 * static log list and the database, and each is self-contained.
 */
using Entity;
using Util.Extensions;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Widens quantity columns to decimal(18,5) and then renames Produtos_Insumo. The
        /// Produtos_Insumo ALTER must run before the rename, because its existence check looks up
        /// the old name and would silently skip after it.
        /// </summary>
        public static void upVersion276()
        {
            // The message is added before updateLog is called so the refresh already shows it.
            // Every version opens its steps with this same add-then-refresh pair.
            UpdateAutomaticUI.logHistory.Add("          > Alterando campos de Qtde para 5 casas decimais");
            UpdateAutomaticUI.updateLog();
            // Each ALTER is guarded by IF EXISTS so a database lacking the table or column skips
            // that step instead of failing the whole update. ALTER COLUMN keeps NOT NULL
            // explicitly, since omitting it would make the column nullable.
            var sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                                    TABLE_NAME = 'Estoque_Atual'
                                    AND COLUMN_NAME = 'Qtde')
                                BEGIN
                                    ALTER TABLE Estoque_Atual ALTER COLUMN Qtde decimal(18,5) NOT NULL 
                                END";
            // decimal(18,5) allows 13 digits before the point and 5 after, so 1234567890123.12345
            // fits. If a stored value has more integer digits than that, the ALTER fails with an
            // overflow instead of truncating it.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Several steps call updateLog without adding a new line, refreshing the screen
            // between commands under the last message added.
            UpdateAutomaticUI.updateLog();
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produtos'
                            AND COLUMN_NAME = 'Fator')
                        BEGIN
                            ALTER TABLE Produtos ALTER COLUMN Fator decimal(18,5) NOT NULL
                        END";
            // The test matches the exact name Produtos, so a database whose product table has
            // another name skips this widening without error.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();
            // Each table and column pair gets its own batch, so a database that lacks
            // Produto_Promocao still goes on to the next ALTER.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produto_Promocao')
                            AND COLUMN_NAME = 'Qtde')
                        BEGIN
                            ALTER TABLE Produto_Promocao ALTER COLUMN Qtde decimal(18,5) NOT NULL 
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();
            // If an earlier run already renamed the table to ProdutoInsumo, this check finds
            // nothing and skips. ProdutoInsumo.Qtde then keeps whatever type it had.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produtos_Insumo'
                            AND COLUMN_NAME = 'Qtde')
                        BEGIN
                            ALTER TABLE Produtos_Insumo ALTER COLUMN Qtde decimal(18,5) NOT NULL 
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();
            // QtdeEstimada and QtdeProduzida on Fabricacao are checked in separate batches, so a
            // table that has only one of them still gets that one widened.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Fabricacao'
                            AND COLUMN_NAME = 'QtdeEstimada')
                        BEGIN
                            ALTER TABLE Fabricacao ALTER COLUMN QtdeEstimada decimal(18,5) NOT NULL 
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Fabricacao'
                            AND COLUMN_NAME = 'QtdeProduzida')
                        BEGIN
                            ALTER TABLE Fabricacao ALTER COLUMN QtdeProduzida decimal(18,5) NOT NULL 
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();
            // Fabricacao_Insumos is the last of the seven widenings. All of them run before the
            // rename below, which touches only Produtos_Insumo.
            sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Fabricacao_Insumos'
                            AND COLUMN_NAME = 'Qtde')
                        BEGIN
                            ALTER TABLE Fabricacao_Insumos ALTER COLUMN Qtde decimal(18,5) NOT NULL 
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Unlike the ALTERs, the rename is not sent as an IF EXISTS batch. It is passed to
            // renameTable as the old and new names.
            UpdateAutomaticUI.logHistory.Add("          > Alterando nome da tabela Produtos_Insumo para ProdutoInsumo");
            UpdateAutomaticUI.updateLog();
            // The rename runs last in this version; later code that reads this table must use
            // ProdutoInsumo.
            BLL.AtualizaBancoBLL.renameTable("Produtos_Insumo", "ProdutoInsumo");
        }
        /// <summary>
        /// Adds NotaEntrada to Financeiro_Conta, widens Financeiro_Conta.Descricao from 100 to 255
        /// characters, and adds Descricao to Movimento_Financeiro. Each step is guarded, so a rerun
        /// changes nothing.
        /// </summary>
        public static void upVersion275()
        {
            // The initial empty string is never executed. sql is reassigned before every
            // runCommandDB call.
            var sql = string.Empty;

            // NotaEntrada is added with DEFAULT 0 so existing Financeiro_Conta rows get a value
            // and the NOT NULL constraint holds.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Nota Entrada na tabela Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'NotaEntrada')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD NotaEntrada INT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Alterando campo de Descricao na tabela Financeiro Conta");
            UpdateAutomaticUI.updateLog();
            // Only a Descricao of exactly 100 characters is widened, so rerunning is a no-op once
            // it is 255 and a column of any other length is left as it is.
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Financeiro_Conta' 
                            AND COLUMN_NAME = 'Descricao' AND CHARACTER_MAXIMUM_LENGTH = 100)
                        BEGIN
                            ALTER TABLE Financeiro_Conta ALTER COLUMN Descricao VARCHAR(255) NOT NULL;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Descricao na tabela Movimento Financeiro");
            UpdateAutomaticUI.updateLog();
            // DEFAULT ('') fills every existing Movimento_Financeiro row with an empty string, so
            // NOT NULL can be added to a table that already has data. Its length of 255 matches
            // the widened Financeiro_Conta.Descricao above.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                            TABLE_NAME = 'Movimento_Financeiro' 
                            AND COLUMN_NAME = 'Descricao')
                        BEGIN
                            ALTER TABLE Movimento_Financeiro ADD Descricao VARCHAR(255) NOT NULL DEFAULT ('');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds the NOT NULL bit DiminuirIcmsDesonerado to ClasseImpostoOperacao and to
        /// Movimento_Produto. Each table is guarded separately, so one table already having the
        /// column does not block the other.
        /// </summary>
        public static void upVersion274()
        {
            var sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo DiminuirIcmsDesonerado na tabela de ClasseImpostoOperacao");
            UpdateAutomaticUI.updateLog();
            // DEFAULT(1) means every existing row starts with the flag set. The other bit columns
            // added in this class default to 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'ClasseImpostoOperacao'
                            AND COLUMN_NAME = 'DiminuirIcmsDesonerado')
                        BEGIN
                            ALTER TABLE ClasseImpostoOperacao ADD DiminuirIcmsDesonerado BIT NOT NULL DEFAULT(1);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo DiminuirIcmsDesonerado na tabela de Movimento_Produto");
            UpdateAutomaticUI.updateLog();
            // Movimento_Produto rows get the same default of 1, so both tables start out with
            // matching flag values.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'DiminuirIcmsDesonerado')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD DiminuirIcmsDesonerado BIT NOT NULL DEFAULT(1);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Makes a single data change with no schema guard. It expects Permissao_Grupo_Filial and
        /// Permissao_Grupo to exist with the columns named in the UPDATE.
        /// </summary>
        public static void upVersion273()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Apagando Permissao_Grupo_Filial das Permissao_Grupo com acesso a todas as filiais");
            UpdateAutomaticUI.updateLog();
            // Group branch rows are marked Status -1 rather than deleted, and only for groups
            // whose Acessa_Todas_Filiais is true. The Status != -1 filter keeps reruns from
            // touching rows already marked.
            sql = @"UPDATE Permissao_Grupo_Filial
                        SET Status = -1
                        WHERE (SELECT Acessa_Todas_Filiais FROM Permissao_Grupo WHERE Permissao_Grupo.Ide = Permissao_Grupo_Filial.Grupo__Ide) = 'True'
                        AND Status != -1";
            // When no Permissao_Grupo row matches Grupo__Ide, the correlated subquery yields NULL,
            // the comparison is unknown, and that row is left unchanged. For a bit column, SQL
            // Server converts the string 'True' to 1 before comparing.
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds CfeVersaoLayout (10 characters) and CnpjSoftwareHouse (30 characters) to Filial.
        /// Both default to an empty string, so existing branch rows satisfy NOT NULL.
        /// </summary>
        public static void upVersion272()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo CfeVersaoLayout e CnpjSoftwareHouse na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'CfeVersaoLayout')
                        BEGIN
                            ALTER TABLE Filial ADD CfeVersaoLayout VARCHAR(10) NOT NULL DEFAULT ''
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // The second Filial column is logged under the message added for the first, since no
            // new line is added before it.
            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Filial' AND COLUMN_NAME = 'CnpjSoftwareHouse')
                        BEGIN
                            ALTER TABLE Filial ADD CnpjSoftwareHouse VARCHAR(30) NOT NULL DEFAULT ''
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds NomeApelido and NomeNF to Produtos and NomeProdutoNoFornecedor to
        /// Produto_Fornecedores. All three are VARCHAR(120) NOT NULL with an empty-string default.
        /// </summary>
        public static void upVersion271()
        {
            string sql = string.Empty;
            
            UpdateAutomaticUI.logHistory.Add("          > Criando campos na tabela de Produtos");
            UpdateAutomaticUI.updateLog();
            // The check accepts either Produtos or Produto, so a database where the table already
            // carries the Produto name with this column is treated as done; the ALTER itself
            // always targets Produtos.
            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'NomeApelido')
                        BEGIN
                            ALTER TABLE Produtos ADD NomeApelido VARCHAR(120) NOT NULL DEFAULT ''
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // NomeNF uses the same two-name check as NomeApelido. A database whose table is called
            // Produto and already has NomeNF skips this ADD; if the column is missing there, the
            // ALTER on Produtos still runs.
            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto') AND COLUMN_NAME = 'NomeNF')
                        BEGIN
                            ALTER TABLE Produtos ADD NomeNF VARCHAR(120) NOT NULL DEFAULT ''
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);


            UpdateAutomaticUI.logHistory.Add("          > Criando campos na tabela de Produto Fornecedores");
            UpdateAutomaticUI.updateLog();
            // Produto_Fornecedores is checked only under its own name and is logged under the
            // second message of this version.
            sql = @"IF NOT EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Produto_Fornecedores' AND COLUMN_NAME = 'NomeProdutoNoFornecedor')
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ADD NomeProdutoNoFornecedor VARCHAR(120) NOT NULL DEFAULT ''
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Creates the Cst table, then seeds it with eleven ICMS codes and ten CSOSN codes. The
        /// seeding reads the column metadata that the CREATE just produced, so the two steps must
        /// stay in this order within the call.
        /// </summary>
        public static void upVersion270()
        {
            var sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando tabela de Cst");
            UpdateAutomaticUI.updateLog();
            // The check looks for any column of a table named Cst in INFORMATION_SCHEMA.COLUMNS,
            // which works as a table-existence test because every table has at least one column;
            // rerunning skips the CREATE.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Cst')
                        BEGIN
                           CREATE TABLE Cst(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Codigo VARCHAR(3) NOT NULL,
                                Descricao VARCHAR(255) NOT NULL,
                                Tipo INT NOT NULL,
                                ClasseImposto__Codigo INT NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_Cst] PRIMARY KEY NONCLUSTERED
                                (
                                        [Ide] ASC
                                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                ) ON [PRIMARY]
                        END";
            // Id is an IDENTITY column with the unique clustered index, while the Ide GUID is a
            // nonclustered primary key. Rows are therefore stored in Id order rather than in the
            // random order of the NEWID() values given to Ide.
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // Tipo values come from the entity enum, so the seeded rows match what the application
            // compares against when it reads Cst.
            int tipoIcms = Entity.Cst.TIPO_CST.ICMS.toInt();
            int tipoCsosn = Entity.Cst.TIPO_CST.CSOSN.toInt();
            // The two Tipo values are read before the SQL is built, then substituted into every
            // check and insert below.
            UpdateAutomaticUI.logHistory.Add("          > Inserindo os registros de ICMS e CSOSN na tabela de Cst");
            UpdateAutomaticUI.updateLog();

            // TABLE_SCHEMA is not filtered, so a Cst table in any schema that has
            // ClasseImposto__Codigo counts for this test.
            sql = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Cst' AND COLUMN_NAME = 'ClasseImposto__Codigo'";
            // The seed inserts only run when Cst has the ClasseImposto__Codigo column, so a Cst
            // table created by some other schema without it is left unseeded rather than failing
            // on the INSERT column list.
            if (BLL.AtualizaBancoBLL.valExists(sql))
            {
                // Each code is checked by Codigo and Tipo together, so rerunning the step adds
                // only missing rows and never duplicates a code. ClasseImposto__Codigo 0,
                // DataAlteracao 1900-1-1 and Status 0 are the same for every seeded row.
                sql = @"IF NOT EXISTS(SELECT * FROM Cst WHERE Codigo = '00' AND Tipo = {0})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '00', 'Tributada integralmente', {1}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS(SELECT * FROM Cst WHERE Codigo = '10' AND Tipo = {2})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '10', 'Tributada e com cobrança do ICMS por substituição tributária', {3}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '20' AND Tipo = {4})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '20', 'Com redução de base de cálculo', {5}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '30' AND Tipo = {6})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '30', 'Isenta ou não tributada e com cobrança do ICMS por substituição tributária', {7}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '40' AND Tipo = {8})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '40', 'Isenta', {9}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '41' AND Tipo = {10})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '41', 'Não tributada', {11}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '50' AND Tipo = {12})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '50', 'Suspensão', {13}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '51' AND Tipo = {14})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '51', 'Diferimento', {15}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '60' AND Tipo = {16})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '60', 'ICMS cobrado anteriormente por substituição tributária', {17}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '70' AND Tipo = {18})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '70', 'Com redução de base de cálculo e cobrança do ICMS por substituição tributária', {19}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '90' AND Tipo = {20})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '90', 'Outras', {21}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '101' AND Tipo = {22})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '101', 'Tributada pelo Simples Nacional com permissão de crédito de ICMS', {23}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '102' AND Tipo = {24})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '102', 'Tributada pelo Simples Nacional sem permissão de crédito', {25}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '103' AND Tipo = {26})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '103', 'Isenção de ICMS no Simples Nacional na faixa de receita bruta', {27}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '201' AND Tipo = {28})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '201', 'Tributada pelo Simples Nacional com permissão de crédito e cobrança do ICMS por ST', {29}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '202' AND Tipo = {30})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '202', 'Tributada pelo Simples Nacional sem permissão de crédito e com cobrança do ICMS por ST', {31}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '203' AND Tipo = {32})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '203', 'Isenção do ICMS no Simples Nacional para faixa de receita bruta e com cobrança do ICMS por ST', {33}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '300' AND Tipo = {34})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '300', 'Imune de ICMS', {35}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '400' AND Tipo = {36})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '400', 'Não tributada pelo Simples Nacional', {37}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '500' AND Tipo = {38})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '500', 'ICMS cobrado anteriormente por ST ou por antecipação', {39}, 0, '1900-1-1', 0)
                        END

                        IF NOT EXISTS (SELECT * FROM Cst WHERE Codigo = '900' AND Tipo = {40})
                        BEGIN
                            INSERT INTO Cst (Ide, Codigo, Descricao, Tipo, ClasseImposto__Codigo, DataAlteracao, Status) VALUES 
                                (NEWID(), '900', 'Outros', {41}, 0, '1900-1-1', 0)
                        END";

                // Placeholders {0} to {21} are the eleven ICMS codes (00 to 90) and {22} to {41}
                // the ten CSOSN codes (101 to 900), each code using two slots: one in its NOT
                // EXISTS check and one in its INSERT. Adding or removing a code means shifting
                // every later index and the argument count here, or string.Format throws or seeds
                // the wrong Tipo.
                sql = string.Format(sql,
                    tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms,
                    tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms, tipoIcms,
                    tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn,
                    tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn, tipoCsosn);
                // The formatted text runs as one command. For example, if ICMS.toInt() returned 1,
                // {0} and {1} would both become 1 and the first block would insert code '00' with
                // Tipo 1 only when no such row exists. string.Format would treat any literal brace
                // added to this SQL as a placeholder, so braces would have to be doubled.
                BLL.AtualizaBancoBLL.runCommandDB(sql);
            }
        }
        /// <summary>
        /// Adds the NOT NULL bit SelfSendCfe to Formas_Pagamento, defaulting to 0 for every
        /// existing row.
        /// </summary>
        public static void upVersion269()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando Informações sobre SelfSendCfe na tabela de Formas_Pagamento");
            UpdateAutomaticUI.updateLog();
            // The check also matches a table named FormaPagamento, so the ADD, which targets
            // Formas_Pagamento, is skipped when that name already holds the column.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Formas_Pagamento' OR TABLE_NAME = 'FormaPagamento')
                            AND COLUMN_NAME = 'SelfSendCfe')
                        BEGIN
                            ALTER TABLE Formas_Pagamento ADD SelfSendCfe BIT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds three int settings to Filial: TimeoutEnvioNota defaulting to 9999, ModoEnvioNfe
        /// defaulting to 0 and then set to 1 for some states, and ModoEnvioMdfe defaulting to 1.
        /// </summary>
        public static void upVersion268()
        {
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna TimeoutEnvioNota na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            var sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'TimeoutEnvioNota')
                        BEGIN
                            ALTER TABLE Filial ADD TimeoutEnvioNota INT NOT NULL DEFAULT 9999
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna ModoEnvioNfe na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            // The UPDATE goes through EXEC because SQL Server compiles the whole batch before
            // running it, and a direct reference to ModoEnvioNfe would fail to compile while the
            // column does not yet exist. Inside the NOT EXISTS block it runs only on the call that
            // adds the column, so later edits to ModoEnvioNfe are never overwritten. The doubled
            // quotes are escapes inside the EXEC string.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ModoEnvioNfe')
                        BEGIN
                            ALTER TABLE Filial ADD ModoEnvioNfe INT NOT NULL DEFAULT 0;
                            EXEC('UPDATE Filial SET ModoEnvioNfe = 1 WHERE (UF = ''SP'' OR UF = ''BA'' OR UF = ''GO'')');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna ModoEnvioMdfe na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            // ModoEnvioMdfe gets 1 on every existing Filial row, with no state filter as
            // ModoEnvioNfe has.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'ModoEnvioMdfe')
                        BEGIN
                            ALTER TABLE Filial ADD ModoEnvioMdfe INT NOT NULL DEFAULT 1                            
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds five Cli_For columns, each in its own guarded batch, all logged under one message.
        /// A Cli_For that already has some of them gains only the missing ones.
        /// </summary>
        public static void upVersion267()
        {
            var sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando Informações sobre SPC na tabela de Cli_For");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'SituacaoSpc')
                        BEGIN
                            ALTER TABLE Cli_For ADD SituacaoSpc INT NOT NULL DEFAULT 0
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'CodigoConsultaSpc')
                        BEGIN
                            ALTER TABLE Cli_For ADD CodigoConsultaSpc VARCHAR(15) NOT NULL DEFAULT '';
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // DataConsultaSpc and DataValidadeConsultaSpc default to 1900-01-01 midnight, so
            // existing clients get a fixed date instead of NULL.
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'DataConsultaSpc')
                        BEGIN
                            ALTER TABLE Cli_For ADD DataConsultaSpc DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'DataValidadeConsultaSpc')
                        BEGIN
                            ALTER TABLE Cli_For ADD DataValidadeConsultaSpc DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00');
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);

            // DECIMAL(8,2) holds at most 999999.99. Any later insert or update with a larger
            // Salario fails with an arithmetic overflow.
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Salario')
                        BEGIN
                            ALTER TABLE Cli_For ADD Salario DECIMAL(8,2) NOT NULL DEFAULT 0;
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Sets Movimento_TEF.Codigo_Autorizacao to VARCHAR(30) NOT NULL whenever the column
        /// exists. Unlike the Descricao change in version 275, it has no length condition, so it
        /// runs on every call.
        /// </summary>
        public static void upVersion266()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Alterando campos na tabela de Movimento TEF");
            UpdateAutomaticUI.updateLog();
            // If a stored Codigo_Autorizacao is longer than 30 characters, SQL Server rejects the
            // ALTER with a truncation error rather than cutting the value.
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Movimento_TEF' AND COLUMN_NAME = 'Codigo_Autorizacao')
                        BEGIN
                            ALTER TABLE Movimento_TEF ALTER COLUMN Codigo_Autorizacao VARCHAR(30) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds the NOT NULL bit DebitoPreDatado to AdministradoraCartao, defaulting to 0, so
        /// existing card administrators start with it unset.
        /// </summary>
        public static void upVersion265()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos na table de Administradora Cartao");
            UpdateAutomaticUI.updateLog();
            sql = @"IF NOT EXISTS ( SELECT * 
                            FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'AdministradoraCartao'
                            AND COLUMN_NAME = 'DebitoPreDatado')
                        BEGIN
                            ALTER TABLE AdministradoraCartao ADD DebitoPreDatado BIT NOT NULL DEFAULT(0);
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(sql);
        }
    }
}
