/*
 * Code and name pair for a group level; Nome starts empty.
 */
namespace EntityDroid
{
    public class GrupoDroid
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }

        public GrupoDroid()
        {
            Nome = string.Empty;
        }
    }
}
