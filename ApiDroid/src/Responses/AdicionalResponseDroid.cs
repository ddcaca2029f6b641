/*
 * Response for adicional listing; the constructor sets Adicionais to an empty list, so it starts
 * non-null.
 */
using EntityDroid;
using System.Collections.Generic;

namespace ApiDroid.Responses
{
    public class AdicionalResponseDroid : BaseResponseDroid
    {
        public List<AdicionalDroid> Adicionais { get; set; }

        public AdicionalResponseDroid()
        {
            Adicionais = new List<AdicionalDroid>();
        }
    }
}
