/*
 * Its message is a static field, not a const, so callers read it at run time rather than embedding
 * it at build.
 */
namespace ConstantManager.Exceptions
{
    public class SatExceptionConstant
    {
        public SatExceptionConstant()
        { }

        public static string ErroComunicacaoSat = "Ocorreu um erro na comunicação com o equipamento SAT.";
    }
}
