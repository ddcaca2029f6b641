/*
 * Code and name pair for a subclass level; Nome starts empty.
 */
namespace EntityDroid
{
    public class SubclasseDroid
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }

        public SubclasseDroid()
        {
            Nome = string.Empty;
        }
    }
}
