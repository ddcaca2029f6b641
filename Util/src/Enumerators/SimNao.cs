using System.ComponentModel;

namespace Util.Enumerators
{
    /// <summary>
    /// Yes/no answer. The description is the code that NFS-e files take for it (1 = sim, 2 = não).
    /// </summary>
    public enum SimNao
    {
        [Description("1")]
        Sim = 1,
        [Description("2")]
        Não = 2
    }
}
