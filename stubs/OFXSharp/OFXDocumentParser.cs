// Stand-in for OFXSharp (not served by any registry): parses the statement transactions (STMTTRN) of an OFX file, SGML 1.x or XML 2.x.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace OFXSharp
{
    public class Transaction
    {
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }
        public string TransactionID { get; set; } = string.Empty;
        public string CheckNum { get; set; } = string.Empty;
        public string Memo { get; set; } = string.Empty;
        public string PayeeID { get; set; } = string.Empty;
        public string ReferenceNumber { get; set; } = string.Empty;
        public string Sic { get; set; } = string.Empty;
    }

    public class OFXDocument
    {
        public List<Transaction> Transactions { get; } = new List<Transaction>();
    }

    public class OFXDocumentParser
    {
        private static readonly Regex Bloco = new Regex(@"<STMTTRN>(.*?)(</STMTTRN>|(?=<STMTTRN>)|(?=</BANKTRANLIST>)|$)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        // A tag and its value: the value ends at the next tag or, in SGML files without end tags, at the line end.
        private static readonly Regex Campo = new Regex(@"<([A-Za-z0-9.]+)>([^<\r\n]*)");

        public OFXDocument Import(Stream stream)
        {
            string texto = ler(stream);
            if (texto.IndexOf("<OFX>", StringComparison.OrdinalIgnoreCase) < 0)
                throw new FormatException("O arquivo não é um extrato OFX.");

            var documento = new OFXDocument();
            foreach (Match bloco in Bloco.Matches(texto))
            {
                var campos = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (Match campo in Campo.Matches(bloco.Groups[1].Value))
                    if (!campos.ContainsKey(campo.Groups[1].Value))
                        campos[campo.Groups[1].Value] = WebUtility.HtmlDecode(campo.Groups[2].Value.Trim());

                documento.Transactions.Add(new Transaction
                {
                    Date = lerData(valor(campos, "DTPOSTED")),
                    Amount = lerValor(valor(campos, "TRNAMT")),
                    TransactionID = valor(campos, "FITID"),
                    CheckNum = valor(campos, "CHECKNUM"),
                    Memo = valor(campos, "MEMO").Length > 0 ? valor(campos, "MEMO") : valor(campos, "NAME"),
                    PayeeID = valor(campos, "PAYEEID"),
                    ReferenceNumber = valor(campos, "REFNUM"),
                    Sic = valor(campos, "SIC")
                });
            }
            return documento;
        }

        /// <summary>UTF-8 when the header says so, else Windows-1252 (the usual CHARSET:1252).</summary>
        private static string ler(Stream stream)
        {
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                bytes = ms.ToArray();
            }
            string cabecalho = Encoding.ASCII.GetString(bytes, 0, Math.Min(bytes.Length, 512));
            bool utf8 = Regex.IsMatch(cabecalho, @"ENCODING:\s*UTF-?8|encoding=""utf-?8""|CHARSET:\s*UTF-?8", RegexOptions.IgnoreCase);
            return (utf8 ? new UTF8Encoding(false) : Encoding.GetEncoding(1252)).GetString(bytes);
        }

        private static string valor(Dictionary<string, string> campos, string nome) => campos.TryGetValue(nome, out string v) ? v : string.Empty;

        /// <summary>YYYYMMDD, optionally followed by HHMMSS, milliseconds and a [zone] that are ignored.</summary>
        private static DateTime lerData(string data)
        {
            string digitos = Regex.Match(data, @"^\d+").Value;
            if (digitos.Length < 8)
                throw new FormatException($"Data inválida no OFX: '{data}'.");
            string formato = digitos.Length >= 14 ? "yyyyMMddHHmmss" : digitos.Length >= 12 ? "yyyyMMddHHmm" : "yyyyMMdd";
            return DateTime.ParseExact(digitos.Substring(0, formato.Length), formato, CultureInfo.InvariantCulture);
        }

        /// <summary>Accepts a point or, as some banks write it, a comma as the decimal separator.</summary>
        private static decimal lerValor(string valor)
        {
            string v = valor.Replace(" ", string.Empty);
            // With both separators the last one is the decimal one ("1.234,56" or "1,234.56").
            if (v.LastIndexOf(',') > v.LastIndexOf('.'))
                v = v.Replace(".", string.Empty).Replace(",", ".");
            else
                v = v.Replace(",", string.Empty);
            return decimal.Parse(v, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }
    }
}
