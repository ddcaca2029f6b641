using System.IO;
using System.Runtime.CompilerServices;
using Entity;

namespace System.Runtime.CompilerServices
{
    // net48 lacks the attribute; the compiler knows it by name.
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace BLL.Tests
{
    internal static class ArqIdDeTeste
    {
        /// <summary>
        /// The repositories read the connection file beside the program when first used (ArqID.readArqID joins
        /// folder and name with a backslash, part of the file name under Mono); it is written before any test
        /// runs, whichever touches them first. Nothing connects.
        /// </summary>
        [ModuleInitializer]
        internal static void escreve() =>
            File.WriteAllLines(Path.GetDirectoryName(typeof(ArqID).Assembly.Location) + "\\" + ArqID.getArqIdFileName(),
                new[] { "localhost", "sa", "x", "5" });
    }
}
