/*
 * Pairs an NSU with a document string; both start empty rather than null.
 */
namespace Entity
{
    public class ManifestoDocumentoNsu
    {
        public string Nsu { get; set; }
        public string Documento { get; set; }

        public ManifestoDocumentoNsu()
        {
            this.Nsu = string.Empty;
            this.Documento = string.Empty;
        }
    }
}
