/*
 * Groups the numeric bank codes used for CNAB remittance into two lists, one for the 240-position
 * layout and one for the 400-position layout. The lists come from the CnabBancoCodigo enum
 * converted with toInt. Banco do Brasil and Sicoob appear in both lists, so a caller that checks
 * one list first will pick that layout for them.
 */
using System.Collections.Generic;
using Util.Extensions;

namespace Entity.Cnab
{
    [System.Serializable]
    public class CnabRemessa
    {
        public enum CnabBancoCodigo
        {
            BancoBrasil = 1, Santander = 33, Cef = 104, Bradesco = 237, Itau = 341, SantanderReal = 353, Sicredi = 748, Sicoob = 756,
            /// <summary>
            /// These aliases share values with the members above, so they convert to the same code;
            /// for example, Caixa and CaixaEconomica are both 104. Calling ToString on such a value
            /// may return any of the aliased names.
            /// </summary>
            SICREDI = Sicredi, SICOOB = Sicoob, Caixa = Cef, CaixaEconomica = Cef, Itaú = Itau, Santander353 = SantanderReal
        }

        /// <summary>
        /// Each call builds a new list, so a caller can change its copy without affecting other
        /// callers.
        /// </summary>
        public static List<int> bancosCnab240() => new List<int>()
        {
            CnabBancoCodigo.BancoBrasil.toInt(),
            CnabBancoCodigo.Sicredi.toInt(),
            CnabBancoCodigo.Sicoob.toInt()
        };

        public static List<int> bancosCnab400()
        {
            return new List<int>()
            {
                CnabBancoCodigo.BancoBrasil.toInt(),
                CnabBancoCodigo.Santander.toInt(),
                CnabBancoCodigo.Cef.toInt(),
                CnabBancoCodigo.Bradesco.toInt(),
                CnabBancoCodigo.Itau.toInt(),
                CnabBancoCodigo.SantanderReal.toInt(),
                CnabBancoCodigo.Sicoob.toInt()
            };
        }
    }
}
