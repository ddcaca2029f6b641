/*
 * Three schema-update steps each add a progress message to UpdateAutomaticUI.logHistory, refresh
 * the display with updateLog, then send one T-SQL batch to AtualizaBancoBLL.runCommandDB. The
 * INFORMATION_SCHEMA guards let the column-adding steps run again without failing once the column
 * exists.
 */
using BLL;

namespace UpdateAutomatic
{
    public partial class Update
    {
        public static void upVersion191()
        {
            var commandtext = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna Inativo na tabela Forma de Pagamento");
            UpdateAutomaticUI.updateLog();
            // The column is added only when the table exists and lacks Inativo. DEFAULT(0) fills
            // existing rows, so NOT NULL succeeds on a populated table.
            commandtext = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Formas_Pagamento')
                            AND NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Formas_Pagamento'
                            AND COLUMN_NAME = 'Inativo')
                        BEGIN
                            ALTER TABLE Formas_Pagamento ADD Inativo BIT NOT NULL DEFAULT(0)
                        END";
            AtualizaBancoBLL.runCommandDB(commandtext);
        }


        public static void upVersion190()
        {
            var commandtext = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Adicionando a coluna de vendendor obrigatório na tabela de Clientes");
            UpdateAutomaticUI.updateLog();
            // Only the column is checked, not the table. The DEFAULT gives existing rows a value
            // so NOT NULL can be applied.
            commandtext = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Cli_For'
                            AND COLUMN_NAME = 'Vendedor_Obrigatorio__Ide')
                        BEGIN
                            ALTER TABLE Cli_For ADD Vendedor_Obrigatorio__Ide UNIQUEIDENTIFIER NOT NULL DEFAULT('00000000-0000-0000-0000-000000000000')
                        END";
            AtualizaBancoBLL.runCommandDB(commandtext);
        }

        public static void upVersion189()
        {
            var commandtext = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Atualizando data de alteração dos funcionários");
            UpdateAutomaticUI.updateLog();
            // The guard is true when Funcionario has any column. The UPDATE has no WHERE, so every
            // row gets the same current timestamp on each run.
            commandtext = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario') 
                            BEGIN
                                UPDATE Funcionario
                                SET Data_Alteracao = SYSDATETIME()
                            END";
            AtualizaBancoBLL.runCommandDB(commandtext);
        }
    }
}
