/*
 * Carries the list of person Ides for a ficha request, starting empty so items can be added at
 * once.
 */
using System;
using System.Collections.Generic;

namespace Entity
{
    public class FichaParameter
    {
        public List<Guid> ListIdesPessoas { get; set; }
        public FichaParameter() => ListIdesPessoas = new List<Guid>();
    }
}
