/*
 * Signals an invalid model by naming its runtime type, so a failing TributosRequest reads
 * "TributosRequest inválido."; entity must not be null, since its type builds the message.
 */
using ApiImendes.Models;
using System;

namespace ApiImendes.Exceptions
{
    public class ApiInvalidException : ApiException
    {
        public ApiInvalidException(ModelBaseImendes entity) : base(entity.GetType().Name + " inválido.")
        {
        }

        public ApiInvalidException(ModelBaseImendes entity, Exception e) : base(entity.GetType().Name + " inválido.", e)
        {
        }
    }
}
