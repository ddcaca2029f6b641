/*
 * Moves the employee table to GUID identity. It renames Funcionarios to Funcionario, gives every
 * employee row a new UNIQUEIDENTIFIER Ide, moves the primary key from Codigo to Ide, adds an
 * integer identity Id, and adds Permissao_Grupo__Ide and Status columns. Then, for each table that
 * points at an employee through an old Codigo value, it adds a matching __Ide column and copies
 * the employee's Ide across by joining on Codigo. Every statement goes through
 * BLL.AtualizaBancoBLL.runCommandDB, and progress lines go into logHistory and updateLog, reached
 * through the static import of UpdateAutomaticUI. Order matters: the rename comes first because
 * every later statement names Funcionario, and every copy comes after Funcionario.Ide has been
 * filled.
 */
using static UpdateAutomatic.UpdateAutomaticUI;

namespace UpdateAutomatic
{
    public partial class Update
    {
        /// <summary>
        /// Runs the version 188 schema steps in one fixed sequence and returns nothing. Each step
        /// sends its own statement on its own runCommandDB call, so this method does not group the
        /// steps into one batch. Most ALTERs are guarded by INFORMATION_SCHEMA checks, and each
        /// copy only writes rows still holding the column default. Because of that, running the
        /// method again on a migrated database finds each column present, leaves each key in place
        /// and skips rows already linked. How a failing statement is reported depends on
        /// runCommandDB.
        /// </summary>
        public static void upVersion188()
        {
            // Reused for every statement. The empty starting value is overwritten before the first
            // runCommandDB call and never sent.
            string cmdSQL = string.Empty;

            // Each step adds a line to logHistory and then calls updateLog, so the message is
            // shown before its statement runs. If a statement throws, the last message shown names
            // the step that was running.
            logHistory.Add("          > Renomeando tabela Funcionarios para Funcionario");
            updateLog();

            // The check reads INFORMATION_SCHEMA.COLUMNS with only a table name, so it is true
            // when a table named Funcionarios has at least one column, that is, when the table
            // still exists under the old name. sp_rename then renames the table itself. On a
            // database already renamed the check is false and nothing happens, so this step can be
            // repeated.
            cmdSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionarios') 
                            BEGIN
                                exec sp_rename 'Funcionarios', 'Funcionario'
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Ide na tabela de Funcionario");
            updateLog();

            // Ide is NOT NULL, so SQL Server has to give existing rows a value when the column is
            // added. The DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) supplies that value to every
            // current row. The next UPDATE, and every copy further down, tests for that same
            // default to find rows not yet handled.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario'
                            AND COLUMN_NAME = 'Ide')
                        BEGIN
                            ALTER TABLE Funcionario ADD 
                                Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Atualizando Ides novos");
            updateLog();

            // Gives each row still holding the column default its own NEWID() value. Rows that
            // already got an Ide on an earlier run are left untouched, so their GUIDs stay the
            // same across runs. This must run before the key is moved, because a primary key on
            // Ide would reject several rows sharing the default. It must also run before every
            // copy below, since they read Funcionario.Ide.
            cmdSQL = @"UPDATE Funcionario SET Ide = NEWID() WHERE Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            // The key is only swapped while Codigo still holds it, so a database that was already
            // migrated skips this whole block. Example: a table keyed on Codigo with rows Codigo 1
            // and Codigo 2 ends up keyed on those rows' two distinct Ide values, while Codigo
            // stays as an ordinary column.
            if (BLL.AtualizaBancoBLL.HasPrimaryKey("Funcionario", "Codigo"))
            {
                // The old key has to be dropped first because a table can have only one primary
                // key, so adding PK_Ide_Funcionario while the Codigo key exists would fail.
                BLL.AtualizaBancoBLL.dropPrimaryKey("Funcionario", "Codigo");

                // The new key on Ide is declared NONCLUSTERED. SQL Server allows one clustered
                // index per table, and the statement after this block puts that index on the new
                // Id column.
                cmdSQL = @"ALTER TABLE Funcionario 
                            ADD CONSTRAINT PK_Ide_Funcionario
                            PRIMARY KEY NONCLUSTERED (Ide)";
                BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);
            }

