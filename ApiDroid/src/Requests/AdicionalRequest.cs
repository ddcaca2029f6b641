/*
 * Request model carrying a single product code, built by fillForListAdicionais, which copies the
 * code unchanged, null included.
 */
namespace ApiDroid.Requests
{
    public class AdicionalRequest : ModelBaseDroid
    {
        public string CodProduto { get; set; }

        #region Factories

        public static AdicionalRequest fillForListAdicionais(string codProduto)
        {
            return new AdicionalRequest
            {
                CodProduto = codProduto
            };
        }
        #endregion
    }
}
