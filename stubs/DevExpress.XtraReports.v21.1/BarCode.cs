// Stand-in for DevExpress XtraPrinting bar code symbologies v21.1 (DevExpress is not served by any registry):
// the settings of each symbology; bar codes are not drawn.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum QRCodeCompactionMode { Numeric, Byte }

    public enum QRCodeErrorCorrectionLevel { L, M, Q, H }

    public enum QRCodeVersion { Version2 }

    public class BarCodeGeneratorBase
    {
    }

    public class QRCodeGenerator : BarCodeGeneratorBase
    {
        public QRCodeCompactionMode CompactionMode { get; set; }
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; }
        public QRCodeVersion Version { get; set; }
    }

    public enum Code128Charset { CharsetC }

    public class Code128Generator : BarCodeGeneratorBase
    {
        public Code128Charset CharacterSet { get; set; }
    }
}
