/*
 * Code and name pair for a class level; Nome starts empty, not null.
 */
namespace EntityDroid
{
    public class ClasseDroid
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }

        public ClasseDroid()
        {
            Nome = string.Empty;
        }
    }
}
