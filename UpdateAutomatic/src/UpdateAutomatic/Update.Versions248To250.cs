/*
 * Applies the database schema changes for versions 248 to 250, with one static method per version,
 * each sending SQL Server statements through AtualizaBancoBLL.runCommandDB. Every statement first
 * checks INFORMATION_SCHEMA or sys.indexes and changes the schema only when the column or index is
 * absent, so running a method again leaves the database unchanged. Each method also adds a
 * progress line to UpdateAutomaticUI.logHistory, and only the version 248 method then calls
 * updateLog.
 */
using System.Media;
using System.Security.Cryptography;
using Util;

using BLL;

namespace UpdateAutomatic
{
    public partial class Update
    {

        public static void upVersion250()
        {
            var sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo para atalhos das data no cadastro de funcionários");
            // The DEFAULT (0) lets the NOT NULL column be added to a table that already has rows,
            // because SQL Server fills those rows with 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario'
                            AND COLUMN_NAME = 'DefaultShortcutData')
                        BEGIN
                            ALTER TABLE Funcionario ADD DefaultShortcutData INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        public static void upVersion249()
        {
            var sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Criando campo para tema no cadastro de funcionários");
            // This follows the same pattern as version 250, so existing employee rows get Theme =
            // 0.
            sql = @"IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = 'Funcionario'
                            AND COLUMN_NAME = 'Theme')
                        BEGIN
                            ALTER TABLE Funcionario ADD Theme INT NOT NULL DEFAULT (0);
                        END";
            AtualizaBancoBLL.runCommandDB(sql);
        }

        public static void upVersion248()
        {
            var sql = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Otimizando campos de pesquisa de produtos");
            // Pushes the message to the log before the four index statements run.
            UpdateAutomaticUI.updateLog();
            // The check matches both the index name and the table, so an index with this name on
            // another table does not stop creation here.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_EstoqueAtual__Filial' AND object_id = OBJECT_ID('Estoque_Atual'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_EstoqueAtual__Filial ON Estoque_Atual (filial)
                        END;";
            AtualizaBancoBLL.runCommandDB(sql);

            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_EstoqueAtual__Produto' AND object_id = OBJECT_ID('Estoque_Atual'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_EstoqueAtual__Produto ON Estoque_Atual (produto)
                        END;";
            AtualizaBancoBLL.runCommandDB(sql);

            // The check accepts an index named idx_Preco__Produto on either Produtos_Preco or
            // ProdutoPreco, and if either table has it nothing is created; otherwise the index is
            // built on Produtos_Preco.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Preco__Produto' AND (object_id = OBJECT_ID('Produtos_Preco') OR object_id = OBJECT_ID('ProdutoPreco')))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Preco__Produto ON Produtos_Preco (Produto)
                        END;";
            AtualizaBancoBLL.runCommandDB(sql);

            // This uses the same two-table check as above, for the Tabela column.
            sql = @"IF NOT EXISTS( SELECT *
                                   FROM sys.indexes 
                                   WHERE name='idx_Preco__Tabela' AND (object_id = OBJECT_ID('Produtos_Preco') OR object_id = OBJECT_ID('ProdutoPreco')))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_Preco__Tabela ON Produtos_Preco (Tabela)
                        END;";
            AtualizaBancoBLL.runCommandDB(sql);
        }

    }
}
