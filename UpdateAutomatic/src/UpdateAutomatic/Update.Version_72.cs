/*
 * Moves the seller code down to the product lines of each movement and adds a per-product seller
 * setting, as the step that brings the database to version 72. Every SQL batch is either guarded
 * by an existence check or filtered to rows not yet set, so a second run changes nothing already
 * done. The batches go one at a time through AtualizaBancoBLL.runCommandDB, with progress text
 * appended to UpdateAutomaticUI.logHistory and shown by updateLog, and
 * Version_UABLL.upLastVersion(72) is called only after every step.
 */
using BLL;
using System.Data.SqlClient;
using System.Windows;

namespace UpdateAutomatic
{
    public partial class Update
    {
        public static void upVersion72()
        {
            string sSQLUpdate = string.Empty;

            UpdateAutomaticUI.logHistory.Add("          > Incluindo campo de Vendedor para Movimento_Produto ");
            UpdateAutomaticUI.updateLog();
            // NOT NULL with DEFAULT(0) lets the column be added to a table that already holds
            // rows, each of which gets 0.
            sSQLUpdate =
                    @"IF NOT EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = 'Movimento_Produto' 
                        AND (COLUMN_NAME = 'Vendedor__Codigo'))
                        BEGIN
                            ALTER TABLE Movimento_Produto ADD Vendedor__Codigo INT NOT NULL DEFAULT(0);
                        END";
            AtualizaBancoBLL.runCommandDB(sSQLUpdate);

            // Runs as its own command after the ALTER, so the new column exists when this batch is
            // compiled. It copies the seller from the Movimento row with the same Filial__Codigo
            // and Sequencia, and the = 0 filter limits it to lines not yet set, so a rerun keeps
            // any nonzero seller already stored.
            sSQLUpdate =
                @"UPDATE Movimento_Produto 
                            SET Movimento_Produto.Vendedor__Codigo = Movimento.Vendedor__Codigo 
                                FROM Movimento
                                    WHERE Movimento_Produto.Filial__Codigo = Movimento.Filial__Codigo 
                                    AND Movimento_Produto.Sequencia = Movimento.Sequencia 
                                    AND Movimento_Produto.Vendedor__Codigo = 0";
            AtualizaBancoBLL.runCommandDB(sSQLUpdate);

            // insere config de vendedor por produto
            UpdateAutomaticUI.logHistory.Add("          > Incluindo Configuração de Vendedor por produto ");
            // Each of the three screens gets a VendedorPorProduto row for branch 1 set to False;
            // the check matches Config and Tela only, so a row for any branch skips the insert.
            sSQLUpdate =
                    @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'VendedorPorProduto' AND Tela = 'SAIDA_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'SAIDA_CONFIG', 'VendedorPorProduto', 'False')
                        END";
            AtualizaBancoBLL.runCommandDB(sSQLUpdate);

            sSQLUpdate =
                    @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'VendedorPorProduto' AND Tela = 'VENDA_RAPIDA_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'VENDA_RAPIDA_CONFIG', 'VendedorPorProduto', 'False')
                        END";
            AtualizaBancoBLL.runCommandDB(sSQLUpdate);

            sSQLUpdate =
                    @"IF NOT EXISTS(
                        SELECT * FROM Configuracao WHERE 
                        Config = 'VendedorPorProduto' AND Tela = 'VENDA_RAPIDA_PDV_CONFIG')
                        BEGIN
                            INSERT INTO Configuracao (Filial, Tela, Config, Valor) VALUES (1, 'VENDA_RAPIDA_PDV_CONFIG', 'VendedorPorProduto', 'False')
                        END";
            AtualizaBancoBLL.runCommandDB(sSQLUpdate);

            UpdateAutomaticUI.logHistory.Add("          > Concluída atualização versão 72");
            UpdateAutomaticUI.updateLog();

            Version_UABLL.upLastVersion(72);
        }
    }
}
