/*
 * Request model for the printing calls, holding a table number, a message text and an area name.
 */
namespace ApiDroid.Requests
{
    public class AreaImpressaoRequest : BaseEntity
    {
        #region Public Properties
        public int NumeroMesa { get; set; }
        public string MensagemCozinha { get; set; }
        public string Area { get; set; }
        #endregion Public Properties

        #region Factories

        /// <summary>
        /// This factory fills all three fields, whereas the parameterless constructor leaves
        /// NumeroMesa at 0 and both strings null.
        /// </summary>
        public static AreaImpressaoRequest fillMensagemCozinha(string mensagem, int numeroMesa, string area)
        {
            return new AreaImpressaoRequest
            {
                MensagemCozinha = mensagem,
                NumeroMesa = numeroMesa,
                Area = area
            };
        }
        #endregion

        #region Lifecycle
        public AreaImpressaoRequest()
        { }
        #endregion
    }
}
