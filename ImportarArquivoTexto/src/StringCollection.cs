/*
 * List of strings under its own class name, adding no members.
 */
using System.Collections.Generic;

namespace ImportarArquivoTexto
{
    public class StringCollection : List<string> { }
}
