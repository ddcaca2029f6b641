namespace ApiWs
{
    /// <summary>
    /// Abstract base for entities
    /// </summary>
    public abstract class BaseEntity : ModelBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected BaseEntity()
        { }
    }
}
