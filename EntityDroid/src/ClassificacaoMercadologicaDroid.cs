/*
 * Carries only a Guid identifier, which is Guid.Empty on a new instance.
 */
using System;

namespace EntityDroid
{
    public class ClassificacaoMercadologicaDroid
    {
        public Guid Ide { get; set; }

        public ClassificacaoMercadologicaDroid() { }
    }
}
