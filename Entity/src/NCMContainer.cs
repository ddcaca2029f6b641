/*
 * ToString returns the NCM text itself, or null when it is unset.
 */
namespace Entity
{
    public class NcmContainer
    {
        public string NCM { get; set; }

        public override string ToString() => NCM;
    }
}
