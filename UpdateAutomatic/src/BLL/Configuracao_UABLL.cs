/*
 * Static helpers the updater window calls while upgrading the database. setAutoUpdate hands the
 * flag to the data layer. migrateBridgeToToken first runs SQL that may create a bridge token row,
 * then reads the token back and writes it into rows saved from this machine in nine tables. Before
 * each step it adds a line to the window's shared log.
 */
using DAL;
using System;
using Entity;
using UpdateAutomatic;

namespace BLL
{
    public class Configuracao_UABLL
    {
        /// <summary>
        /// Passes the flag to Configuracao_UADAL and rethrows any failure unchanged. asyncWork
        /// calls it with false only after every version step and the index rebuild have succeeded.
        /// </summary>
        public static void setAutoUpdate(bool value)
        {
            try
            {
                Configuracao_UADAL.setAutoUpdate(value);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void migrateBridgeToToken()
        {
            string cmd = string.Empty;

            UpdateAutomaticUI.logHistory.Add($"          > Criando token de sincronia do bridge"); UpdateAutomaticUI.updateLog();
            // The INSERT happens only when an 'Ativado' row holds 'true' and no Token row holds a
            // value other than the GUID literal in the query. NEWID() generates the token on the
            // server under Filial 0, the same branch the reads below use.
            cmd = @"IF EXISTS(SELECT * FROM Configuracao WHERE (Tela = 'BRIDGE_CONFIG' AND Config = 'Ativado' AND Valor = 'true'))
                        BEGIN
	                        IF NOT EXISTS(SELECT * FROM Configuracao WHERE (Tela = 'BRIDGE_CONFIG' AND Config = 'Token' AND Valor <> '00000000-0000-0000-0000-000000000000' ))
	                        BEGIN
		                        INSERT INTO Configuracao (Filial, Tela, Config, Valor) values (0, 'BRIDGE_CONFIG', 'Token', NEWID())
	                        END
                        END";

            // This must run before the read below, so that a freshly inserted token is the one
            // returned.
            global::BLL.AtualizaBancoBLL.runCommandDB(cmd);

            // If the stored value is missing or is not a GUID, TryParse fails and TokenBridge
            // keeps its default value, which is then written to the tables.
            Guid TokenBridge = Guid.Empty; Guid.TryParse(Configuracao_UADAL.getValor(0, "Token", "BRIDGE_CONFIG"), out TokenBridge);

            if (Configuracao_UADAL.getValor(0, "Ativado", "BRIDGE_CONFIG").Equals("True", StringComparison.InvariantCultureIgnoreCase))
            {
                UpdateAutomaticUI.logHistory.Add($"          > Atualizando token do bridge para registros de Financeiro Caixa"); UpdateAutomaticUI.updateLog();
                // The tables are updated in this fixed order, one UPDATE each. Nothing here
                // catches a failure, so earlier tables stay updated and later ones are left
                // untouched.
                updateTokenByMacMachineName("Financeiro_Caixa", TokenBridge);

                UpdateAutomaticUI.logHistory.Add($"          > Atualizando token do bridge para registros de Movimento TEF"); UpdateAutomaticUI.updateLog();
                updateTokenByMacMachineName("Movimento_TEF", TokenBridge);

                UpdateAutomaticUI.logHistory.Add($"          > Atualizando token do bridge para registros de Movimento Financeiro"); UpdateAutomaticUI.updateLog();
                updateTokenByMacMachineName("Movimento_Financeiro", TokenBridge);

                UpdateAutomaticUI.logHistory.Add($"          > Atualizando token do bridge para registros de Movimento Produto"); UpdateAutomaticUI.updateLog();
                updateTokenByMacMachineName("Movimento_Produto", TokenBridge);

                UpdateAutomaticUI.logHistory.Add($"          > Atualizando token do bridge para registros de Movimento NFe"); UpdateAutomaticUI.updateLog();
                updateTokenByMacMachineName("Movimento_NFe", TokenBridge);

                UpdateAutomaticUI.logHistory.Add($"          > Atualizando token do bridge para registros de Movimento"); UpdateAutomaticUI.updateLog();
                updateTokenByMacMachineName("Movimento", TokenBridge);

                UpdateAutomaticUI.logHistory.Add($"          > Atualizando token do bridge para registros de Financeiro Conta"); UpdateAutomaticUI.updateLog();
                updateTokenByMacMachineName("Financeiro_Conta", TokenBridge);

                UpdateAutomaticUI.logHistory.Add($"          > Atualizando token do bridge para registros de Movimento OS"); UpdateAutomaticUI.updateLog();
                updateTokenByMacMachineName("Movimento_OS", TokenBridge);

                UpdateAutomaticUI.logHistory.Add($"          > Atualizando token do bridge para registros de Movimento Mesa"); UpdateAutomaticUI.updateLog();
                updateTokenByMacMachineName("Movimento_Mesa", TokenBridge);

            }

        }

        /// <summary>
        /// Changes only rows whose Save_Machine_Mac matches Util.Tool.getMACAdderess and whose
        /// TokenBridge still equals the literal in the WHERE clause, so rows that already carry a
        /// token keep it.
        /// </summary>
        private static void updateTokenByMacMachineName(string tableName, Guid token)
        {
            string cmd = String.Empty;
            // The MAC is upper-cased and each quote is doubled to fit the SQL literal: ab'c
            // becomes 'AB''C'. tableName is concatenated as given, so it must be a plain table
            // name like those passed above.
            cmd = @"UPDATE " + tableName + @" 
                         SET TokenBridge = '" + token.ToString() + @"'
                         WHERE Save_Machine_Mac = '" + Util.Tool.getMACAdderess().ToUpper().Replace("'", "''") + @"'
                         AND TokenBridge = '00000000-0000-0000-0000-000000000000'";

            global::BLL.AtualizaBancoBLL.runCommandDB(cmd);
        }
    }
}
