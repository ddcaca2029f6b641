/*
 * Checks EFD Contribuições block 9 counting and the block M credit records, driving the BLL
 * loaders on a fresh SpedEFD and reading the writers' output back as lines. Block 1 is loaded
 * before block 9 so that block 9 has records to count.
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
        /// Runs a writer into memory as UTF-8 without a byte order mark, then splits on either line
        /// ending and drops empty entries, so each element is one record and the trailing newline
        /// adds none.
        /// </summary>
        static string[] write(System.Action<StreamWriter> w)
        {
            var ms = new MemoryStream();
            var file = new StreamWriter(ms, new UTF8Encoding(false));
            w(file);
            file.Flush();
            return Encoding.UTF8.GetString(ms.ToArray()).Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Builds an entry movement marked to total in SPED; each tuple gives the CST, rate and
        /// base that one item uses for both PIS and COFINS.
        /// </summary>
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
            // 9990 counts every line of block 9, including itself and 9999, so it equals the
            // length of the output.
            Assert.Equal($"|9990|{lines.Length}|", lines[lines.Length - 2]);
            // 9999 must be the sum of the counts on the 9900 lines.
            var total = lines.Where(i => i.StartsWith("|9900|")).Sum(i => int.Parse(i.Split('|')[3]));
            Assert.Equal($"|9999|{total}|", lines.Last());
        }

        [Fact]
        public void EachCreditRecordDetailsOnlyTheBasesOfItsOwnCstAndRate()
        {
            var sped = new SpedEFD();
            BlocoMBLL.loadBlocoM(sped, new List<Entity.Movimento> { entrada(("50", 1.65m, 100m), ("56", 1.65m, 50m)) });

            // One rate but CSTs 50 and 56 yield two M100 records, and each record's M105 list may
            // hold only the bases of its own CST.
            Assert.Equal(2, sped.BlocoM.M100.Count);
            Assert.All(sped.BlocoM.M100, i => Assert.Equal(i.VL_BC_PIS_004, i.M105.Sum(j => j.VL_BC_PIS_TOT_004)));
            Assert.All(sped.BlocoM.M500, i => Assert.Equal(i.VL_BC_COFINS_004, i.M505.Sum(j => j.VL_BC_COFINS_TOT_004)));
        }

        [Fact]
        public void CofinsCreditIsTheBaseTimesTheRate()
        {
            var sped = new SpedEFD();
            BlocoMBLL.loadBlocoM(sped, new List<Entity.Movimento> { entrada(("50", 7.6m, 200m)) });

            // The rate is a percentage: 200 × 7.6 / 100 = 15.2.
            Assert.Equal(15.2m, sped.BlocoM.M500.Single().VL_CRED_008);
        }
    }
}
