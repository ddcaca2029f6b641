/*
 * Tests the EFD ICMS/IPI writers. write captures a block writer's output on an in-memory
 * StreamWriter as non-empty lines, and emptySped gives a SpedEFD with all ten blocks created but
 * empty. The tests cover block D with no documents, block 9 counts and totals, and block E
 * adjustment document lines. They also cover the NFe situation code from SpedBLL.sitNFe and a
 * failing writer being logged to SpedBLL.errorHistory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BLL.Sped;
using BLL.Sped.EFD_ICMS_IPI;
using Entity;
using Entity.Sped.EFD_ICMS_IPI;
using Xunit;

namespace BLL.Tests
{
    public class SpedIcmsIpiTests
    {
        static string[] write(System.Action<StreamWriter> w)
        {
            var ms = new MemoryStream();
            var file = new StreamWriter(ms, new UTF8Encoding(false));
            w(file);
            file.Flush();
            return Encoding.UTF8.GetString(ms.ToArray()).Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Each test starts from a file with every block present; the error test removes Bloco9
        /// itself.
        /// </summary>
        static SpedEFD emptySped() => new SpedEFD
        {
            Bloco0 = new Bloco0(), BlocoB = new BlocoB(), BlocoC = new BlocoC(), BlocoD = new BlocoD(), BlocoE = new BlocoE(),
            BlocoG = new BlocoG(), BlocoH = new BlocoH(), BlocoK = new BlocoK(), Bloco1 = new Bloco1(), Bloco9 = new Bloco9()
        };

        [Fact]
        public void BlockDWithoutTransportDocumentsOpensWithoutDataAndCountsItsTwoLines()
        {
            var sped = emptySped();
            BlocoDBLL.loadBlocoD(sped, new List<Financeiro_Conta>());

            var lines = write(f => BlocoDBLL.writeBlocoD(f, sped.BlocoD));

            // With no documents, block D holds only its opening record, with indicator 1 for no
            // data. It also holds its closing record, which counts those two lines.
            Assert.Equal(new[] { "|D001|1|", "|D990|2|" }, lines);
        }

        [Fact]
        public void Block9CountsEveryRecordTypeAndTheFileTotal()
        {
            var sped = emptySped();
            sped.Bloco0.b0000.REG_001 = "0000";
            BlocoDBLL.loadBlocoD(sped, new List<Financeiro_Conta>());

            Bloco9BLL.loadBloco9(sped);
            var lines = write(f => Bloco9BLL.writeBloco9(f, sped));

            Assert.Equal("|9001|0|", lines.First());
            Assert.Contains("|9900|0000|1|", lines);
            Assert.Contains("|9900|D001|1|", lines);
            Assert.Contains("|9900|D990|1|", lines);
            // The 9900 line for 9900 itself counts every 9900 line, its own included.
            Assert.Contains($"|9900|9900|{lines.Count(i => i.StartsWith("|9900|"))}|", lines);
            Assert.Equal($"|9990|{lines.Length}|", lines[lines.Length - 2]);
            // The file total is the sum of the counts of every record type.
            var total = lines.Where(i => i.StartsWith("|9900|")).Sum(i => int.Parse(i.Split('|')[3]));
            Assert.Equal($"|9999|{total}|", lines.Last());
        }

        [Fact]
        public void AdjustmentDocumentLinesCarryTheNumberAndTheAccessKeyAsGiven()
        {
            const string chave = "35240512345678000195550010000001231000001230";
            var e111 = new RegistroE111 { COD_AJ_APUR_002 = "SP000000", VL_AJ_APUR_004 = 10m };
            e111.e113.Add(new RegistroE113 { COD_MOD_003 = "55", SER_004 = "1", NUM_DOC_006 = 123, DT_DOC_007 = new System.DateTime(2024, 5, 10), VL_AJ_ITEM_009 = 10m, CHV_DOCe_010 = chave });
            var e100 = new RegistroE100();
            e100.e110.e111.Add(e111);
            var e530 = new RegistroE530();
            e530.e531.Add(new RegistroE531 { COD_MOD_003 = "55", NUM_DOC_006 = 123, DT_DOC_007 = new System.DateTime(2024, 5, 10), CHV_NFE_010 = chave });
            var e500 = new RegistroE500();
            e500.e520.e530.Add(e530);
            var bE = new BlocoE();
            bE.e100.Add(e100);
            bE.e500.Add(e500);

            var lines = write(f => BlocoEBLL.writeBlocoE(f, bE));

            var e113 = lines.Single(i => i.StartsWith("|E113|")).Split('|');
            // In the split line, index 0 is the empty text before the first pipe. Indexes 6, 7 and
            // 10 hold the number 123, the date 10 May 2024 as ddMMyyyy, and the key unchanged.
            Assert.Equal(new[] { "123", "10052024", chave }, new[] { e113[6], e113[7], e113[10] });
            Assert.EndsWith($"|{chave}|", lines.Single(i => i.StartsWith("|E531|")));
        }

        [Fact]
        public void DocumentSituationCodeFollowsTheNFeStatus()
        {
            var denegada = new Movimento_NFe { Modelo = 55, Codigo_Status = Movimento_NFe.listStatusDenegada.First(), Protocolo_Autorizacao = "141240000000001" };
            var semProtocolo = new Movimento_NFe { Modelo = 55, Codigo_Status = 100, Protocolo_Autorizacao = "" };
            var nfceSemProtocolo = new Movimento_NFe { Modelo = 65, Codigo_Status = 100, Protocolo_Autorizacao = "" };

            // Two notes without a protocol differ: model 55 gives 1 while model 65 gives 0, so the
            // model is part of the choice.
            Assert.Equal(4, SpedBLL.sitNFe(denegada));
            Assert.Equal(1, SpedBLL.sitNFe(semProtocolo));
            Assert.Equal(0, SpedBLL.sitNFe(nfceSemProtocolo));
        }

        [Fact]
        public void AFailingRecordIsLoggedAndTheFileGoesOn()
        {
            // errorHistory is static, so it is cleared first; otherwise errors left by other tests
            // would break the Single check.
            SpedBLL.errorHistory.Clear();
            var sped = emptySped();
            // A null Bloco9 makes writeBloco9 fail. No line must be written, and one error must be
            // logged with the block name as its prefix.
            sped.Bloco9 = null;

            var lines = write(f => Bloco9BLL.writeBloco9(f, sped));

            Assert.Empty(lines);
            Assert.Single(SpedBLL.errorHistory);
            Assert.StartsWith("Bloco9: ", SpedBLL.errorHistory[0]);
        }

        [Fact]
        public void Block9CountsAChildRecordThatOnlyALaterParentHolds()
        {
            var sped = emptySped();
            // The first D100 has no D190 and the second has one. The D190 count of 1 shows
            // counting goes through every parent, not only the first one's children.
            sped.BlocoD.d100.Add(new RegistroD100 { REG_001 = "D100" });
            var d100 = new RegistroD100 { REG_001 = "D100" };
            d100.d190.Add(new RegistroD190 { REG_001 = "D190" });
            sped.BlocoD.d100.Add(d100);

            Bloco9BLL.loadBloco9(sped);
            var lines = write(f => Bloco9BLL.writeBloco9(f, sped));

            Assert.Contains("|9900|D100|2|", lines);
            Assert.Contains("|9900|D190|1|", lines);
        }
    }
}
