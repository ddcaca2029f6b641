// Stand-in for the mshtml interop interface IHTMLDocument2 (not served by any registry): the member the windows call to print the page shown.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        /// <summary>Runs an editing or browser command (the callers run "Print") on the document.</summary>
        bool execCommand(string cmdID, bool showUI, object value);
    }
}
