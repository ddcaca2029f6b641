/*
 * Exception raised when a model cannot be serialized; its message is the model's runtime type name
 * followed by " inválido.".
 */
using System;

namespace ApiDroid
{
    public class ApiInvalidException : ApiException
    {
        /// <summary>
        /// The constructor reads entity.GetType(), so a null entity throws NullReferenceException
        /// before this exception is built; a LoginRequest gives "LoginRequest inválido.".
        /// </summary>
        public ApiInvalidException(ModelBaseDroid entity) 
            : base(entity.GetType().Name + " inválido.") { }

        public ApiInvalidException(ModelBaseDroid entity, Exception e) 
            : base(entity.GetType().Name + " inválido.", e) { }
    }
}
