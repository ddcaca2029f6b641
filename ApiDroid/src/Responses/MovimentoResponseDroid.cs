/*
 * Response for order operations. Movimento starts as an empty MovimentoDroid, while
 * Movimento_Produto starts null and both flags start false until filled.
 */
using EntityDroid;

namespace ApiDroid.Responses
{
    [System.Serializable()]
    public class MovimentoResponseDroid : BaseResponseDroid
    {
        #region Public Properties

        public MovimentoDroid Movimento { get; set; }

        public MovimentoProdutoDroid Movimento_Produto { get; set; }

        public bool SelecionaItemAuto { get; set; }

        public bool MesaCancelada { get; set; }

        #endregion

        #region Lifecycle
        public MovimentoResponseDroid()
        {
            Movimento = new MovimentoDroid();
        }
        #endregion
    }
}
