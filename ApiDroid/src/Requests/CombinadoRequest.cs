/*
 * Request model pairing a classification Ide with a Combinado flag, both copied unchanged by
 * fillListCombinados; the default is Guid.Empty and false.
 */
using System;

namespace ApiDroid.Requests
{
    public class CombinadoRequest : ModelBaseDroid
    {
        public Guid IdeCombinadoClassificacao { get; set; }
        public bool Combinado { get; set; }

        #region Factories
        public static CombinadoRequest fillListCombinados(Guid ide, bool combinado)
        {
            return new CombinadoRequest
            {
                IdeCombinadoClassificacao = ide,
                Combinado = combinado
            };
        }
        #endregion
    }
}
