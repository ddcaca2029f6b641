/*
 * For versions 2.15.0 and 2.14.3 the release-notes link ends at the news page; for 3.14.0 and
 * 2.14.9 it ends at the manual category page.
 */
using Xunit;

namespace Patrol.Tests
{
    public class ReleaseNotesTests
    {
        [Fact]
        public void NewerMinorVersionLinksToNewsElseToManual()
        {
            Assert.EndsWith("/noticias_versoes.aspx", PatrolBLL.getReleaseNotes("2.15.0", "2.14.3").AbsoluteUri);
            Assert.EndsWith("/manual_categoria.aspx?id=10", PatrolBLL.getReleaseNotes("3.14.0", "2.14.9").AbsoluteUri);
        }
    }
}
