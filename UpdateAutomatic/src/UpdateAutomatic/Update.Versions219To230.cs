/*
 * Schema migration steps for database versions 219 through 230, each a static method on the
 * partial Update class. Every step adds a message to UpdateAutomaticUI.logHistory, refreshes it
 * with updateLog, then sends a T-SQL batch through AtualizaBancoBLL.runCommandDB. Most batches add
 * one column only when INFORMATION_SCHEMA.COLUMNS shows it missing, so rerunning a method skips
 * work already done. upVersion228 instead moves the Produtos_Grade primary key after removing
 * duplicate rows, upVersion219 fills in the column it adds, and upVersion229 hands off to
 * upVersion215. Nothing here catches exceptions, so a failing command ends its method at that
 * step.
 */
using System.ServiceProcess;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using System.Windows;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Ribbon;
using System.Data.Entity.Infrastructure;
using System.Xml.Serialization;
using BLL;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Adds order-reference columns to Movimento, Produtos and Movimento_Produto, one guarded
        /// command each. The steps do not depend on one another. If one throws, the ones after it
        /// do not run, but the columns already added stay. Because every ALTER sits behind an IF
        /// NOT EXISTS check, running the method again adds only the columns still missing.
        /// </summary>
        public static void upVersion230()
        {
            string sql = string.Empty;

            // The message is added and updateLog is called before the command runs, so the entry
            // is already pushed out if runCommandDB throws on the next statement. The same
            // Add-then-updateLog pair comes before the steps throughout this file.
            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna xNEmp na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // The check filters INFORMATION_SCHEMA.COLUMNS on table and column name only, with no
            // TABLE_SCHEMA filter, so a same-named table in any schema that has the column makes
            // the ALTER skip. The DEFAULT is what lets a NOT NULL column be added to a table that
            // already has rows: SQL Server fills each existing Movimento row with the empty string
            // while adding the column.
            sql =
                "IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento'\r\n                            AND COLUMN_NAME = 'xNEmp')\r\n                        BEGIN\r\n                            ALTER TABLE Movimento ADD xNEmp VARCHAR(22) NOT NULL DEFAULT ('');\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna xPed na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // Same pattern as xNEmp, but 60 characters wide. Existing rows get the empty string.
            sql =
                "IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento'\r\n                            AND COLUMN_NAME = 'xPed')\r\n                        BEGIN\r\n                            ALTER TABLE Movimento ADD xPed VARCHAR(60) NOT NULL DEFAULT ('');\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna xCont na tabela Movimento");
            UpdateAutomaticUI.updateLog();

            // xCont shares the 60-character width of xPed on Movimento and also defaults to the
            // empty string.
            sql =
                "IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento'\r\n                            AND COLUMN_NAME = 'xCont')\r\n                        BEGIN\r\n                            ALTER TABLE Movimento ADD xCont VARCHAR(60) NOT NULL DEFAULT ('');\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna xPed na tabela Produtos");
            UpdateAutomaticUI.updateLog();

            // The check accepts either Produtos or Produto as the table name, so the column counts
            // as present if it exists on either table. The ALTER itself only names Produtos. Here
            // xPed is 15 characters wide, narrower than the 60 used for Movimento.xPed above.
            sql =
                "IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')\r\n                            AND COLUMN_NAME = 'xPed')\r\n                        BEGIN\r\n                            ALTER TABLE Produtos ADD xPed VARCHAR(15) NOT NULL DEFAULT ('');\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna nItemPed na tabela Produtos");
            UpdateAutomaticUI.updateLog();

            // nItemPed is stored as VARCHAR(6), text rather than a number, so existing rows get
            // the empty string and not zero.
            sql =
                "IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')\r\n                            AND COLUMN_NAME = 'nItemPed')\r\n                        BEGIN\r\n                            ALTER TABLE Produtos ADD nItemPed VARCHAR(6) NOT NULL DEFAULT ('');\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna xPed na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // Same widths as the matching Produtos columns: 15 for xPed here and 6 for nItemPed in
            // the next step.
            sql =
                "IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento_Produto'\r\n                            AND COLUMN_NAME = 'xPed')\r\n                        BEGIN\r\n                            ALTER TABLE Movimento_Produto ADD xPed VARCHAR(15) NOT NULL DEFAULT ('');\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna nItemPed na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // This check names only Movimento_Produto, with no alternate table spelling as in the
            // Produtos steps.
            sql =
                "IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento_Produto'\r\n                            AND COLUMN_NAME = 'nItemPed')\r\n                        BEGIN\r\n                            ALTER TABLE Movimento_Produto ADD nItemPed VARCHAR(6) NOT NULL DEFAULT ('');\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Runs upVersion215 as the whole of the version 229 step. It adds no log message of its
        /// own, so any log lines come from upVersion215.
        /// </summary>
        public static void upVersion229()
        {
            upVersion215();
        }
        /// <summary>
        /// Moves the Produtos_Grade primary key from Ordem to Ide. All three commands run only when
        /// AtualizaBancoBLL.HasPrimaryKey returns true for the table and Ordem. When it returns
        /// false, the method logs its message and changes nothing.
        /// </summary>
        public static void upVersion228()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando chave primária da tabela Produtos Grade");
            UpdateAutomaticUI.updateLog();

            if (AtualizaBancoBLL.HasPrimaryKey("Produtos_Grade", "Ordem"))
            {
                // The old key must go first because a table can hold only one primary key, so the
                // new constraint on Ide could not be added while this one exists.
                AtualizaBancoBLL.dropPrimaryKey("Produtos_Grade", "Ordem");

                // Keeps one row per Ide. A row is deleted when another row with the same Ide has a
                // smaller Ordem. For Ide A with rows at Ordem 1, 3 and 5, MIN(Ordem) is 1, so the
                // rows at 3 and 5 are removed and 1 stays. Because Ordem was the primary key until
                // the drop above, its values are unique and not null, so exactly one row per Ide
                // survives.
                sql =
                    "DELETE \r\n                            FROM Produtos_Grade \r\n                            WHERE Ordem > \r\n                                (SELECT MIN(Ordem) \r\n                                FROM Produtos_Grade pg2 \r\n                                WHERE Produtos_Grade.Ide = pg2.Ide)";

                AtualizaBancoBLL.runCommandDB(sql);

                // Must run after the delete, since adding a primary key on Ide fails while any Ide
                // value appears twice. NONCLUSTERED builds the key as a separate index, leaving
                // the table's clustered index or heap as it was.
                sql =
                    "ALTER TABLE Produtos_Grade \r\n                            ADD CONSTRAINT PK_Ide_Produtos_Grade\r\n                            PRIMARY KEY NONCLUSTERED (Ide)";

                AtualizaBancoBLL.runCommandDB(sql);
            }
        }
        /// <summary>
        /// Adds a flag to Operacao and a related-movement reference to Movimento, each behind its
        /// own existence check.
        /// </summary>
        public static void upVersion227()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de emissão de NF sem recebimento na tabela de Operação");
            UpdateAutomaticUI.updateLog();

            // BIT with DEFAULT (0) starts every existing Operacao row with the flag at 0.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Operacao'\r\n                            AND COLUMN_NAME = 'Emitir_NF_Sem_Receb')\r\n                        BEGIN\r\n                            ALTER TABLE Operacao ADD Emitir_NF_Sem_Receb BIT NOT NULL DEFAULT (0);\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando coluna de Movimento Relacionado na tabela de Movimento");
            UpdateAutomaticUI.updateLog();

            // The check also looks for MovimentoRelacionadoPai__Ide. If either name is already on
            // Movimento, nothing is added, so a table that has only the second name gets no
            // Mov_Relacionado__Ide column. Existing rows otherwise take the identifier written in
            // the DEFAULT clause, since the column is NOT NULL.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento'\r\n                            AND (COLUMN_NAME = 'Mov_Relacionado__Ide' OR COLUMN_NAME = 'MovimentoRelacionadoPai__Ide'))\r\n                        BEGIN\r\n                            ALTER TABLE Movimento ADD Mov_Relacionado__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds one quantity column to Transferencia_Produto.
        /// </summary>
        public static void upVersion226()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Qtde_Conferencia na tabela Transferencia_Produto");
            UpdateAutomaticUI.updateLog();

            // DECIMAL(18, 5) holds up to 13 digits before the decimal point and 5 after, so 12.5
            // is stored as 12.50000. Existing rows start at 0.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Transferencia_Produto'\r\n                            AND COLUMN_NAME = 'Qtde_Conferencia')\r\n                        BEGIN\r\n                            ALTER TABLE Transferencia_Produto ADD Qtde_Conferencia DECIMAL(18, 5) NOT NULL DEFAULT 0\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds three Combinado columns to Produtos, each with its own log line and check. As in
        /// the other Produtos steps, the checks also accept a table named Produto, while each ALTER
        /// names only Produtos.
        /// </summary>
        public static void upVersion225()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Combinado na tabela de Produtos");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')\r\n                            AND COLUMN_NAME = 'Combinado')\r\n                        BEGIN\r\n                            ALTER TABLE Produtos ADD Combinado BIT NOT NULL DEFAULT(0)\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Combinado_Qtde_Maxima na tabela de Produtos");
            UpdateAutomaticUI.updateLog();

            // INT with DEFAULT (0), so every existing product starts with 0 here.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                           (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')\r\n                            AND COLUMN_NAME = 'Combinado_Qtde_Maxima')\r\n                        BEGIN\r\n                            ALTER TABLE Produtos ADD Combinado_Qtde_Maxima INT NOT NULL DEFAULT (0);\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de Combinado_Classificacao__Ide na tabela de Produtos");
            UpdateAutomaticUI.updateLog();

            // The identifier column is NOT NULL, so existing rows take the value written in the
            // DEFAULT clause rather than NULL.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            (TABLE_NAME = 'Produtos' OR TABLE_NAME = 'Produto')\r\n                            AND COLUMN_NAME = 'Combinado_Classificacao__Ide')\r\n                        BEGIN\r\n                            ALTER TABLE Produtos ADD Combinado_Classificacao__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds three closing columns to Movimento_OS under a single log message. The log shows one
        /// entry for all three commands, so a failure in the second or third step has no entry of
        /// its own.
        /// </summary>
        public static void upVersion224()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando colunas de fechamento de OS na tabela Movimento OS");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento_OS'\r\n                            AND COLUMN_NAME = 'Fechada')\r\n                        BEGIN\r\n                            ALTER TABLE Movimento_OS ADD Fechada BIT NOT NULL DEFAULT (0);\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // DATETIME NOT NULL, so existing rows receive the fixed datetime in the DEFAULT clause
            // instead of NULL.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento_OS'\r\n                            AND COLUMN_NAME = 'Data_Retirada')\r\n                        BEGIN\r\n                            ALTER TABLE Movimento_OS ADD Data_Retirada DATETIME NOT NULL DEFAULT('1900-01-01 00:00:00');\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // Retirado_Por is 50 characters wide and starts empty on existing rows.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento_OS'\r\n                            AND COLUMN_NAME = 'Retirado_Por')\r\n                        BEGIN\r\n                            ALTER TABLE Movimento_OS ADD Retirado_Por VARCHAR(50) NOT NULL DEFAULT ('');\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds the same INT column to two tables, with a separate log line and check for each.
        /// </summary>
        public static void upVersion223()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Tipo_Baixa_Composicao na tabela Produtos_Composicao");
            UpdateAutomaticUI.updateLog();

            // The check matches two table spellings and two column spellings. Any pairing of them,
            // such as TipoBaixaComposicao on ProdutoComposicao, counts as already present and
            // skips the ALTER on Produtos_Composicao.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            (TABLE_NAME = 'Produtos_Composicao' OR TABLE_NAME = 'ProdutoComposicao')\r\n                            AND (COLUMN_NAME = 'Tipo_Baixa_Composicao' OR COLUMN_NAME = 'TipoBaixaComposicao'))\r\n                        BEGIN\r\n                            ALTER TABLE Produtos_Composicao ADD Tipo_Baixa_Composicao INT NOT NULL DEFAULT(0)\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Tipo_Baixa_Composicao na tabela Movimento_Produto");
            UpdateAutomaticUI.updateLog();

            // This check uses only the one table name and the one column name, unlike the check
            // above.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento_Produto'\r\n                            AND COLUMN_NAME = 'Tipo_Baixa_Composicao')\r\n                        BEGIN\r\n                            ALTER TABLE Movimento_Produto ADD Tipo_Baixa_Composicao INT NOT NULL DEFAULT(0)\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds fifteen Filial columns: two INT indicators and thirteen VARCHAR fields, one guarded
        /// command each. A failure partway leaves the earlier columns in place, and a rerun adds
        /// only the rest.
        /// </summary>
        public static void upVersion222()
        {
            string sql = string.Empty;

            // Ind_Atividade
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Indicador Tipo Atividade na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            // INT NOT NULL with DEFAULT(0), so every existing Filial row starts at 0.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'Ind_Atividade')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD Ind_Atividade INT NOT NULL DEFAULT(0)\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // Ind_Perfil
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Indicador Perfil Apresentacao na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'Ind_Perfil')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD Ind_Perfil INT NOT NULL DEFAULT(0)\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // Nome_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Nome_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'Nome_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD Nome_Contador VARCHAR(100) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // CPF_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo CPF_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            // Fixed-length fields get exactly their digit count as width: 11 here, then 14, 8 and
            // 2 in the CNPJ, CEP and UF steps. A CPF or CNPJ written with its punctuation would be
            // longer than the column.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'CPF_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD CPF_Contador VARCHAR(11) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // CNPJ_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo CNPJ_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'CNPJ_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD CNPJ_Contador VARCHAR(14) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // CRC_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo CRC_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            // The VARCHAR columns from here on all default to the empty string, so no existing
            // Filial row holds NULL in them.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'CRC_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD CRC_Contador VARCHAR(15) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // CEP_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo CEP_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'CEP_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD CEP_Contador VARCHAR(8) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // Endereco_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Endereco_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'Endereco_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD Endereco_Contador VARCHAR(60) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // Numero_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Numero_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'Numero_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD Numero_Contador VARCHAR(10) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // Complemento_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Complemento_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'Complemento_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD Complemento_Contador VARCHAR(60) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // Bairro_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Bairro_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'Bairro_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD Bairro_Contador VARCHAR(60) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // Cidade_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Cidade_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'Cidade_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD Cidade_Contador VARCHAR(60) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // UF_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo UF_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'UF_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD UF_Contador VARCHAR(2) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // Telefone_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Telefone_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'Telefone_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD Telefone_Contador VARCHAR(11) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // Email_Contador
            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo Email_Contador na tabela de Filial");
            UpdateAutomaticUI.updateLog();

            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Filial'\r\n                            AND COLUMN_NAME = 'Email_Contador')\r\n                        BEGIN\r\n                            ALTER TABLE Filial ADD Email_Contador VARCHAR(50) NOT NULL DEFAULT('')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds one identifier column to Movimento_Mesa.
        /// </summary>
        public static void upVersion221()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Mesa_Associada__Ide na tabela Movimento_Mesa");
            UpdateAutomaticUI.updateLog();

            // NOT NULL with a fixed DEFAULT, so existing rows take the value written in the
            // statement.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Movimento_Mesa'\r\n                            AND COLUMN_NAME = 'Mesa_Associada__Ide')\r\n                        BEGIN\r\n                            ALTER TABLE Movimento_Mesa ADD Mesa_Associada__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds a bank-account reference column to Formas_Pagamento.
        /// </summary>
        public static void upVersion220()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando Ide de Conta Corrente na tabela Formas Pagamento");
            UpdateAutomaticUI.updateLog();

            // 'Formas_Pagamento ' has a trailing space inside the quotes. SQL Server ignores
            // trailing spaces when comparing strings with =, so it still matches the table
            // Formas_Pagamento. The check also accepts FormaPagamento and ContaBancaria__Ide, so
            // any of those pairings skips the ALTER.
            sql =
				"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            (TABLE_NAME = 'Formas_Pagamento ' OR TABLE_NAME = 'FormaPagamento')\r\n                            AND (COLUMN_NAME = 'Conta_Corrente__Ide' OR COLUMN_NAME = 'ContaBancaria__Ide')) \r\n                            BEGIN\r\n                                ALTER TABLE Formas_Pagamento ADD Conta_Corrente__Ide [uniqueidentifier] NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')\r\n                            END";

            AtualizaBancoBLL.runCommandDB(sql);
        }
        /// <summary>
        /// Adds Tipo_Baixa_Estoque to Operacao, then sets it to 2 on rows where Estoque is 1.
        /// </summary>
        public static void upVersion219()
        {
            string sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando campo de tipo de baixa de estoque na tabela de Operacao");
            UpdateAutomaticUI.updateLog();

            // The ALTER is guarded like the others. Every existing row gets 0, which the UPDATE
            // below relies on to pick which rows to change.
            sql =
                "IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE\r\n                            TABLE_NAME = 'Operacao'\r\n                            AND COLUMN_NAME = 'Tipo_Baixa_Estoque')\r\n                        BEGIN\r\n                            ALTER TABLE Operacao ADD \r\n                                Tipo_Baixa_Estoque INT NOT NULL DEFAULT(0)\r\n                        END";

            AtualizaBancoBLL.runCommandDB(sql);

            // string.Format puts 2 in place of {0}. Only rows with Estoque = 1 that still hold the
            // default 0 change: Estoque 1 with 0 becomes 2, Estoque 0 stays 0, and Estoque 1 with
            // any other value keeps it. The UPDATE has no existence guard and runs on every call,
            // but this condition means a rerun leaves values already set unchanged.
            sql = string.Format(
                "BEGIN \r\n                            UPDATE Operacao\r\n                            SET Tipo_Baixa_Estoque = {0}\r\n                            WHERE Estoque = 1 AND Tipo_Baixa_Estoque = 0;\r\n                        END", 2);

            // This is a separate call after the ALTER. SQL Server compiles a batch before running
            // it and rejects an UPDATE that names a column of an existing table that is not there
            // yet.
            AtualizaBancoBLL.runCommandDB(sql);
        }
    }
}
