/*
 * Reads and writes the database version stored in configuration under branch 0 and key "Version".
 * checkVersionDbUpdate compares that stored version with the application's version to decide
 * whether database updates are due.
 */
using Util;
using System;
using Entity;

namespace BLL
{
    public class Version_UABLL
    {
        /// <summary>
        /// Returns true only when the stored version is strictly lower. For example, database 12
        /// and app 13 gives true. A missing value counts as 0, so any positive app version triggers
        /// an update.
        /// </summary>
        public static bool checkVersionDbUpdate(int versao_app)
        {
            int versao_db = getLastVersionDB;
            if (versao_db < versao_app) return true;
            else return false;
        }

        public static int getLastVersionDB
        {
            get
            {
                string Version = DAL.Configuracao_UADAL.get(0, "Version");

                // Text that is not an integer, such as "1.2", fails TryParse and is reported as 0.
                if (String.IsNullOrEmpty(Version) || Version.Equals("0"))
                    return 0;
                else
                {
                    int x = 0;
                    if (int.TryParse(Version,out x))
                        return int.Parse(Version);
                    else return 0;
                }

            }
        }

        public static int getLastVersionMinor
        {
            get
            {
                //Version da DB será formatada para X.Y, onde X é a versão Major e Y é a versão Minor.
                string Version = DAL.Configuracao_UADAL.get(0, "Version");
                // Expects "X.Y"; a value without a dot is returned as a whole.
                if (String.IsNullOrEmpty(Version) || Version.Equals("0"))
                    return 0;
                else
                {
                    string[] x = Version.Split('.');
                    // "3.7" gives 7 and "5" gives 5. A part that is not numeric makes int.Parse
                    // throw.
                    return int.Parse(x.Length > 1 ? x[1] : x[0]);
                }
            }
        }

        /// <summary>
        /// Stores the version as a plain integer string under branch 0 and screen "GERAL", the same
        /// value that getLastVersionDB reads.
        /// </summary>
        public static void upLastVersion(int versao)
        {
            Configuracao c = new Configuracao();
            c.Filial = 0;
            c.Tela = "GERAL";
            c.Config = "Version";
            c.Valor = versao.ToString();
            DAL.Configuracao_UADAL.up(c);
        }
    }
}
