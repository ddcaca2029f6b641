/*
 * Exercises the CNAB bank-file readers and writers. CnabRetornoBLL.processarRetornoCnab reads
 * return files that are built column by column in temporary files, and it must keep only the
 * settled titles with their parsed values. CnabRemessaBLL.gerarCNAB writes CNAB 400 remittances,
 * and their fixed columns are then checked. The helpers rec and file build the input, header240,
 * t240 and u240 describe a FEBRABAN 240 return, and titulo400 describes a single title. Each
 * remittance test sets Login.get.Filial before gerarCNAB runs, because the expected grace, fine
 * and interest values come from that shared branch.
 */
using System;
using System.IO;
using System.Linq;
using BLL.Cnab;
using Entity;
using Entity.Cnab;
using Xunit;

// Tests set the process-wide Login.get.Filial, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BLL.Tests
{
    public class CnabTests
    {
        // A fixed-width record of the given length, with each value placed at its 1-based layout
        // column; the rest is filled with fill.
        static string rec(int len, char fill, params object[] posValue)
        {
            // Starts from a line of len fill characters, so every column that no value covers
            // keeps the fill; a detail built with '0' fill therefore reads as zeros in its unset
            // numeric fields.
            var line = new string(fill, len).ToCharArray();
            // posValue alternates a 1-based column (int) and a string, so the loop steps by two:
            // rec(6, ' ', 2, "ab") gives " ab   ". A value that runs past len makes CopyTo throw,
            // and an odd count or wrong types fail at the casts.
            for (int i = 0; i < posValue.Length; i += 2)
            {
                var v = (string)posValue[i + 1];
                v.CopyTo(0, line, (int)posValue[i] - 1, v.Length);
            }
            return new string(line);
        }

        static string file(params string[] lines)
        {
            // Joins the lines with CRLF and ends the last one too, so every record, the trailer
            // included, is a full terminated line; the returned temporary path is what the readers
            // take.
            var path = Path.GetTempFileName();
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }

        // FEBRABAN 240: file header, then per title a T segment (movement code 16-17, nosso número
        // 38-57, due date 74-81, face value 82-96, fee 199-213) and a U segment (interest 18-32,
        // amount paid 78-92, occurrence date 138-145).
        static string header240(string banco) => rec(240, ' ', 1, banco + "00000", 18, "2", 19, "12345678000195", 33, "001234567",
            53, "01234", 58, "5", 59, "000000012345", 71, "6");
        /// <summary>
        /// Columns 1-3 carry the bank, 4-7 the lot 0001 and 8 the detail record type 3, and column
        /// 14 names the segment; header240 uses lot 0000 and type 0 for the file header.
        /// </summary>
        static string t240(string banco, string mov, string nossoNumero) => rec(240, ' ', 1, banco + "00013", 14, "T", 16, mov,
            38, nossoNumero, 74, "10032024", 82, "000000000012345", 199, "000000000000250");
        static string u240(string banco) => rec(240, ' ', 1, banco + "00013", 14, "U", 18, "000000000000100",
            78, "000000000012445", 138, "15032024");

        [Fact]
        public void Cnab240ReturnKeepsThePaidTitlesWithTheBeneficiaryOfTheHeader()
        {
            // A lot header (type 1) and a lot trailer (type 5) sit between the file header and the
            // file trailer (lot 9999, type 9). Only the movement 06 title should come back and the
            // 02 title is left out. Its nosso número 12345671234567890 starts with the header's
            // agreement 1234567 and is expected back as 1234567890.
            var path = file(header240("001"), rec(240, ' ', 1, "00100011"),
                t240("001", "06", "12345671234567890"), u240("001"),
                t240("001", "02", "12345670000000007"), u240("001"),
                rec(240, ' ', 1, "00100015"), rec(240, ' ', 1, "00199999"));

            var pagos = CnabRetornoBLL.processarRetornoCnab(path);

            var r = Assert.Single(pagos);
            Assert.Equal(1, r.BancoCodigo);
            Assert.Equal(1234567890L, r.NossoNumero);
            // Values carry two implied decimals and dates are ddMMyyyy: 000000000012345 becomes
            // 123.45, 10032024 becomes 10 March 2024, and the U segment's 000000000012445 becomes
            // the 124.45 received.
            Assert.Equal(new DateTime(2024, 3, 10), r.DataVencimentoTitulo);
            Assert.Equal(new DateTime(2024, 3, 15), r.DataQuitacaoTitulo);
            Assert.Equal(123.45m, r.ValTituloMoedaCorrente);
            Assert.Equal(2.50m, r.ValTarifa);
            Assert.Equal(1.00m, r.ValJurosAtraso);
            Assert.Equal(124.45m, r.ValTotalRecebido);
            Assert.Equal("12345678000195", r.CnpjCpfBeneficiario);
            // The beneficiary comes from the file header: agreement 001234567 gives 1234567,
            // agency 01234 gives 1234, and account 000000012345 with digit 6 gives 12345 and "6".
            Assert.Equal(1234567, r.CodCedenteBeneficiario);
            Assert.Equal(1234, r.CodAgenciaBeneficiario);
            Assert.Equal(12345, r.ContaCorrenteBeneficiario);
            Assert.Equal("6", r.DigitoContaCorrenteBeneficiario);
        }

        [Theory]
        [InlineData("756")]
        [InlineData("748")]
        public void Cnab240ReturnOfSicoobAndSicrediIsReadByItsBanksReader(string banco)
        {
            // Both banks return their 9-digit slip number at columns 38-46.
            var path = file(header240(banco), t240(banco, "06", "000004321"), u240(banco));

            var r = Assert.Single(CnabRetornoBLL.processarRetornoCnab(path));

            // 000004321 at columns 38-46 comes back as 4321, with no agreement digits taken off.
            Assert.Equal(4321L, r.NossoNumero);
            Assert.Equal(124.45m, r.ValTotalRecebido);
        }

        [Fact]
        public void Cnab400ReturnOfBancoDoBrasilReadsType7DetailsAndKeepsTheSettledOnes()
        {
            // CBR643: bank at 77-79 and agreement at 150-156 of the header; in the detail, agency
            // 18-21, account 23-30, occurrence 109-110, settlement date 111-116, title number
            // 117-126, due date 147-152, value 153-165, fee 182-188, amount received 254-266.
            var header = rec(400, ' ', 1, "02RETORNO", 77, "001", 150, "7654321");
            // X at 22 and Y at 31 sit just after the agency and account fields. Dates here are
            // ddMMyy and values have two implied decimals: 0000000010000 is 100.00, 0000150 is
            // 1.50 and 0000000009850 is 98.50.
            Func<string, string> detalhe = oc => rec(400, '0', 1, "7", 22, "X", 31, "Y", 109, oc, 111, "150324",
                117, "0000054321", 147, "100324", 153, "0000000010000", 182, "0000150", 254, "0000000009850");
            // Header, a settled detail (06), a detail with occurrence 02 that must be dropped, and
            // the trailer record 9.
            var path = file(header, detalhe("06"), detalhe("02"), rec(400, ' ', 1, "9"));

            var r = Assert.Single(CnabRetornoBLL.processarRetornoCnab(path));

            Assert.Equal(1, r.BancoCodigo);
            Assert.Equal(54321L, r.NossoNumero);
            Assert.Equal(new DateTime(2024, 3, 15), r.DataQuitacaoTitulo);
            Assert.Equal(new DateTime(2024, 3, 10), r.DataVencimentoTitulo);
            Assert.Equal(100.00m, r.ValTituloMoedaCorrente);
            Assert.Equal(1.50m, r.ValTarifa);
            Assert.Equal(98.50m, r.ValTotalRecebido);
            // The agreement at columns 150-156 of the header becomes the beneficiary code.
            Assert.Equal(7654321, r.CodCedenteBeneficiario);
        }

        [Fact]
        public void Cnab400RemittanceOfItauWritesEachTitleWithItsFineRecordAndCountsBoth()
        {
            // The writer takes grace, fine and interest from this shared branch, which is why the
            // tests don't run in parallel.
            Login.get.Filial = new Filial { Carencia = 3, Multa = 2, Juros = 3 };
            var carteira = new ContaBancariaCarteira
            {
                LayoutCnab = (int)ContaBancariaCarteira.Layout.CNAB400, Carteira = "109", CarteiraRemessa = "I",
                Convenio = "0", CodTransmissao = "", Cedente = "",
                ContaBancaria = new ContaBancaria { Banco = new Banco { Codigo = 341 }, Agencia = "1234", Conta = "56789", ContaDigito = "0" }
            };
            var boleto = new Financeiro_Conta
            {
                ContaCorrenteCarteira = carteira, Nosso_Numero = "12345678", Valor_Final = 100m,
                Vencimento = new DateTime(2024, 3, 10), Data_Alteracao = new DateTime(2024, 3, 1),
                Filial = new Filial { Razao = "LOJA TESTE", CNPJ = "12.345.678/0001-95" },
                Cliente = new Cli_For { FisicaJuridica = "F", CNPJ = "123.456.789-09", Nome = "CLIENTE", CEP = "80000-123", UF = "PR" }
            };
            // A fresh directory, so the only file in it is the one gerarCNAB writes.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

            // The returned name has no extension; the file on disk ends in .REM.
            var nome = CnabRemessaBLL.gerarCNAB(carteira, new[] { boleto }.ToList(), Path.Combine(dir, "r"));

            var lines = File.ReadAllLines(Directory.GetFiles(dir).Single());
            Assert.EndsWith(nome + ".REM", Directory.GetFiles(dir).Single());
            // One title gives four 400-column records: header 0, title 1, its fine record 2 and
            // trailer 9, numbered 000001 to 000004 at columns 395-400.
            Assert.Equal(4, lines.Length);
            Assert.All(lines, l => Assert.Equal(400, l.Length));
            Assert.Equal(new[] { "0", "1", "2", "9" }, lines.Select(l => l.Substring(0, 1)));
            Assert.Equal(new[] { "000001", "000002", "000003", "000004" }, lines.Select(l => l.Substring(394, 6)));
            Assert.Equal("341", lines[0].Substring(76, 3));
            var titulo = lines[1];
            // Substring offsets are 0-based, one less than the layout column: agency at 18-21,
            // account at 24-28, nosso número at 63-70 and wallet at 84-86.
            Assert.Equal("1234", titulo.Substring(17, 4));
            Assert.Equal("56789", titulo.Substring(23, 5));
            Assert.Equal("12345678", titulo.Substring(62, 8));
            Assert.Equal("109", titulo.Substring(83, 3));
            // The due date is written as ddMMyy, and the 100.00 value as 13 digits with two
            // implied decimals.
            Assert.Equal("100324", titulo.Substring(120, 6));
            Assert.Equal("0000000010000", titulo.Substring(126, 13));
            // Daily interest: 3% a month on 100.00 over 30 days is 0.10.
            Assert.Equal("0000000000010", titulo.Substring(160, 13));
            // The CPF 123.456.789-09 loses its punctuation and is zero-padded to 14 digits; the
            // CEP 80000-123 becomes 80000123.
            Assert.Equal("00012345678909", titulo.Substring(220, 14));
            Assert.Equal("80000123", titulo.Substring(326, 8));
            // The fine: 2% from the due date plus 3 days of grace.
            Assert.Equal("2213032024", lines[2].Substring(0, 10));
            // 2% of 100.00 is 2.00, written as 13 digits with two implied decimals.
            Assert.Equal("0000000000200", lines[2].Substring(10, 13));
        }

        // A title of 100.00 in a CNAB 400 wallet of the given bank.
        static Financeiro_Conta titulo400(int banco) => new Financeiro_Conta
        {
            ContaCorrenteCarteira = new ContaBancariaCarteira
            {
                LayoutCnab = (int)ContaBancariaCarteira.Layout.CNAB400, Carteira = "109", CarteiraRemessa = "I",
                Convenio = "0", CodTransmissao = "", Cedente = "",
                ContaBancaria = new ContaBancaria { Banco = new Banco { Codigo = banco }, Agencia = "1234", Conta = "56789", ContaDigito = "0" }
            },
            Nosso_Numero = "12345678", Valor_Final = 100m,
            Vencimento = new DateTime(2024, 3, 10), Data_Alteracao = new DateTime(2024, 3, 1),
            Filial = new Filial { Razao = "LOJA TESTE", CNPJ = "12.345.678/0001-95" },
            Cliente = new Cli_For { FisicaJuridica = "F", CNPJ = "123.456.789-09", Nome = "CLIENTE", CEP = "80000-123", UF = "PR" }
        };

        [Fact]
        public void Cnab400RemittanceWrittenAgainWithinTheHourKeepsNoLineOfTheEarlierOne()
        {
            // Itau names the file by the hour, so the second remittance goes to the same file.
            Login.get.Filial = new Filial { Carencia = 3, Multa = 2, Juros = 3 };
            var caminho = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "r");
            // Two titles give header, two title-and-fine pairs and trailer, six lines in all; each
            // titulo400 call builds its own wallet.
            var dois = new[] { titulo400(341), titulo400(341) }.ToList();
            CnabRemessaBLL.gerarCNAB(dois[0].ContaCorrenteCarteira, dois, caminho);
            var um = new[] { titulo400(341) }.ToList();

            var nome = CnabRemessaBLL.gerarCNAB(um[0].ContaCorrenteCarteira, um, caminho);

            // Only the four lines of the one-title remittance remain, so the second write replaced
            // the six-line file instead of appending to it or leaving its tail.
            Assert.Equal(new[] { "0", "1", "2", "9" }, File.ReadAllLines(caminho + "\\" + nome + ".REM").Select(l => l.Substring(0, 1)));
        }

        [Fact]
        public void Cnab400FineValueOfCaixaIsThePercentageOfTheTitle()
        {
            Login.get.Filial = new Filial { Carencia = 3, Multa = 2, Juros = 3 };
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // 104 is the bank code given to the wallet.
            var titulos = new[] { titulo400(104) }.ToList();

            CnabRemessaBLL.gerarCNAB(titulos[0].ContaCorrenteCarteira, titulos, Path.Combine(dir, "r"));

            // Columns 358-367 of the title: 2% of 100.00.
            Assert.Equal("0000000200", File.ReadAllLines(Directory.GetFiles(dir).Single())[1].Substring(357, 10));
        }
    }
}
