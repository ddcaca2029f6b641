// Stand-in for the Control iD biometric reader SDK (not served by any registry): no reader is attached, so every device call answers ERROR_NO_DEVICE.
namespace ControliD
{
    /// <summary>SDK result: 0 is success, negative values are errors (numbered as Entity's CODIGO_RETORNO).</summary>
    public enum RetCode
    {
        SUCCESS = 0,
        ERROR_NO_DEVICE = -2
    }

    public class CIDBio
    {
        public static RetCode Init() => RetCode.ERROR_NO_DEVICE;

        /// <summary>Nothing was opened, so there is nothing to release.</summary>
        public static RetCode Terminate() => RetCode.SUCCESS;

        public RetCode CaptureImageAndTemplate(out string template, out byte[] imageBuffer, out uint width, out uint height, out int quality)
        {
            template = string.Empty;
            imageBuffer = new byte[0];
            width = 0;
            height = 0;
            quality = 0;
            return RetCode.ERROR_NO_DEVICE;
        }

        public RetCode MergeTemplates(string template1, string template2, string template3, out string mergedTemplate)
        {
            mergedTemplate = string.Empty;
            return RetCode.ERROR_NO_DEVICE;
        }

        public RetCode SaveTemplate(long id, string template) => RetCode.ERROR_NO_DEVICE;

        public RetCode DeleteAllTemplates() => RetCode.ERROR_NO_DEVICE;

        public RetCode CaptureAndIdentify(out long identifier, out int score, out int quality)
        {
            identifier = 0;
            score = 0;
            quality = 0;
            return RetCode.ERROR_NO_DEVICE;
        }

        public RetCode CancelCapture() => RetCode.ERROR_NO_DEVICE;
    }
}
