using Util.Enumerators;

namespace Util.Extensions
{
    public static class IntExtension
    {
        public static bool isZero(this int value)
        {
            return value == 0;
        }

        public static bool isImpar(this int value)
        {
            return value % 2 != 0;
        }

        public static bool isNotApagado(this int status)
        {
            return status != (int)Registro.Status.Apagado;
        }
    }
}
