/*
 * Keeps the printer, cash-drawer and scale settings for this machine in a plain text file,
 * Prints.txt, in the application base directory, with one value per line. savePrints writes all
 * sixteen lines at once. Each static getter calls checkArquivo, reads the whole file again and
 * picks its own index, so nothing is cached and a save shows up on the next read. A missing or
 * unreadable line falls back to an empty string, 0, 40 or -1, depending on the property.
 * gavetaPrint_Modelo works out a drawer model from the stored drawer printer name, and
 * listImpressorasInstaladas lists the printers installed in Windows.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows;
using System.IO;
using Util.CustomClasses;

namespace Entity
{
    /// <summary>
    /// Every member is static or a nested enum, so an instance carries no settings of its own; all
    /// the state lives in Prints.txt.
    /// </summary>
    [Serializable]
   public  class Impressoras
    {
        /// <summary>
        /// The int value of each brand is what balancaMarca reads back from index 5, and the
        /// Description attribute gives its display name.
        /// </summary>
        public enum BALANCA_MARCA
        {
            [System.ComponentModel.Description("Toledo")]
            TOLEDO = 0,
            [System.ComponentModel.Description("Urano")]
            URANO = 1,
            [System.ComponentModel.Description("Magna")]
            MAGNA = 2,
        }
        /// <summary>
        /// The values do not follow declaration order: Star is 4, Generico is 5 and AUTO is 6. Of
        /// these members, gavetaPrint_Modelo only ever returns BEMATECH, DARUMA, EPSON, ELGIN or
        /// AUTO.
        /// </summary>
        public enum MODELOS
        {
            BEMATECH = 0,
            DARUMA = 1,
            EPSON = 2,
            ELGIN = 3,
            AUTO = 6,
            // Drawer models that WinSpool.Driver opens with their own sequences.
            Star = 4,
            Generico = 5,
            /// <summary>
            /// Elgin and Epson are aliases with the same values as ELGIN and EPSON, so they compare
            /// equal, and converting such a value to a name may give either spelling.
            /// </summary>
            Elgin = ELGIN,
            Epson = EPSON,
        }
        /// <summary>
        /// The private empty setters on these static properties do nothing; values are only changed
        /// through savePrints.
        /// </summary>
        public static List<ItemCombobox> listImpressorasInstaladas
        {
            get
            {
                var list = new List<ItemCombobox>();
                // Text and Value are both the printer name, so the display text and the selected
                // value are the same string.
                foreach (String impressoraNome in PrinterSettings.InstalledPrinters)
                {
                    list.Add(new ItemCombobox()
                    {
                        Text = impressoraNome,
                        Value = impressoraNome
                    });
                }
                return list;
            }
            private set { }
        }

        /// <summary>
        /// Creates an empty file when it is missing, so the getters read zero lines and return
        /// their defaults.
        /// </summary>
        public static void checkArquivo()
        {
            // File.Create returns an open stream, and disposing it at once releases the handle so
            // the following ReadAllLines can open the file.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt"))
                File.Create(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt").Dispose();
        }

        /// <summary>
        /// Each getter reads the whole file again on every access and returns a default when its
        /// line does not exist.
        /// </summary>
        public static String printTicket
        {
            get
            {
                checkArquivo();
                String[] textoTicket = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // An empty file, as checkArquivo creates it, yields zero lines, so this guard is
                // what gives the empty-string default.
                if (textoTicket.Length > 0)
                    return textoTicket[0].ToString();
                else
                    return String.Empty;
            }
            private set { }
        }

        /// <summary>
        /// Whether the printer is the ticket printer (first line of Prints.txt), the one that cuts
        /// the paper; any other printer prints plain 47-column pages.
        /// </summary>
        public static bool isCorta(string printerName)
        {
            return !String.IsNullOrEmpty(printerName) && printerName.Equals(printTicket);
        }

        public static String printNFCe
        {
            get
            {
                checkArquivo();
                String[] textoNFC = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // Index 1 needs at least two lines. Index 2 is skipped because savePrints always
                // writes it empty.
                if (textoNFC.Length > 1)
                    return textoNFC[1].ToString();
                else
                    return String.Empty;
            }
            private set { }
        }

        public static String printLabel
        {
            get
            {
                checkArquivo();
                String[] textoLabel = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // Label reads index 3; no getter reads index 2.
                if (textoLabel.Length > 3)
                    return textoLabel[3].ToString();
                else
                    return String.Empty;
            }
            private set { }
        }
        /// <summary>
        /// A missing or non-numeric line 4 falls back to a width of 40.
        /// </summary>
        public static int widthTicket
        {
            get
            {
                checkArquivo();
                string[] textoWidthTicket = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // Worked example: a four-line file has Length 4, which is not greater than 4, so
                // the result is 40; a fifth line of "abc" fails TryParse and also gives 40.
                if (textoWidthTicket.Length > 4)
                {
                    int v;
                    if (int.TryParse(textoWidthTicket[4].ToString(), out v))
                        return v;
                    else
                        return 40;
                }
                else
                    return 40;
            }
            private set { }
        }

        /// <summary>
        /// -1 means no scale brand; valid values match BALANCA_MARCA, which starts at 0.
        /// </summary>
        public static int balancaMarca
        {
            get
            {
                checkArquivo();
                String[] textoWidth = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // Worked example: a sixth line of "1" returns 1, matching URANO; a file with only
                // five lines returns -1.
                if (textoWidth.Length > 5)
                {
                    int v;
                    if (int.TryParse(textoWidth[5].ToString(), out v))
                        return v;
                    else
                        return -1;
                }
                else
                    return -1;
            }
            private set { }
        }

        public static int balancaPorta
        {
            get
            {
                checkArquivo();
                String[] textoPorta = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // The scale settings at indexes 6 to 9 all use the same pattern: a missing or
                // non-numeric line returns 0 instead of failing.
                if (textoPorta.Length > 6)
                {
                    int v;
                    if (int.TryParse(textoPorta[6].ToString(), out v))
                        return v;
                    else
                        return 0;
                }
                else
                    return 0;
            }
            private set { }
        }

        public static int balancaBaundRate
        {
            get
            {
                checkArquivo();
                String[] textoBaundRate = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // Index 7. The value is returned as stored; this getter does not check it against
                // any list of valid rates.
                if (textoBaundRate.Length > 7)
                {
                    int v;
                    if (int.TryParse(textoBaundRate[7].ToString(), out v))
                        return v;
                    else
                        return 0;
                }
                else
                    return 0;
            }
            private set { }
        }

        public static int balancaDataBits
        {
            get
            {
                checkArquivo();
                String[] textoDatabits = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // Index 8, with the same 0 default.
                if (textoDatabits.Length > 8)
                {
                    int v;
                    if (int.TryParse(textoDatabits[8].ToString(), out v))
                        return v;
                    else
                        return 0;
                }
                else
                    return 0;
            }
            private set { }
        }

        public static int balancaParidade
        {
            get
            {
                checkArquivo();
                String[] textoParidade = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // Index 9 is stored as a plain int; nothing here maps it to a parity setting.
                if (textoParidade.Length > 9)
                {
                    int v;
                    if (int.TryParse(textoParidade[9].ToString(), out v))
                        return v;
                    else
                        return 0;
                }
                else
                    return 0;
            }
            private set { }
        }

        public static String gavetaPrint
        {
            get
            {
                checkArquivo();
                String[] textoGaveta = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // When this line is missing the result is empty, and gavetaPrint_Modelo then
                // matches no token and returns AUTO.
                if (textoGaveta.Length > 10)
                    return textoGaveta[10].ToString();
                else
                    return String.Empty;
            }
            private set { }
        }

        /// <summary>
        /// Matches substrings in order, so a name containing both "MP" and "EPSON" is reported as
        /// BEMATECH. Short tokens like "DR" or "MP" can match unrelated names; anything unmatched
        /// is AUTO.
        /// </summary>
        public static MODELOS gavetaPrint_Modelo
        {
            get
            {
                // The name is upper-cased before each test, so matching ignores case. For example,
                // "Printer mp-20" becomes "PRINTER MP-20" and gives BEMATECH through "MP", while
                // an empty name gives AUTO.
                String v = gavetaPrint;
                if (v.ToUpper().IndexOf("BEMATECH") >= 0 || v.ToUpper().IndexOf("MP") >= 0)
                    return MODELOS.BEMATECH;
                else if (v.ToUpper().IndexOf("DARUMA") >= 0 || v.ToUpper().IndexOf("DR") >= 0)
                    return MODELOS.DARUMA;
                else if (v.ToUpper().IndexOf("EPSON") >= 0)
                    return MODELOS.EPSON;
                else if (v.ToUpper().IndexOf("ELGIN") >= 0 || v.ToUpper().IndexOf("I9") >= 0 || v.ToUpper().IndexOf("VOX") >= 0)
                    return MODELOS.ELGIN;
                else
                    return MODELOS.AUTO;
            }
        }

        public static String gavetaPorta
        {
            get
            {
                checkArquivo();
                String[] textoGaveta = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // The drawer port is returned as raw text and is not parsed.
                if (textoGaveta.Length > 11)
                    return textoGaveta[11].ToString();
                else
                    return String.Empty;
            }
            private set { }
        }

        /// <summary>
        /// Blank means 0. Unlike the other numeric lines, any non-numeric text here makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public static int linhasPorPagina
        {
            get
            {
                checkArquivo();
                string[] t = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                if (t.Length > 12)
                {
                    // The blank test comes first because Convert.ToInt32 of an empty or whitespace
                    // string throws. Surrounding spaces on a number, as in " 30 ", still parse.
                    if (string.IsNullOrWhiteSpace(t[12].ToString()))
                        return 0;
                    return Convert.ToInt32(t[12].ToString());
                }
                else
                    return 0;
            }
            private set { }
        }

        public static string printCfe
        {
            get
            {
                checkArquivo();
                string[] t = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // A file with fewer than 14 lines gives an empty CF-e printer.
                if (t.Length > 13)
                    return t[13].ToString();
                else
                    return String.Empty;
            }
            private set { }
        }

        public static string printFechamentoCaixa
        {
            get
            {
                checkArquivo();
                string[] t = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // Index 14, with an empty default.
                if (t.Length > 14)
                    return t[14].ToString();
                else
                    return String.Empty;
            }
            private set { }
        }

        public static string printCarne
        {
            get
            {
                checkArquivo();
                string[] t = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt");
                // Index 15 is the last line savePrints writes.
                if (t.Length > 15)
                    return t[15].ToString();
                else
                    return String.Empty;
            }
            private set { }
        }

        /// <summary>
        /// Writes the file one value per line, and the line number is the key: 0 ticket, 1 NFC-e, 2
        /// always empty, 3 label, 4 width, 5–9 scale, 10–11 drawer, 12 lines per page, 13 CF-e, 14
        /// cash closing, 15 carnê. Changing the order breaks every getter.
        /// </summary>
        public static void savePrints(String ticket,String nfce,String label,String widthticket,String balancaMarca,String balancaPorta,String balancaBaundRate,String balancaDatabits,String balancaParidade,String gavetaprint,String gavetaporta, string linhasPorPagina, string cfe, string fechamentoCaixa, string carne)
        {
            // false overwrites the file. The writer is not in a using block, so an exception
            // before Close leaves the file open.
            StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "\\Prints.txt",false);
            // A null argument is written as a bare line ending, so it is read back as empty, or as
            // the getter's default for numeric lines.
            sw.WriteLine(ticket);
            sw.WriteLine(nfce);
            // This placeholder keeps every later value at the index its getter expects.
            sw.WriteLine(String.Empty);
            sw.WriteLine(label);
            // Numeric settings arrive as strings and are not validated here; the getters handle
            // bad text when they read it back.
            sw.WriteLine(widthticket);
            sw.WriteLine(balancaMarca);
            sw.WriteLine(balancaPorta);
            sw.WriteLine(balancaBaundRate);
            sw.WriteLine(balancaDatabits);
            sw.WriteLine(balancaParidade);
            sw.WriteLine(gavetaprint);
            sw.WriteLine(gavetaporta);
            sw.WriteLine(linhasPorPagina);
            sw.WriteLine(cfe);
            sw.WriteLine(fechamentoCaixa);
            sw.WriteLine(carne);
            // Close flushes the buffered lines to disk and releases the file so the getters can
            // read it.
            sw.Close();
        }
    }
}
