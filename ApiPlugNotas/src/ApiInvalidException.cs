/*
 * Signals a model that could not be serialized, as ModelBasePlugNotas.ToJson reports. The message
 * is the runtime type name of the entity followed by " inválido.".
 */
using System;
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas
{
    public class ApiInvalidException : ApiException
    {
        public ApiInvalidException(ModelBasePlugNotas entity)
            : base(entity.GetType().Name + " inválido.")
        {
        }

        public ApiInvalidException(ModelBasePlugNotas entity, Exception e)
            : base(entity.GetType().Name + " inválido.", e)
        {
        }
    }
}
