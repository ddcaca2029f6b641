using BLL;
using System;
using System.ServiceProcess;
using System.Windows;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Atualizações de Versões 2.4.2.0
        /// </summary>
        public static void upVersion242()
        {
            // Adds seven columns: three on Filial, two on Classe_Imposto_Operacao and two on
            // Movimento_Produto. Each column gets its own log entry and its own guarded batch, and
            // no step reads a column that another step adds.
            string sql = String.Empty;

            /**************************************
             * ADICIONANDO CAMPO NA FILIAL
             *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Indicador Incidencia Tributária na Filial");
            // The entry is appended to logHistory before updateLog runs. The same add-then-update
            // pair comes before each logged change in this file.
            UpdateAutomaticUI.updateLog();
            // NOT EXISTS on INFORMATION_SCHEMA.COLUMNS lets the ALTER run only while the column is
            // absent, so a second run skips it instead of failing on a duplicate column. Because
            // the column is NOT NULL with DEFAULT (0), SQL Server fills every existing Filial row
            // with 0 as the column is added.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'CodIncidenciaTrib')
                        BEGIN
                            ALTER TABLE Filial ADD CodIncidenciaTrib INT NOT NULL DEFAULT (0);
                        END";
            // runCommandDB receives the whole IF...BEGIN...END text as one batch. The server
            // evaluates the condition, so the C# side never knows whether the ALTER actually ran.
            AtualizaBancoBLL.runCommandDB(sql);
            /****************************************
              * ADICIONANDO CAMPO NA FILIAL
              * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Natureza Pessoa Jurídica na Filial");
            UpdateAutomaticUI.updateLog();
            // Same guard as the previous step; existing Filial rows read NaturezaPessoaJuridica =
            // 0 through the default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'NaturezaPessoaJuridica')
                        BEGIN
                            ALTER TABLE Filial ADD NaturezaPessoaJuridica INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Tipo de Crédito PIS na tabela de Classe Imposto Operacao");
            UpdateAutomaticUI.updateLog();
            // The lookup matches the column on either Classe_Imposto_Operacao or
            // ClasseImpostoOperacao. If DctfNatRecPIS is found on either table, the ALTER on
            // Classe_Imposto_Operacao is skipped. Because the new column is VARCHAR(10) NOT NULL
            // with a default, rows that already exist are filled with that default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND COLUMN_NAME = 'DctfNatRecPIS')
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD DctfNatRecPIS VARCHAR(10) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Tipo de Crédito Cofins na tabela de Classe Imposto Operacao");
            UpdateAutomaticUI.updateLog();
            // Mirrors the PIS step for the Cofins column, with the same two-name lookup, the same
            // VARCHAR(10) type and the same default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Classe_Imposto_Operacao' OR TABLE_NAME = 'ClasseImpostoOperacao')
                            AND COLUMN_NAME = 'DctfNatRecCofins')
                        BEGIN
                            ALTER TABLE Classe_Imposto_Operacao ADD DctfNatRecCofins VARCHAR(10) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Tipo de Crédito PIS na tabela de Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // Movimento_Produto is looked up under one table name only. The PIS and Cofins columns
            // added here have the same type and default as the pair on Classe_Imposto_Operacao.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'DctfNatRecPIS')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD DctfNatRecPIS VARCHAR(10) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Tipo de Crédito Cofins na tabela de Movimento Produto");
            UpdateAutomaticUI.updateLog();
            // Cofins counterpart of the Movimento_Produto PIS step; it is guarded separately, so
            // either column can be present without the other.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'DctfNatRecCofins')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD DctfNatRecCofins VARCHAR(10) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            /****************************************
                * ADICIONANDO CAMPO NA FILIAL
                * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Tipo Contribuicao Apurada na Filial");
            UpdateAutomaticUI.updateLog();
            // Third Filial column in this method, using the same INT NOT NULL DEFAULT (0) pattern,
            // so existing Filial rows read 0 until they are set otherwise.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'TipoContribuicaoApurada')
                        BEGIN
                            ALTER TABLE Filial ADD TipoContribuicaoApurada INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.4.1.0
        /// </summary>
        public static void upVersion241()
        {
            // Creates six nonclustered indexes. Each is guarded by a sys.indexes lookup on the
            // index name together with the table's object id. Only the first step adds a log
            // entry; the next three call updateLog again without a new entry, and the last two
            // call neither.
            string sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Otimizando campos de pesquisa de movimentos");
            UpdateAutomaticUI.updateLog();

            // OBJECT_ID gives NULL for a table name that does not exist, and object_id = NULL
            // never matches. The OR therefore finds an index with this name on whichever of
            // Produtos or Produto exists; if it is found, CREATE INDEX is skipped.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Produtos__Classificacao_Mercadologica__Ide' AND (object_id = OBJECT_ID('Produtos') OR object_id = OBJECT_ID('Produto')))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Produtos__Classificacao_Mercadologica__Ide ON Produtos (Classificacao_Mercadologica__Ide)
                        END;";
            AtualizaBancoBLL.runCommandDB(sql);

            // updateLog runs again with no new entry added to logHistory since the previous call.
            UpdateAutomaticUI.updateLog();

            // The guard ties the index name to Financeiro_Caixa's object id, so an index with the
            // same name on another table does not satisfy it.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Financeiro_Caixa__Caixa_MovIde' AND object_id = OBJECT_ID('Financeiro_Caixa'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Financeiro_Caixa__Caixa_MovIde ON Financeiro_Caixa (Caixa_MovIde)
                        END;";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();

            // Movimento gets its own index on Caixa_MovIde, the same column indexed on
            // Financeiro_Caixa in the previous step.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Movimento__Caixa_MovIde' AND object_id = OBJECT_ID('Movimento'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Movimento__Caixa_MovIde ON Movimento (Caixa_MovIde)
                        END;";
            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.updateLog();

            // The guard looks up exactly the name written in CREATE INDEX, so the two spellings
            // must stay identical for a repeat run to be skipped.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Movimento_financeiro__Movimento__Ide' AND object_id = OBJECT_ID('Movimento_Financeiro'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Movimento_financeiro__Movimento__Ide ON Movimento_Financeiro (Movimento__Ide)
                        END;";
            AtualizaBancoBLL.runCommandDB(sql);

            // Unlike the earlier index steps, this one and the next are not preceded by an
            // updateLog call.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Movimento_nfe__Movimento__Ide' AND object_id = OBJECT_ID('Movimento_NFe'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Movimento_nfe__Movimento__Ide ON Movimento_NFe (Movimento__Ide)
                        END;";
            AtualizaBancoBLL.runCommandDB(sql);

            // Last index of the method; together with the two before it, this indexes the
            // Movimento__Ide column on Movimento_Financeiro, Movimento_NFe and Movimento_Produto.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Movimento_Produto__Movimento__Ide' AND object_id = OBJECT_ID('Movimento_Produto'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Movimento_Produto__Movimento__Ide ON Movimento_Produto (Movimento__Ide)
                        END;";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.4.0.0
        /// </summary>
        public static void upVersion240()
        {
            // Widens Produtos.Nome. This is the only step in this file that changes an existing
            // column rather than adding a column, table, index or rows.
            string sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Aumentando tamanho do nome dos produtos");
            UpdateAutomaticUI.updateLog();
            // The guard fires only when Nome's maximum length is exactly 100. A column at 100
            // becomes 120, and a later run then sees 120 and skips; a column at 80 or 150 is left
            // untouched. NOT NULL is repeated because ALTER COLUMN without it would fall back to
            // the session's default nullability.
            sql = @"IF EXISTS(SELECT *    
                            FROM INFORMATION_SCHEMA.COLUMNS  
                            WHERE TABLE_NAME = 'Produtos' AND COLUMN_NAME = 'Nome' AND CHARACTER_MAXIMUM_LENGTH = 100)
                        BEGIN
                            ALTER TABLE Produtos ALTER COLUMN Nome VARCHAR(120) NOT NULL
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.3.9.0
        /// </summary>
        public static void upVersion239()
        {
            // Adds one BIT flag to Filial, with a single logged step.
            string sql = String.Empty;

            /****************************************
             * ADICIONANDO CAMPO NA FILIAL
             * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo para TSL 1.2 na Filial");
            UpdateAutomaticUI.updateLog();
            // The default is written as the string '0', which SQL Server converts to BIT 0, so
            // existing Filial rows start with the flag at 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'NFeTSL12')
                        BEGIN
                            ALTER TABLE Filial ADD NFeTSL12 BIT NOT NULL DEFAULT '0'
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.3.8.0
        /// </summary>
        public static void upVersion238()
        {
            // Creates the MesaReserva table, then adds two columns to Mesa. No foreign key is
            // declared, so none of the three batches depends on another at the SQL level.
            string sql = String.Empty;

            /****************************************
             * ADICIONANDO TABELA MesaReserva
             * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando a tabela de Mesa Reserva");
            UpdateAutomaticUI.updateLog();
            // The guard filters INFORMATION_SCHEMA.COLUMNS by table name only, so any column row
            // for MesaReserva counts as the table existing, and a same-named table with other
            // columns is kept as is. Rows are ordered physically by the increasing Id identity
            // through its unique clustered constraint, while the GUID Ide carries the primary key
            // as a nonclustered index.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                            WHERE TABLE_NAME = 'MesaReserva')
                        BEGIN
                           CREATE TABLE MesaReserva(
                                Ide UNIQUEIDENTIFIER NOT NULL,
                                Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED,
                                Mesa__Ide UNIQUEIDENTIFIER NOT NULL,
                                Data DATETIME NOT NULL,
                                QtdePessoa INT NOT NULL,
                                Obs VARCHAR(100) NOT NULL,
                                UsuarioBloqueou__Ide UNIQUEIDENTIFIER NOT NULL,
                                DataBloqueio DATETIME NOT NULL,
                                UsuarioDesbloqueou__Ide UNIQUEIDENTIFIER NOT NULL,
                                DataDesbloqueou DATETIME NOT NULL,
                                PreBloqueio INT NOT NULL,
                                DataAlteracao DATETIME NOT NULL,
                                Status INT NOT NULL,
                                CONSTRAINT [PK_Ide_MesaReserva] PRIMARY KEY NONCLUSTERED
                                    (
                                        [Ide] ASC
                                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                    ) ON [PRIMARY]
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            /****************************************
             * ADICIONA COLUNA ReservaData na tabela Mesa
             * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de ReservaData na tabela Mesa");
            UpdateAutomaticUI.updateLog();
            // The column is NOT NULL, so every existing Mesa row takes the fixed 1900-01-01 date
            // from the default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Mesa'
                            AND COLUMN_NAME = 'ReservaData')
                        BEGIN
                            ALTER TABLE Mesa ADD ReservaData DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            /****************************************
             * ADICIONA COLUNA Reserva__Ide na tabela Mesa
             * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Reserva__Ide na tabela Mesa");
            UpdateAutomaticUI.updateLog();
            // Reserva__Ide is a NOT NULL UNIQUEIDENTIFIER, so existing Mesa rows receive the
            // literal default written here.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Mesa'
                            AND COLUMN_NAME = 'Reserva__Ide')
                        BEGIN
                            ALTER TABLE Mesa ADD Reserva__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.3.7.0
        /// </summary>
        public static void upVersion237()
        {
            // Adds an INT Status column with default 0 to six product-related tables under one log
            // entry. Only the first statement is preceded by updateLog.
            string sql = String.Empty;

            /****************************************
             * ADICIONANDO COLUNA STATUS
             * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas de status nas tabelas referentes ao cadastro de produtos");
            UpdateAutomaticUI.updateLog();
            // If Status is found on either Produtos or Produto, the ALTER on Produtos is skipped.
            // Otherwise existing rows take Status 0 from the default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Produtos ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Same pattern for the grade table, checked under Produtos_Grade or ProdutoGrade.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos_Grade' OR TABLE_NAME = 'ProdutoGrade')
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Produtos_Grade ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Checked under Produto_Foto or Foto; a Status column on either name skips the ALTER
            // on Produto_Foto.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produto_Foto' OR TABLE_NAME = 'Foto')
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Produto_Foto ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Checked under Produtos_Preco or ProdutoPreco before the ALTER on Produtos_Preco.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos_Preco' OR TABLE_NAME = 'ProdutoPreco')
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Produtos_Preco ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Produto_Comissao, and Estoque_Atual in the next step, are each looked up under a
            // single name.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Comissao'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Produto_Comissao ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Estoque_Atual'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Estoque_Atual ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.3.6.0
        /// </summary>
        public static void upVersion236()
        {
            // Seeds NFe_WebServices with ChaveURL rows copied from existing rows; no schema change
            // is made.
            string sql = String.Empty;

            /****************************************
             * ADICIONANDO COLUNAS DE NFCe Chave URL
             * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campos para Chave URL do NFCe");
            UpdateAutomaticUI.updateLog();
            // Every QRcodeURL row is copied with Servico set to 'ChaveURL' and a fresh Ide from
            // NEWID(), keeping UF, Ambiente, URL, Versao and Data_Alteracao; 27 QRcodeURL rows
            // yield 27 ChaveURL rows. The copy is skipped once any ChaveURL row exists. With no
            // QRcodeURL rows the insert adds nothing, so the guard stays open for the next run.
            sql = @"IF NOT EXISTS (SELECT * FROM NFe_WebServices 
                        WHERE Servico = 'ChaveURL')
                        BEGIN
                            INSERT INTO NFe_WebServices (UF, Ambiente, URL, Servico, Versao, Data_Alteracao, Ide) SELECT 
                                UF, Ambiente, URL, 'ChaveURL', Versao, Data_Alteracao, NEWID() FROM NFe_WebServices WHERE Servico = 'QRcodeURL'
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.3.5.0
        /// </summary>
        public static void upVersion235()
        {
            // Adds one Status column to Configuracao under a single logged step.
            string sql = String.Empty;

            /****************************************
             * ADICIONANDO COLUNA STATUS
             * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de status na tabela Configuração");
            UpdateAutomaticUI.updateLog();
            // Existing Configuracao rows get Status 0 through the default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Configuracao'
                            AND COLUMN_NAME = 'Status')
                        BEGIN
                            ALTER TABLE Configuracao ADD Status INT NOT NULL DEFAULT 0
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.3.4.0
        /// </summary>
        public static void upVersion234()
        {
            // Adds one Fuso_Horario column to Filial under a single logged step.
            string sql = String.Empty;

            /****************************************
             * ADICIONANDO COLUNA Fuso_Horario na tabela de Filial
             * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Fuso_Horario na tabela de Filial");
            UpdateAutomaticUI.updateLog();
            // Existing Filial rows take -3 from the default, and new rows inserted without a
            // Fuso_Horario value also get -3.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Filial'
                            AND COLUMN_NAME = 'Fuso_Horario')
                        BEGIN
                            ALTER TABLE Filial ADD Fuso_Horario INT NOT NULL DEFAULT (-3);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.3.3.0
        /// </summary>
        public static void upVersion233()
        {
            // Adds one Linhas column to Funcionario under a single logged step.
            string sql = String.Empty;

            /****************************************
             * ALTERANDO COLUNA QUE QUANTAS LINHAS EXIBE NOS CUPONS DO FUNCIONARIO
             * *************************************/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando linhas no cadastro do Funcionario");
            UpdateAutomaticUI.updateLog();
            // Existing Funcionario rows receive 50 from the default rather than 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario'
                            AND COLUMN_NAME = 'Linhas')
                        BEGIN
                            ALTER TABLE Funcionario ADD Linhas INT NOT NULL DEFAULT (50);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.3.2.0
        /// </summary>
        public static void upVersion232()
        {
            // Adds four columns to Layout_Ticket and two to Operacao, six guarded batches in all,
            // under one log entry.
            string sql = String.Empty;

            /*******
             * FLAG PARA INDICAR QUE O LAYOUT IMPRIME UM TICKET DE ORDEM DE SERVIFO
             * *******/
            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas para impressão de tickets de Ordem de Serviço");
            UpdateAutomaticUI.updateLog();
            // The lookup accepts two table names and two column spellings, with or without an
            // underscore. If any of the four combinations exists, the ALTER on Layout_Ticket is
            // skipped.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Layout_Ticket' OR TABLE_NAME = 'LayoutImpressao')
                            AND (COLUMN_NAME = 'Ticket_OS' OR COLUMN_NAME = 'TicketOS'))
                        BEGIN
                            ALTER TABLE Layout_Ticket ADD Ticket_OS  BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Operacao is looked up under a single table name and a single column spelling.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'Permite_Abertura_OS')
                        BEGIN
                            ALTER TABLE Operacao ADD Permite_Abertura_OS  BIT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            /*******
             * UNIQUEIDENTIFIER DO layout do ticket de ordem de serviço
             * *******/
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Operacao'
                            AND COLUMN_NAME = 'Layout_Ticket_OS__Ide')
                        BEGIN
                            ALTER TABLE Operacao ADD Layout_Ticket_OS__Ide  UNIQUEIDENTIFIER NOT NULL DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Same four-way lookup as for Ticket_OS; existing layouts read Ordenacao_Itens 0 from
            // the default.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Layout_Ticket' OR TABLE_NAME = 'LayoutImpressao')
                            AND (COLUMN_NAME = 'Ordenacao_Itens' OR COLUMN_NAME = 'OrdenacaoItens'))
                        BEGIN
                            ALTER TABLE Layout_Ticket ADD Ordenacao_Itens  INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // The default converts a character literal to VARBINARY, so the NOT NULL
            // VARBINARY(MAX) column can be added to a table that already holds rows.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Layout_Ticket' OR TABLE_NAME = 'LayoutImpressao')
                            AND (COLUMN_NAME = 'Foto_Cabecalho' OR COLUMN_NAME = 'FotoCabecalho'))
                        BEGIN
                            ALTER TABLE Layout_Ticket ADD Foto_Cabecalho [VARBINARY] (MAX) NOT NULL DEFAULT CONVERT(VARBINARY ,'');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Repeats the header-image step for the footer. The bracketed [VARBINARY] form in the
            // previous statement and the plain form here are equivalent in T-SQL.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Layout_Ticket' OR TABLE_NAME = 'LayoutImpressao')
                            AND (COLUMN_NAME = 'Foto_Rodape' OR COLUMN_NAME = 'FotoRodape'))
                        BEGIN
                            ALTER TABLE Layout_Ticket ADD Foto_Rodape VARBINARY(MAX) NOT NULL DEFAULT CONVERT(VARBINARY ,'');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Atualizações de Versões 2.3.1.0
        /// </summary>
        public static void upVersion231()
        {
            // Adds nine columns to Cli_For and three to Produto_Fornecedores under one log entry.
            // Each ADD is its own guarded batch, so a column that is already present is skipped
            // without affecting the others.
            string sql = String.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas para associação de produtos na tabela de de Clientes/Fornecedores");
            UpdateAutomaticUI.updateLog();

            // Cli_For
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Classe')
                        BEGIN
                            ALTER TABLE Cli_For ADD Classe INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Subclasse, Grupo and Familia follow the same INT NOT NULL DEFAULT (0) pattern as
            // Classe.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Subclasse')
                        BEGIN
                            ALTER TABLE Cli_For ADD Subclasse INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Grupo')
                        BEGIN
                            ALTER TABLE Cli_For ADD Grupo INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Familia')
                        BEGIN
                            ALTER TABLE Cli_For ADD Familia INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Marca, Area_Impressao and Classificacao_Mercadologica are UNIQUEIDENTIFIER columns
            // with a string literal default that SQL Server converts to the GUID type. The other
            // Cli_For additions are INT or VARCHAR.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Marca')
                        BEGIN
                            ALTER TABLE Cli_For ADD Marca UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Area_Impressao')
                        BEGIN
                            ALTER TABLE Cli_For ADD Area_Impressao UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Classificacao_Mercadologica')
                        BEGIN
                            ALTER TABLE Cli_For ADD Classificacao_Mercadologica UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Classe_Imposto is an INT here, unlike the three GUID columns just before it.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Classe_Imposto')
                        BEGIN
                            ALTER TABLE Cli_For ADD Classe_Imposto INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Indicador_Escala is VARCHAR(1), so it holds at most one character.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Indicador_Escala')
                        BEGIN
                            ALTER TABLE Cli_For ADD Indicador_Escala VARCHAR(1) NOT NULL DEFAULT ('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);

            // Produto_Fornecedores
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Fornecedores'
                            AND COLUMN_NAME = 'Produto__Codigo_Grade')
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ADD Produto__Codigo_Grade VARCHAR(40) NOT NULL DEFAULT('');
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            // Produto_Fornecedores gets Produto__Codigo_Grade as VARCHAR(40), and Produto__Tamanho
            // and Produto__Cor as INT with default 0, each under its own column guard.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Fornecedores'
                            AND COLUMN_NAME = 'Produto__Tamanho')
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ADD Produto__Tamanho INT NOT NULL DEFAULT(0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produto_Fornecedores'
                            AND COLUMN_NAME = 'Produto__Cor')
                        BEGIN
                            ALTER TABLE Produto_Fornecedores ADD Produto__Cor INT NOT NULL DEFAULT(0);
                        END";
            // Final batch of the method; existing Produto_Fornecedores rows read Produto__Cor 0
            // from the default.
            AtualizaBancoBLL.runCommandDB(sql);
        }
    }
}
