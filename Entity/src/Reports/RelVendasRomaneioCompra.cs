/*
 * Holds one row of the purchase romaneio report per client: name, code, trade name, sequence,
 * total and the address split into street, number, complement, district, city, state and postal
 * code. The constructor sets every text field to an empty string and every number to zero.
 */
namespace Entity.Reports
{
    /// <summary>
    /// Classe para relatorio de romaneio de compras por cliente
    /// </summary>
    public class RelVendasRomaneioCompra
    {
        #region Propriedades

        public string NomeCliente { get; set; }
        public long CodigoCliente { get; set; }
        public string FantasiaCliente { get; set; }
        public int Sequencia { get; set; }
        public decimal Total { get; set; }

        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
        #endregion

        #region Construtor

        /// <summary>
        /// The text fields start empty instead of null, so address parts can be concatenated
        /// without null checks.
        /// </summary>
        public RelVendasRomaneioCompra()
        {
            Uf = Cep = Cidade = Bairro = Numero = Complemento = Endereco = FantasiaCliente = NomeCliente = string.Empty;
            // Sequencia is set to 0 first, and that int is widened to long for CodigoCliente.
            CodigoCliente = Sequencia = 0;
            Total = 0;
        }
        #endregion
    }
}
