/*
 * Tests the EFD-Contribuições blocks. write captures what a block writer puts on an in-memory
 * StreamWriter as non-empty lines. entrada builds an entry movement whose items carry the same
 * CST, rate and base for both PIS and COFINS. The tests check block 9 counts after loading block
 * 1, the credit records of block M, C100 records of own-issued notes, and block C model codes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BLL.Sped.EFD_Contribuicoes;
using Entity.Sped.EFD_Contribuicoes;
using Xunit;

namespace BLL.Tests
{
    public class SpedContribuicoesTests
    {
        /// <summary>
        /// The writer uses UTF-8 without a BOM, so the first line starts with a pipe. Splitting on
        /// CRLF or LF and dropping empty entries means a trailing newline adds no line.
        /// </summary>
        static string[] write(System.Action<StreamWriter> w)
        {
            var ms = new MemoryStream();
            var file = new StreamWriter(ms, new UTF8Encoding(false));
            w(file);
            // Flush is needed before reading the stream, because StreamWriter buffers its output.
            file.Flush();
            return Encoding.UTF8.GetString(ms.ToArray()).Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        static Entity.Movimento entrada(params (string cst, decimal perc, decimal bc)[] itens)
        {
            var mov = new Entity.Movimento { TotalizaSPED = true, Tipo = "E", Produtos = new List<Entity.Movimento_Produto>() };
            foreach (var i in itens)
                mov.Produtos.Add(new Entity.Movimento_Produto { Tipo = "E", PIS_CST = i.cst, PIS_Perc = i.perc, Base_PIS = i.bc, COFINS_CST = i.cst, COFINS_Perc = i.perc, Base_COFINS = i.bc });
            return mov;
        }

        [Fact]
        public void Block9CountsTheLoadedRecordsAndTheFileTotal()
        {
            var sped = new SpedEFD();
            Bloco1BLL.loadBloco1(sped);

            Bloco9BLL.loadBloco9(sped);
            var lines = write(f => Bloco9BLL.writeBloco9(f, sped.Bloco9));

            Assert.Equal("|9001|0|", lines.First());
            Assert.Contains("|9900|1001|1|", lines);
            Assert.Contains("|9900|1990|1|", lines);
            Assert.Equal($"|9990|{lines.Length}|", lines[lines.Length - 2]);
            // Field index 3 of each 9900 line is its count, since index 0 is the empty text before
            // the first pipe. Their sum must equal the total in 9999.
            var total = lines.Where(i => i.StartsWith("|9900|")).Sum(i => int.Parse(i.Split('|')[3]));
            Assert.Equal($"|9999|{total}|", lines.Last());
        }

        [Fact]
        public void EachCreditRecordDetailsOnlyTheBasesOfItsOwnCstAndRate()
        {
            var sped = new SpedEFD();
            // Two items share a rate but have CSTs 50 and 56, so they must give two separate M100
            // records.
            BlocoMBLL.loadBlocoM(sped, new List<Entity.Movimento> { entrada(("50", 1.65m, 100m), ("56", 1.65m, 50m)) });

            Assert.Equal(2, sped.BlocoM.M100.Count);
            // Each M100 base must equal the sum of its own M105 details, so no detail of the other
            // CST is counted under it.
            Assert.All(sped.BlocoM.M100, i => Assert.Equal(i.VL_BC_PIS_004, i.M105.Sum(j => j.VL_BC_PIS_TOT_004)));
            Assert.All(sped.BlocoM.M500, i => Assert.Equal(i.VL_BC_COFINS_004, i.M505.Sum(j => j.VL_BC_COFINS_TOT_004)));
        }

        [Fact]
        public void AnOwnIssuedOutputNoteIsWrittenAsAnOutputWithItsOwnKeyAndDates()
        {
            var periodo = new Util.Collections.DateRange(new System.DateTime(2024, 5, 1), new System.DateTime(2024, 5, 31));
            var mov = new Entity.Movimento { Tipo = "S", Data = new System.DateTime(2024, 5, 10), Observacao = "Pedido 12", Produtos = new List<Entity.Movimento_Produto>() };
            mov.NFe.Numero_Nota = 123;
            mov.NFe.Chave_Acesso = "35240512345678000195550010000001231000001230";
            mov.NFe.Protocolo_Autorizacao = "135240000000001";
            mov.NFe.Data_Saida = new System.DateTime(2024, 5, 11);
            var c010 = new RegistroC010();

            BlocoCBLL.loadRegistroC100(c010, new List<Entity.Movimento> { mov }, periodo);

            var c100 = c010.C100.Single();
            // IND_OPER 1 marks an output. DT_E_S must be the NFe exit date, 11 May, not the
            // movement date, 10 May.
            Assert.Equal(1, c100.IND_OPER_002);
            Assert.Equal(mov.NFe.Chave_Acesso, c100.CHV_NFE_009);
            Assert.Equal(new System.DateTime(2024, 5, 11), c100.DT_E_S_011);
            Assert.StartsWith("Pedido 12", c100.C110.Single().TXT_COMPL_003);
        }

        [Fact]
        public void AnOwnIssuedEntryNoteIsWrittenAsAnEntryWithItsOwnKey()
        {
            var periodo = new Util.Collections.DateRange(new System.DateTime(2024, 5, 1), new System.DateTime(2024, 5, 31));
            var mov = new Entity.Movimento { Tipo = "E", Data = new System.DateTime(2024, 5, 10), Produtos = new List<Entity.Movimento_Produto>() };
            mov.NFe.Numero_Nota = 124;
            mov.NFe.Chave_Acesso = "35240512345678000195550010000001241000001240";
            var c010 = new RegistroC010();

            BlocoCBLL.loadRegistroC100(c010, new List<Entity.Movimento> { mov }, periodo);

            // 0 marks an entry.
            Assert.Equal(0, c010.C100.Single().IND_OPER_002);
            Assert.Equal(mov.NFe.Chave_Acesso, c010.C100.Single().CHV_NFE_009);
        }

        [Fact]
        public void DocumentModelCodesAreWrittenAsGiven()
        {
            var c010 = new RegistroC010 { REG_001 = "C010" };
            c010.C380.Add(new RegistroC380 { REG_001 = "C380", COD_MOD_002 = "02" });
            c010.C395.Add(new RegistroC395 { REG_001 = "C395", COD_MOD_002 = "2D" });
            var bC = new BlocoC();
            bC.C010.Add(c010);

            var lines = write(f => BlocoCBLL.writeBlocoC(f, bC, 0));

            // Codes such as 02 and 2D must reach the file unchanged, keeping the leading zero and
            // the letter.
            Assert.StartsWith("|C380|02|", lines.Single(i => i.StartsWith("|C380|")));
            Assert.StartsWith("|C395|2D|", lines.Single(i => i.StartsWith("|C395|")));
        }

        [Fact]
        public void CofinsCreditIsTheBaseTimesTheRate()
        {
            var sped = new SpedEFD();
            BlocoMBLL.loadBlocoM(sped, new List<Entity.Movimento> { entrada(("50", 7.6m, 200m)) });

            // A base of 200 at 7.6% gives 200 × 0.076 = 15.2, so the rate is taken as a
            // percentage.
            Assert.Equal(15.2m, sped.BlocoM.M500.Single().VL_CRED_008);
        }
    }
}
