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
        static string[] write(System.Action<StreamWriter> w)
        {
            var ms = new MemoryStream();
            var file = new StreamWriter(ms, new UTF8Encoding(false));
            w(file);
            file.Flush();
            return Encoding.UTF8.GetString(ms.ToArray()).Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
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
            var total = lines.Where(i => i.StartsWith("|9900|")).Sum(i => int.Parse(i.Split('|')[3]));
            Assert.Equal($"|9999|{total}|", lines.Last());
        }
    }
}
