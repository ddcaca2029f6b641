/*
 * Shared response of every classification call. Wrapper starts as an empty list, while
 * ClassificacaoMercadologica stays null until something assigns it.
 */
using EntityDroid;
using System.Collections.Generic;

namespace ApiDroid.Responses
{
    public class ClassificacaoMercadologicaResponseDroid : BaseResponseDroid
    {
        public List<ClassificacaoMercadologicaWrapperDroid> Wrapper { get; set; }
        public ClassificacaoMercadologicaDroid ClassificacaoMercadologica { get; set; }

        public ClassificacaoMercadologicaResponseDroid()
        {
            Wrapper = new List<ClassificacaoMercadologicaWrapperDroid>();
        }
    }
}
