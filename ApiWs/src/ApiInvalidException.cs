using System;

namespace ApiWs
{
    /// <summary>
    /// Base exception for when some entity is rejected due to validation error or other problem.
    /// </summary>
    public class ApiInvalidException : ApiException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entity">The entity that provoked the exception</param>
        /// <returns>The new instance of application exception</returns>
        public ApiInvalidException(ModelBase entity) : base(entity.GetType().Name + " inválido.")
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entity">The entity that provoked the exception</param>
        /// <param name="e">Inner exception</param>
        /// <returns>The new instance of application exception</returns>
        public ApiInvalidException(ModelBase entity, Exception e) : base(entity.GetType().Name + " inválido.", e)
        { }
    }
}
