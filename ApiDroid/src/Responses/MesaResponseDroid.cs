/*
 * Response carrying a list of mesas and a single Mesa. The constructor creates the empty list but
 * leaves Mesa null, so readers of the single result must check it.
 */
using EntityDroid;
using System.Collections.Generic;

namespace ApiDroid.Responses
{
    [System.Serializable()]
    public class MesaResponseDroid : BaseResponseDroid
    {
        #region Public Properties
        public List<MesaWrapperDroid> Mesas { get; set; }
        public MesaWrapperDroid Mesa { get; set; }
        #endregion Public Properties

        #region Lifecycle

        public MesaResponseDroid()
        {
            Mesas = new List<MesaWrapperDroid>();
        }
        #endregion
    }
}
