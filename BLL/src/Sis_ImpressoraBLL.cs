using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The register of ticket printers and their print type, kept like Prints.txt in a text file
    /// beside the program (Sis_Impressora.txt, one "name;type" line per printer). Without the file
    /// the register is empty and the printer keeps type 0.
    /// </summary>
    public class Sis_ImpressoraBLL : IDisposable
    {
        public class Impressora
        {
            public string Nome { get; set; }
            public int Tipo { get; set; }
        }

        public static string Arquivo => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sis_Impressora.txt");

        public List<Impressora> Empresa { get; private set; }

        public Sis_ImpressoraBLL()
        {
            Empresa = new List<Impressora>();
            if (!File.Exists(Arquivo)) return;
            foreach (string linha in File.ReadAllLines(Arquivo).Where(l => l.Contains(';')))
            {
                int i = linha.LastIndexOf(';');
                int tipo;
                if (int.TryParse(linha.Substring(i + 1).Trim(), out tipo))
                    Empresa.Add(new Impressora { Nome = linha.Substring(0, i).Trim(), Tipo = tipo });
            }
        }

        public void Dispose()
        {
            Empresa = new List<Impressora>();
        }
    }
}
