using BLL.NFe.XML;
using Xunit;

namespace BLL.Tests
{
    public class NfeHashCsrtTests
    {
        [Fact]
        public void HashCsrtIsBase64OfSha1OfTheCsrtFollowedByTheAccessKey()
        {
            const string chave = "41180678393592000146558900000006041028190697";
            const string csrt = "G8063VRTNDMO886SFNK5LDUDEI24XJ22YIPO";

            // Called as the NF-e and MDF-e writers call it: the access key, then the CSRT.
            Assert.Equal("aWv6LeEM4X6u4+qBI2OYZ8grigw=", NfBLL.createHashCsrt(chave, csrt));
        }
    }
}
