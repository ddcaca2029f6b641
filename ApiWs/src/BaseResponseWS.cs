namespace ApiWs
{
    /// <summary>
    /// Base class of entity that represents a response
    /// </summary>
    public class BaseResponseWS : ModelBase
    {
        /// <summary>
        /// Checks whether the object is a valid response
        /// </summary>
        /// <exception cref="ApiInvalidException">Thrown when the entity is invalid</exception>       
        public virtual void isValid()
        {
        }
    }
}
