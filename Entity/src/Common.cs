using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using DevExpress.Xpf.Core;

namespace Entity
{
    /// <summary>
    /// Helpers that the programs and BLL share: the style file of a theme, the progress text of
    /// the open splash screen, the system's on-screen keyboard, and the price percentages of
    /// ProdutoPreco (percentages over a base value, and the markup over the price). Not static,
    /// because BLL also names it as a Repository type argument.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Packs the files into one zip at zipPath (each under its own name). An existing zip is replaced only
        /// when overwrite is set; otherwise it is an error.
        /// </summary>
        public static void zipFiles(string zipPath, System.Collections.Generic.List<string> files, bool overwrite)
        {
            if (System.IO.File.Exists(zipPath) && !overwrite)
                throw new System.IO.IOException("O arquivo " + zipPath + " já existe.");
            using (var archive = new DevExpress.Compression.ZipArchive())
            {
                foreach (string file in files)
                    archive.AddFile(file);
                archive.Save(zipPath);
            }
        }

        /// <summary>
        /// Style file of a theme among the PDV_*.xaml resources. An alias (DARK) gives the file of
        /// the first name declared with its value (Dark).
        /// </summary>
        public static string getThemeFileName(Enumerators.Theme theme)
        {
            FieldInfo field = typeof(Enumerators.Theme).GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(i => i.GetValue(null).Equals(theme));
            return "PDV_" + (field != null ? field.Name : theme.ToString()) + ".xaml";
        }

        /// <summary>Shows state on the open splash screen; with none open it does nothing.</summary>
        public static void setSplashScreenState(string state)
        {
            if (DXSplashScreen.IsActive)
                DXSplashScreen.SetState(state);
        }

        public static void hideSplashScreen()
        {
            if (DXSplashScreen.IsActive)
                DXSplashScreen.Close();
        }

        /// <summary>Starts the system's on-screen keyboard for touch screens.</summary>
        public static void startVirtualKeyboard()
        {
            Process.Start("osk.exe");
        }

        /// <summary>perc percent of valor.</summary>
        public static decimal calcSomaPercValor(decimal valor, decimal perc) => valor * perc / 100;

        /// <summary>valor as a percentage of baseValor; 0 when the base is zero.</summary>
        public static decimal calcPercByValor(decimal baseValor, decimal valor) => baseValor != 0 ? valor / baseValor * 100 : 0;

        /// <summary>Price whose markup percent is left over the cost: cost 80 and markup 20 give 100.</summary>
        public static decimal calcPrecoFinalByMarkup(decimal custo, decimal markup) => custo / (1 - markup / 100);

        /// <summary>Change from precoAtual to precoNovo as a percentage of precoAtual.</summary>
        public static decimal calcMargem(decimal precoNovo, decimal precoAtual) => calcPercByValor(precoAtual, precoNovo - precoAtual);
    }
}
