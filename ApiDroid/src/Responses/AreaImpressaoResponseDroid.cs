/*
 * Response shared by both printing calls. It holds a list of AreasImpressaoDroid that the
 * constructor starts empty, so readers can iterate it unless deserialization assigns null.
 */
using EntityDroid;
using System.Collections.Generic;

namespace ApiDroid.Responses
{
    [System.Serializable()]
    public class AreaImpressaoResponseDroid : BaseResponseDroid
    {
        #region Public Properties
        public List<AreasImpressaoDroid> AreasImpressao { get; set; }
        #endregion Public Properties

        #region Lifecycle

        public AreaImpressaoResponseDroid()
        {
            AreasImpressao = new List<AreasImpressaoDroid>();
        }
        #endregion
    }
}
