/*
 * Code and name pair for a family level; Nome starts as an empty string.
 */
namespace EntityDroid
{
    public class FamiliaDroid
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }

        public FamiliaDroid()
        {
            Nome = string.Empty;
        }
    }
}
