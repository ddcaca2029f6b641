/*
 * Serves as the common abstract base for every entity here and adds nothing to ModelBasePlugNotas
 * except a protected constructor.
 */
namespace ApiPlugNotas.Models
{
    public abstract class BaseEntity : ModelBasePlugNotas
    {
        protected BaseEntity() : base() { }
    }
}