            // With IDENTITY(1,1), SQL Server numbers the existing rows as it adds the column,
            // starting at 1 and rising by 1, so the NOT NULL column needs no default. UNIQUE
            // CLUSTERED makes Id the table's clustered index. The column check means a second run
            // adds nothing. This statement runs whether or not the key block above was entered.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario'
                            AND COLUMN_NAME = 'Id') 
                            BEGIN
                                ALTER TABLE Funcionario ADD Id INT NOT NULL IDENTITY(1,1) UNIQUE CLUSTERED
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando coluna Permissao_Grupo__Ide na tabela Funcionario");
            updateLog();

            // The column is added with the default and is not filled from any other table in this
            // method, so every existing employee keeps the default value for this column.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario'
                            AND COLUMN_NAME = 'Permissao_Grupo__Ide')
                        BEGIN
                            ALTER TABLE Funcionario ADD Permissao_Grupo__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT(CAST(0x0 AS UNIQUEIDENTIFIER));
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando coluna Status na tabela Funcionario");
            updateLog();

            // DEFAULT(0) gives every existing Funcionario row a Status of 0. Only the column is
            // checked here, since the table was renamed to Funcionario above and the earlier
            // ALTERs already needed it.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario'
                            AND COLUMN_NAME = 'Status') 
                            BEGIN
                                ALTER TABLE Funcionario ADD Status INT NOT NULL DEFAULT(0)
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando coluna Status na tabela FuncionariosPermissoes");
            updateLog();

            // Unlike the Funcionario step, this condition first tests that FuncionariosPermissoes
            // has any column at all. On a database without that table the whole condition is false
            // and no ALTER is attempted. When the table exists, existing rows get Status 0.
            cmdSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'FuncionariosPermissoes') AND 
                        NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FuncionariosPermissoes'
                            AND COLUMN_NAME = 'Status') 
                            BEGIN
                                ALTER TABLE FuncionariosPermissoes ADD Status INT NOT NULL DEFAULT(0)
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando coluna Status na tabela Funcionario_Filial");
            updateLog();

            // Uses the same two-part guard as FuncionariosPermissoes: Funcionario_Filial must
            // exist and must lack Status before the column is added with 0 for existing rows.
            cmdSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Funcionario_Filial') AND 
                        NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario_Filial'
                            AND COLUMN_NAME = 'Status') 
                            BEGIN
                                ALTER TABLE Funcionario_Filial ADD Status INT NOT NULL DEFAULT(0)
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando coluna Status na tabela Funcionario_Operacao");
            updateLog();

            // Uses the same guard for Funcionario_Operacao. After this block, each of the three
            // permission and link tables that exists carries a Status column defaulting to 0.
            cmdSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Funcionario_Operacao') AND 
                        NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario_Operacao'
                            AND COLUMN_NAME = 'Status') 
                            BEGIN
                                ALTER TABLE Funcionario_Operacao ADD Status INT NOT NULL DEFAULT(0)
                            END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Funcionario__Ide na tabela de Funcionario_Filial");
            updateLog();

            // Funcionario__Ide will hold the GUID of the employee a Funcionario_Filial row points
            // to. It starts at the default so the following UPDATE can tell which rows are not yet
            // linked.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario_Filial'
                            AND COLUMN_NAME = 'Funcionario__Ide')
                        BEGIN
                            ALTER TABLE Funcionario_Filial ADD 
                                Funcionario__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // The old link is Funcionario_Filial.Funcionario__Codigo, matched against
            // Funcionario.Codigo in an UPDATE ... FROM join. Example: a row with
            // Funcionario__Codigo 5 receives the Ide of the employee whose Codigo is 5. If no
            // employee has Codigo 5, the row keeps the default. Only rows still at the default are
            // written, so a rerun leaves earlier copies alone. The table-existence check wraps
            // only this copy, not the ALTER above.
            cmdSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Funcionario_Filial')
                        BEGIN
                            UPDATE Funcionario_Filial SET 
                            Funcionario__Ide = Funcionario.Ide
                            FROM Funcionario_Filial, Funcionario
                            WHERE Funcionario.Codigo = Funcionario_Filial.Funcionario__Codigo AND 
                                  Funcionario_Filial.Funcionario__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Funcionario__Ide na tabela de Funcionario_Operacao");
            updateLog();

            // This is the same add-then-copy pair as for Funcionario_Filial, applied here to
            // Funcionario_Operacao.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario_Operacao'
                            AND COLUMN_NAME = 'Funcionario__Ide')
                        BEGIN
                            ALTER TABLE Funcionario_Operacao ADD 
                                Funcionario__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Joins on Funcionario_Operacao.Funcionario__Codigo. A row whose code matches no
            // employee, or holds NULL, is left at the default, because NULL never equals a Codigo
            // in the join.
            cmdSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Funcionario_Operacao')
                        BEGIN
                            UPDATE Funcionario_Operacao SET 
                            Funcionario__Ide = Funcionario.Ide
                            FROM Funcionario_Operacao, Funcionario
                            WHERE Funcionario.Codigo = Funcionario_Operacao.Funcionario__Codigo AND 
                                  Funcionario_Operacao.Funcionario__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Funcionario__Ide na tabela de FuncionariosPermissoes");
            updateLog();

            // Adds the GUID link to FuncionariosPermissoes with the default, so the copy below can
            // find unlinked rows.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'FuncionariosPermissoes'
                            AND COLUMN_NAME = 'Funcionario__Ide')
                        BEGIN
                            ALTER TABLE FuncionariosPermissoes ADD 
                                Funcionario__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // FuncionariosPermissoes keeps its old link in a column named FuncionarioID rather
            // than Funcionario__Codigo, so the join reads that column against Funcionario.Codigo.
            cmdSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'FuncionariosPermissoes')
                        BEGIN
                            UPDATE FuncionariosPermissoes SET 
                            Funcionario__Ide = Funcionario.Ide
                            FROM FuncionariosPermissoes, Funcionario
                            WHERE Funcionario.Codigo = FuncionariosPermissoes.FuncionarioID AND 
                                  FuncionariosPermissoes.Funcionario__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Funcionario__Ide na tabela de Movimento");
            updateLog();

            // In Movimento the employee link is the seller column Vendedor__Codigo, and the new
            // GUID column is Vendedor__Ide. From here on, the ALTER and UPDATE pairs have no
            // table-existence check, so Movimento and each later table must exist for them to run.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Vendedor__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD 
                                Vendedor__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            // Copies the seller's Ide by matching Movimento.Vendedor__Codigo to
            // Funcionario.Codigo. Example: a sale with Vendedor__Codigo 3 gets the Ide of employee
            // 3. A sale whose seller code matches no employee keeps the default.
            cmdSQL = @"UPDATE Movimento SET 
                        Vendedor__Ide = Funcionario.Ide
                        FROM Movimento, Funcionario
                        WHERE Funcionario.Codigo = Movimento.Vendedor__Codigo AND 
                              Movimento.Vendedor__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Efetivado_Por__Ide na tabela de Movimento");
            updateLog();
            // Movimento gets five employee GUID columns in turn: for the seller, Efetivado_Por,
            // Desefetivado_Por, EfetivadoEstoquePor and EfetivadoFinanceiroPor. Each pair first
            // adds the column, then copies from the matching old column.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Efetivado_Por__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD 
                                Efetivado_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            // The old column here is Efetivado_Por, with no __Codigo suffix, so the join compares
            // it directly to Funcionario.Codigo.
            cmdSQL = @"UPDATE Movimento SET 
                        Efetivado_Por__Ide = Funcionario.Ide
                        FROM Movimento, Funcionario
                        WHERE Funcionario.Codigo = Movimento.Efetivado_Por AND 
                              Movimento.Efetivado_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Desefetivado_Por__Ide na tabela de Movimento");
            updateLog();
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Desefetivado_Por__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD 
                                Desefetivado_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            // Desefetivado_Por follows the same pattern. Rows whose Desefetivado_Por matches no
            // employee, including rows where it is NULL, keep the default.
            cmdSQL = @"UPDATE Movimento SET 
                        Desefetivado_Por__Ide = Funcionario.Ide
                        FROM Movimento, Funcionario
                        WHERE Funcionario.Codigo = Movimento.Desefetivado_Por AND 
                              Movimento.Desefetivado_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Efetivado_Estoque_Por__Ide na tabela de Movimento");
            updateLog();
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Efetivado_Estoque_Por__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD 
                                Efetivado_Estoque_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // The new column is spelled with underscores, Efetivado_Estoque_Por__Ide, while the
            // source column is EfetivadoEstoquePor without them. Each name must match the schema
            // exactly as written for the statement to bind.
            cmdSQL = @"UPDATE Movimento SET 
                        Efetivado_Estoque_Por__Ide = Funcionario.Ide
                        FROM Movimento, Funcionario
                        WHERE Funcionario.Codigo = Movimento.EfetivadoEstoquePor AND 
                              Movimento.Efetivado_Estoque_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Efetivado_Financeiro_Por__Ide na tabela de Movimento");
            updateLog();
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento'
                            AND COLUMN_NAME = 'Efetivado_Financeiro_Por__Ide')
                        BEGIN
                            ALTER TABLE Movimento ADD 
                                Efetivado_Financeiro_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Has the same spelling difference: the copy reads EfetivadoFinanceiroPor into
            // Efetivado_Financeiro_Por__Ide.
            cmdSQL = @"UPDATE Movimento SET 
                        Efetivado_Financeiro_Por__Ide = Funcionario.Ide
                        FROM Movimento, Funcionario
                        WHERE Funcionario.Codigo = Movimento.EfetivadoFinanceiroPor AND 
                              Movimento.Efetivado_Financeiro_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Vendedor__Ide na tabela de Movimento_Produto");
            updateLog();

            // Movimento_Produto gets its own Vendedor__Ide, filled from its own Vendedor__Codigo
            // rather than from the parent Movimento row, so an item's seller can differ from the
            // sale's seller.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Vendedor__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD 
                                Vendedor__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            cmdSQL = @"UPDATE Movimento_Produto SET 
                        Vendedor__Ide = Funcionario.Ide
                        FROM Movimento_Produto, Funcionario
                        WHERE Funcionario.Codigo = Movimento_Produto.Vendedor__Codigo AND 
                              Movimento_Produto.Vendedor__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Cancelado_Funcionario__Ide na tabela de Movimento_Produto");
            updateLog();
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Produto'
                            AND COLUMN_NAME = 'Cancelado_Funcionario__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD 
                                Cancelado_Funcionario__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Fills Cancelado_Funcionario__Ide from Cancelado_Funcionario. Rows whose
            // Cancelado_Funcionario matches no Codigo stay at the default.
            cmdSQL = @"UPDATE Movimento_Produto SET 
                        Cancelado_Funcionario__Ide = Funcionario.Ide
                        FROM Movimento_Produto, Funcionario
                        WHERE Funcionario.Codigo = Movimento_Produto.Cancelado_Funcionario AND 
                              Movimento_Produto.Cancelado_Funcionario__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Garcom_Abertura__Ide na tabela de Movimento_Mesa");
            updateLog();
            // Movimento_Mesa links the employee in Garcom_Abertura. The new column starts at the
            // default until the copy below.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Movimento_Mesa'
                            AND COLUMN_NAME = 'Garcom_Abertura__Ide')
                        BEGIN
                            ALTER TABLE Movimento_Mesa ADD 
                                Garcom_Abertura__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Matches Movimento_Mesa.Garcom_Abertura to Funcionario.Codigo, touching only rows
            // still at the default.
            cmdSQL = @"UPDATE Movimento_Mesa SET 
                        Garcom_Abertura__Ide = Funcionario.Ide
                        FROM Movimento_Mesa, Funcionario
                        WHERE Funcionario.Codigo = Movimento_Mesa.Garcom_Abertura AND 
                              Movimento_Mesa.Garcom_Abertura__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Usuario_Caixa__Ide na tabela de Financeiro_Caixa");
            updateLog();
            // Financeiro_Caixa keeps the user link in Usuario_Caixa__Codigo. The copy below fills
            // Usuario_Caixa__Ide from it.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa'
                            AND COLUMN_NAME = 'Usuario_Caixa__Ide')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa ADD 
                                Usuario_Caixa__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            cmdSQL = @"UPDATE Financeiro_Caixa SET 
                        Usuario_Caixa__Ide = Funcionario.Ide
                        FROM Financeiro_Caixa, Funcionario
                        WHERE Funcionario.Codigo = Financeiro_Caixa.Usuario_Caixa__Codigo AND 
                              Financeiro_Caixa.Usuario_Caixa__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Abertura_Usuario__Ide na tabela de Financeiro_Caixa_Mov");
            updateLog();
            // Financeiro_Caixa_Mov has two employee links, the opening user and the closing user,
            // each handled by its own add-then-copy pair.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa_Mov'
                            AND COLUMN_NAME = 'Abertura_Usuario__Ide')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa_Mov ADD 
                                Abertura_Usuario__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Matches Abertura_Usuario to Funcionario.Codigo.
            cmdSQL = @"UPDATE Financeiro_Caixa_Mov SET 
                        Abertura_Usuario__Ide = Funcionario.Ide
                        FROM Financeiro_Caixa_Mov, Funcionario
                        WHERE Funcionario.Codigo = Financeiro_Caixa_Mov.Abertura_Usuario AND 
                              Financeiro_Caixa_Mov.Abertura_Usuario__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);



            logHistory.Add("          > Adicionando campo de Fechamento_Usuario__Ide na tabela de Financeiro_Caixa_Mov");
            updateLog();
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Caixa_Mov'
                            AND COLUMN_NAME = 'Fechamento_Usuario__Ide')
                        BEGIN
                            ALTER TABLE Financeiro_Caixa_Mov ADD 
                                Fechamento_Usuario__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Matches Fechamento_Usuario to Funcionario.Codigo. A row with no matching closing
            // user keeps the default.
            cmdSQL = @"UPDATE Financeiro_Caixa_Mov SET 
                        Fechamento_Usuario__Ide = Funcionario.Ide
                        FROM Financeiro_Caixa_Mov, Funcionario
                        WHERE Funcionario.Codigo = Financeiro_Caixa_Mov.Fechamento_Usuario AND 
                              Financeiro_Caixa_Mov.Fechamento_Usuario__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Vendedor__Ide na tabela de Financeiro_Conta");
            updateLog();
            // Financeiro_Conta gets two links: the seller from Vendedor__Codigo, and the employee
            // who made the change from Funcionario_Alteracao.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Vendedor__Ide')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD 
                                Vendedor__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            cmdSQL = @"UPDATE Financeiro_Conta SET 
                        Vendedor__Ide = Funcionario.Ide
                        FROM Financeiro_Conta, Funcionario
                        WHERE Funcionario.Codigo = Financeiro_Conta.Vendedor__Codigo AND 
                              Financeiro_Conta.Vendedor__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Funcionario_Alteracao__Ide na tabela de Financeiro_Conta");
            updateLog();
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Financeiro_Conta'
                            AND COLUMN_NAME = 'Funcionario_Alteracao__Ide')
                        BEGIN
                            ALTER TABLE Financeiro_Conta ADD 
                                Funcionario_Alteracao__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Fills Funcionario_Alteracao__Ide from Funcionario_Alteracao, the old column without
            // a __Codigo suffix.
            cmdSQL = @"UPDATE Financeiro_Conta SET 
                        Funcionario_Alteracao__Ide = Funcionario.Ide
                        FROM Financeiro_Conta, Funcionario
                        WHERE Funcionario.Codigo = Financeiro_Conta.Funcionario_Alteracao AND 
                              Financeiro_Conta.Funcionario_Alteracao__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Cadastrado_Por__Ide na tabela de Cli_For");
            updateLog();
            // Cli_For records who created and who changed each record. The old columns are
            // CadastradoPor and AlteradoPor, written without underscores, while the new columns
            // use Cadastrado_Por__Ide and Alterado_Por__Ide.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Cadastrado_Por__Ide')
                        BEGIN
                            ALTER TABLE Cli_For ADD 
                                Cadastrado_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            cmdSQL = @"UPDATE Cli_For SET 
                        Cadastrado_Por__Ide = Funcionario.Ide
                        FROM Cli_For, Funcionario
                        WHERE Funcionario.Codigo = Cli_For.CadastradoPor AND 
                              Cli_For.Cadastrado_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Alterado_Por__Ide na tabela de Cli_For");
            updateLog();
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Alterado_Por__Ide')
                        BEGIN
                            ALTER TABLE Cli_For ADD 
                                Alterado_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Reads AlteradoPor into Alterado_Por__Ide, only for rows still at the default.
            cmdSQL = @"UPDATE Cli_For SET 
                        Alterado_Por__Ide = Funcionario.Ide
                        FROM Cli_For, Funcionario
                        WHERE Funcionario.Codigo = Cli_For.AlteradoPor AND 
                              Cli_For.Alterado_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Responsavel__Ide na tabela de Delivery");
            updateLog();
            // Delivery gets three employee links: Responsavel, Entregador and Retorno_Por. Only
            // the Entregador source column has the __Codigo suffix.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Delivery'
                            AND COLUMN_NAME = 'Responsavel__Ide')
                        BEGIN
                            ALTER TABLE Delivery ADD 
                                Responsavel__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            cmdSQL = @"UPDATE Delivery SET 
                        Responsavel__Ide = Funcionario.Ide
                        FROM Delivery, Funcionario
                        WHERE Funcionario.Codigo = Delivery.Responsavel AND 
                              Delivery.Responsavel__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Entregador__Ide na tabela de Delivery");
            updateLog();
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Delivery'
                            AND COLUMN_NAME = 'Entregador__Ide')
                        BEGIN
                            ALTER TABLE Delivery ADD 
                                Entregador__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // The join column is Entregador__Codigo, unlike the two sibling copies, which read
            // Responsavel and Retorno_Por directly.
            cmdSQL = @"UPDATE Delivery SET 
                        Entregador__Ide = Funcionario.Ide
                        FROM Delivery, Funcionario
                        WHERE Funcionario.Codigo = Delivery.Entregador__Codigo AND 
                              Delivery.Entregador__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Retorno_Por__Ide na tabela de Delivery");
            updateLog();
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Delivery'
                            AND COLUMN_NAME = 'Retorno_Por__Ide')
                        BEGIN
                            ALTER TABLE Delivery ADD 
                                Retorno_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            cmdSQL = @"UPDATE Delivery SET 
                        Retorno_Por__Ide = Funcionario.Ide
                        FROM Delivery, Funcionario
                        WHERE Funcionario.Codigo = Delivery.Retorno_Por AND 
                              Delivery.Retorno_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Usuario_Envio__Ide na tabela de Email_Log");
            updateLog();
            // Email_Log keeps the sending user in Usuario_Envio, and the copy below moves it into
            // Usuario_Envio__Ide.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Email_Log'
                            AND COLUMN_NAME = 'Usuario_Envio__Ide')
                        BEGIN
                            ALTER TABLE Email_Log ADD 
                                Usuario_Envio__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            cmdSQL = @"UPDATE Email_Log SET 
                        Usuario_Envio__Ide = Funcionario.Ide
                        FROM Email_Log, Funcionario
                        WHERE Funcionario.Codigo = Email_Log.Usuario_Envio AND 
                              Email_Log.Usuario_Envio__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Funcionario__Ide na tabela de Etiqueta");
            updateLog();
            // Etiqueta links its employee through Funcionario__Codigo, the same naming as the
            // Funcionario_Filial link above.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Etiqueta'
                            AND COLUMN_NAME = 'Funcionario__Ide')
                        BEGIN
                            ALTER TABLE Etiqueta ADD 
                                Funcionario__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            cmdSQL = @"UPDATE Etiqueta SET 
                        Funcionario__Ide = Funcionario.Ide
                        FROM Etiqueta, Funcionario
                        WHERE Funcionario.Codigo = Etiqueta.Funcionario__Codigo AND 
                              Etiqueta.Funcionario__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Efetivado_Por__Ide na tabela de Fabricacao");
            updateLog();
            // The guard searches both Fabricacao and Producao, and both Efetivado_Por__Ide and
            // EfetivadoPor__Ide. If any one of those four table and column combinations exists,
            // the ALTER on Fabricacao is skipped. Example: a database whose Producao already has
            // EfetivadoPor__Ide adds nothing to Fabricacao here.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Fabricacao' OR TABLE_NAME = 'Producao')
                            AND (COLUMN_NAME = 'Efetivado_Por__Ide' OR COLUMN_NAME = 'EfetivadoPor__Ide'))
                        BEGIN
                            ALTER TABLE Fabricacao ADD 
                                Efetivado_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // The copy is gated on Fabricacao itself having Efetivado_Por__Ide, so when the guard
            // above skipped the ALTER for Producao or for the other spelling, this IF is false and
            // no row is written.
            cmdSQL = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Fabricacao')
                            AND COLUMN_NAME = 'Efetivado_Por__Ide')
                        BEGIN
                        UPDATE Fabricacao SET 
                        Efetivado_Por__Ide = Funcionario.Ide
                        FROM Fabricacao, Funcionario
                        WHERE Funcionario.Codigo = Fabricacao.Efetivado_Por AND 
                              Fabricacao.Efetivado_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Funcionario__Ide na tabela de Log");
            updateLog();
            // The table is written as [Log] in the ALTER and the UPDATE, but as plain 'Log' inside
            // the INFORMATION_SCHEMA string, where it is a compared value rather than an
            // identifier.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Log'
                            AND COLUMN_NAME = 'Funcionario__Ide')
                        BEGIN
                            ALTER TABLE [Log] ADD 
                                Funcionario__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // The old employee link in [Log] is a column named just Funcionario, matched to
            // Funcionario.Codigo.
            cmdSQL = @"UPDATE [Log] SET 
                        Funcionario__Ide = Funcionario.Ide
                        FROM [Log], Funcionario
                        WHERE Funcionario.Codigo = [Log].Funcionario AND 
                              [Log].Funcionario__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Bloqueado_Por__Ide na tabela de PDV");
            updateLog();
            // PDV links its employee through Bloqueado_Por, and Bloqueado_Por__Ide is filled from
            // it.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'PDV'
                            AND COLUMN_NAME = 'Bloqueado_Por__Ide')
                        BEGIN
                            ALTER TABLE PDV ADD 
                                Bloqueado_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            cmdSQL = @"UPDATE PDV SET 
                        Bloqueado_Por__Ide = Funcionario.Ide
                        FROM PDV, Funcionario
                        WHERE Funcionario.Codigo = PDV.Bloqueado_Por AND 
                              PDV.Bloqueado_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Alteracao_Funcionario__Ide na tabela de Produtos_Grade");
            updateLog();
            // Uses the same two-name guard as Fabricacao, over Produtos_Grade and ProdutoGrade and
            // two spellings of the column, while the ALTER always targets Produtos_Grade.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            (TABLE_NAME = 'Produtos_Grade' OR TABLE_NAME = 'ProdutoGrade')
                            AND (COLUMN_NAME = 'Alteracao_Funcionario__Ide' OR COLUMN_NAME = 'AlteracaoFuncionario__Ide'))
                        BEGIN
                            ALTER TABLE Produtos_Grade ADD 
                                Alteracao_Funcionario__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Unlike the earlier steps, this check runs as a separate query passed to valExists.
            // COUNT gives 0 when Produtos_Grade lacks the column and 1 when one such column
            // exists.
            cmdSQL = @"SELECT ISNULL(COUNT(COLUMN_NAME), 0) FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Produtos_Grade'
                            AND COLUMN_NAME = 'Alteracao_Funcionario__Ide'";
            // The result of valExists decides in C# whether the UPDATE text is sent at all. When
            // it is false, the statement naming Alteracao_Funcionario__Ide is never built into a
            // call.
            if (BLL.AtualizaBancoBLL.valExists(cmdSQL))
            {
                cmdSQL = @"UPDATE Produtos_Grade SET 
                            Alteracao_Funcionario__Ide = Funcionario.Ide
                            FROM Produtos_Grade, Funcionario
                            WHERE Funcionario.Codigo = Produtos_Grade.Alteracao_Funcionario AND 
                                  Produtos_Grade.Alteracao_Funcionario__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
                BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);
            }

            logHistory.Add("          > Adicionando campo de Efetivado_Por__Ide na tabela de Transferencia");
            updateLog();
            // Transferencia gets two links, Efetivado_Por and Recebido_Por, each added at the
            // default and then copied by matching against Funcionario.Codigo.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Transferencia'
                            AND COLUMN_NAME = 'Efetivado_Por__Ide')
                        BEGIN
                            ALTER TABLE Transferencia ADD 
                                Efetivado_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            cmdSQL = @"UPDATE Transferencia SET 
                        Efetivado_Por__Ide = Funcionario.Ide
                        FROM Transferencia, Funcionario
                        WHERE Funcionario.Codigo = Transferencia.Efetivado_Por AND 
                              Transferencia.Efetivado_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);


            logHistory.Add("          > Adicionando campo de Recebido_Por__Ide na tabela de Transferencia");
            updateLog();
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Transferencia'
                            AND COLUMN_NAME = 'Recebido_Por__Ide')
                        BEGIN
                            ALTER TABLE Transferencia ADD 
                                Recebido_Por__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Matches Recebido_Por to Funcionario.Codigo. A transfer with no matching receiver
            // keeps the default.
            cmdSQL = @"UPDATE Transferencia SET 
                        Recebido_Por__Ide = Funcionario.Ide
                        FROM Transferencia, Funcionario
                        WHERE Funcionario.Codigo = Transferencia.Recebido_Por AND 
                              Transferencia.Recebido_Por__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);



            logHistory.Add("          > Adicionando campo de Funcionario__Ide na tabela de Usuarios_Ativos");
            updateLog();
            // This is the last table handled. Usuarios_Ativos links its employee through
            // Funcionario__Codigo, the same pattern as Etiqueta.
            cmdSQL = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Usuarios_Ativos'
                            AND COLUMN_NAME = 'Funcionario__Ide')
                        BEGIN
                            ALTER TABLE Usuarios_Ativos ADD 
                                Funcionario__Ide UNIQUEIDENTIFIER DEFAULT CAST(0x0 AS UNIQUEIDENTIFIER) NOT NULL
                        END";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);

            // Like every copy above, this reads Funcionario.Ide as set by the NEWID step. Nothing
            // in this method changes Ide after that step, so each linked table receives the same
            // GUID for the same employee.
            cmdSQL = @"UPDATE Usuarios_Ativos SET 
                        Funcionario__Ide = Funcionario.Ide
                        FROM Usuarios_Ativos, Funcionario
                        WHERE Funcionario.Codigo = Usuarios_Ativos.Funcionario__Codigo AND 
                              Usuarios_Ativos.Funcionario__Ide = CAST(0x0 AS UNIQUEIDENTIFIER)";
            BLL.AtualizaBancoBLL.runCommandDB(cmdSQL);
        }
    }
}
