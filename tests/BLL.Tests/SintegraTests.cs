/*
 * Checks the fixed-width Sintegra output: record 10, built from the branch and a date range, and
 * the record 90 totals, built from a Sintegra holding lists of records. Each test sets
 * Login.get.Filial first because the loaders read the branch from that shared state. The record 10
 * text is captured by writing into a MemoryStream through a StreamWriter without a byte order
 * mark, so the line starts with the record type.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Entity;
using Entity.Sintegra;
using Util.Collections;
using Xunit;

namespace BLL.Tests
{
    public class SintegraTests
    {
        /// <summary>
        /// The punctuated CNPJ and the lower-case UF let the record 10 test show that only the CNPJ
        /// digits are kept and that the state comes out upper-cased.
        /// </summary>
        static Filial filial() => new Filial
        {
            CNPJ = "12.345.678/0001-95", Inscricao_Estadual = "123.456.789", Nome = "LOJA TESTE",
            Cidade = "CURITIBA", UF = "pr", Telefone = "(41) 3333-4444"
        };

        [Fact]
        public void Record10IsAFixedWidthLineWithTheBranchAndThePeriod()
        {
            Login.get.Filial = filial();
            var r10 = SintegraBLL.loadRegistro10(new DateRange(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)));

            var ms = new MemoryStream();
            var file = new StreamWriter(ms, new UTF8Encoding(false));
            SintegraBLL.writeRegistro10(file, r10);
            file.Flush();
            // TrimEnd drops the line break the writer adds, so the length check sees only the 126
            // record columns.
            var line = Encoding.UTF8.GetString(ms.ToArray()).TrimEnd('\r', '\n');

            Assert.Equal(126, line.Length);
            Assert.Equal("10", line.Substring(0, 2));
            Assert.Equal("12345678000195", line.Substring(2, 14));
            // The name sits in a 35-column field padded with spaces, hence the Trim.
            Assert.Equal("LOJA TESTE", line.Substring(30, 35).Trim());
            Assert.Equal("PR", line.Substring(95, 2));
            // Start and end of the period, each as yyyyMMdd: March 1 to March 31 of 2024 gives
            // 2024030120240331.
            Assert.Equal("2024030120240331", line.Substring(107, 16));
            Assert.Equal("3", line.Substring(123, 1));
            Assert.Equal("1", line.Substring(125, 1));
        }

        [Fact]
        public void Record90TotalsCountSummaryItemsUnderType61AndAllType88Records()
        {
            Login.get.Filial = filial();
            var sintegra = new Sintegra();
            sintegra.ListRegistro50.Add(new Registro50());
            sintegra.ListRegistro61.Add(new Registro61());
            sintegra.ListRegistro61R.AddRange(new[] { new Registro61R(), new Registro61R() });
            sintegra.ListRegistro88Ean.Add(new Registro88Ean());

            var r90 = SintegraBLL.loadRegistro90(sintegra);

            // Each totals item is the two-digit record type followed by an eight-digit count; type
            // 61 counts one 61 and two 61R, giving 6100000003.
            var totais = string.Concat(r90.Select(i => i.RegistrosTotalizados));
            Assert.Contains("5000000001", totais);
            Assert.Contains("6100000003", totais);
            Assert.Contains("8800000001", totais);
            // Every record 90 line carries how many record 90 lines there are.
            Assert.All(r90, i => Assert.Equal(r90.Count, i.NumeroRegistrosTipo90));
        }

        [Fact]
        public void Record90LeavesRoomForTheFileTotalOnItsLastLine()
        {
            Login.get.Filial = filial();
            var sintegra = new Sintegra();
            sintegra.ListRegistro50.Add(new Registro50());
            sintegra.ListRegistro51.Add(new Registro51());
            sintegra.ListRegistro53.Add(new Registro53());
            sintegra.ListRegistro54.Add(new Registro54());
            sintegra.ListRegistro61.Add(new Registro61());
            sintegra.ListRegistro70.Add(new Registro70());
            sintegra.ListRegistro74.Add(new Registro74());
            sintegra.ListRegistro75.Add(new Registro75());
            sintegra.ListRegistro88Ean.Add(new Registro88Ean());

            var r90 = SintegraBLL.loadRegistro90(sintegra);

            // The last line also carries the 10-character "99" file total in its 95 columns.
            Assert.Equal(90, string.Concat(r90.Select(i => i.RegistrosTotalizados)).Length);
            // Nine record types at 10 characters each make 90 characters; on one line that would
            // give 90 + 10 = 100, over 95, so this forces the totals onto at least two lines.
            Assert.True(r90.Last().RegistrosTotalizados.Length + 10 <= 95);
        }
    }
}
