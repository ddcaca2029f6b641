/*
 * Combines a Banco code, an Agencia and a Conta, each with its own Dv, plus a third Dv of its own.
 */
namespace Entity.Cnab.Cnab240
{
    public class ContaCorrente
    {
        public int Banco { get; set; }
        public Agencia Agencia { get; set; }
        public Conta Conta { get; set; }
        public string Dv { get; set; }
        public ContaCorrente()
        {
            Banco = 0;
            Agencia = new Agencia();
            Conta = new Conta();
            Dv = string.Empty;
        }
    }
}
