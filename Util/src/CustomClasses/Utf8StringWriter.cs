using System.IO;
using System.Text;

namespace Util.CustomClasses
{
    /// <summary>
    /// StringWriter that declares UTF-8, so XML written through it says encoding="utf-8".
    /// </summary>
    public class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding => Encoding.UTF8;
    }
}
