/*
 * Adds a private delegate type with no parameters and no return value to the themed window class.
 */
using DevExpress.Xpf.Core;
using System;

namespace MibeVio.CRM
{
    public partial class ClienteUI : ThemedWindow, IDisposable
    {
        private delegate void SimpleDelegate();
    }
}
