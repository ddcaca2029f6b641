/*
 * One row holding a label and a preformatted value, as MovimentoDroid.getTotais builds them; both
 * start empty.
 */
namespace EntityDroid
{
    public class TotaisMovimentoDroid
    {
        public string Descricao { get; set; }
        public string Valor { get; set; }

        public TotaisMovimentoDroid()
        {
            Descricao = string.Empty;
            Valor = string.Empty;
        }
    }
}
