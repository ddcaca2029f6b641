/*
 * Response listing combinados as ClassificacaoMercadologicaWrapperDroid items, starting from an
 * empty list rather than null.
 */
using EntityDroid;
using System.Collections.Generic;

namespace ApiDroid.Responses
{
    public class CombinadoResponseDroid : BaseResponseDroid
    {
        public List<ClassificacaoMercadologicaWrapperDroid> Combinados { get; set; }

        public CombinadoResponseDroid()
        {
            Combinados = new List<ClassificacaoMercadologicaWrapperDroid>();
        }
    }
}
