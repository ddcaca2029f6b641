/*
 * Reads and writes version numbers kept in configuration. One is the database version, which is
 * compared against the application's version to decide whether the database needs updating. The
 * other is a minor version stored under the "Version" key for branch 0.
 */
using System;
using Entity;
using Util.Exceptions;

namespace BLL {
    public class VersionBLL {

        #region DataBase
        public static bool checkVersionDbUpdate(int versao_app) {
            // For example, a database at 41 and an app at 42 give true, meaning an update is due.
            return getLastVersionDB < versao_app;
        }
        public static int getLastVersionDB {
            get {
                string versao = ConfiguracaoBLL.getDatabaseVersion();

                // An empty, "0" or non-numeric value all count as 0, so a missing setting reads as
                // outdated against any positive app version.
                if (string.IsNullOrEmpty(versao) || versao.Equals("0"))
                    return 0;

                int number = 0;
                if (int.TryParse(versao, out number))
                    return int.Parse(versao);
                else
                    return 0;
            }
        }
        #endregion

        #region Versão Minor - API Online
        public static int getLastVersionMinor {
            get {
                string versao = ConfiguracaoBLL.getValor__String(0, "Version");

                if (string.IsNullOrEmpty(versao) || versao.Equals("0"))
                    return 0;

                // Expects a dotted version and returns its second part; a value without a dot
                // is returned as a whole.
                string[] versoes = versao.Split('.');
                // "3.7.1" gives 7 and "5" gives 5. A non-numeric part makes int.Parse throw
                // FormatException.
                return int.Parse(versoes.Length > 1 ? versoes[1] : versoes[0]);
            }
        }
        public static void upLastVersion(int versao) {
            // A plain integer is stored without dots, so getLastVersionMinor reads it back whole:
            // 8 is written as "8" and read as 8.
            Configuracao o = new Configuracao {
                Filial      = 0,
                Tela        = "GERAL",
                Config      = "Version",
                Valor       = versao.ToString()
            };
            ConfiguracaoBLL.save(o, true);
        }
        #endregion
    }
}
