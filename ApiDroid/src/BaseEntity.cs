/*
 * Abstract layer over ModelBaseDroid that several request models derive from; it adds nothing of
 * its own.
 */
namespace ApiDroid
{
    public abstract class BaseEntity : ModelBaseDroid
    {
        #region Lifecycle
        protected BaseEntity() : base() { }
        #endregion
    }
}
