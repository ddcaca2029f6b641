/*
 * Common base of the response models, adding HttpRequest and JsonResponse text to the inherited
 * token, error and device fields.
 */
using System;

namespace ApiDroid
{
    [Serializable()]
    public class BaseResponseDroid : ModelBaseDroid
    {
        public string HttpRequest { get; set; }
        public string JsonResponse { get; set; }

        #region Lifecycle
        public BaseResponseDroid() { }
        #endregion
    }
}
