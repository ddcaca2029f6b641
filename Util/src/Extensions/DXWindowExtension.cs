/*
 * Calls a public method of a window by name through reflection, optionally with one argument. The
 * isValid variants cast the method's return value to bool. The callWithParameter overloads differ
 * only in the receiver type, so the call compiles against DXWindow, Window or ThemedWindow.
 */
using DevExpress.Xpf.Core;
using System.Windows;

namespace Util.Extensions
{
    public static class DXWindowExtension
    {
        public static bool isValid(this DXWindow window, string methodName)
        {
            // GetMethod returns null for an unknown name, which makes Invoke throw
            // NullReferenceException; an overloaded name throws AmbiguousMatchException, and
            // exceptions thrown by the target arrive wrapped in TargetInvocationException.
            return (bool)window.GetType().GetMethod(methodName).Invoke(window, new object[] { });
        }

        public static bool isValidWithParameter(this DXWindow window, string methodName, object parameter)
        {
            return (bool)window.GetType().GetMethod(methodName).Invoke(window, new object[] { parameter });
        }

        public static void call(this DXWindow window, string methodName)
        {
            window.GetType().GetMethod(methodName).Invoke(window, new object[] { });
        }

        public static void callWithParameter(this DXWindow window, string methodName, object parameter)
        {
            window.GetType().GetMethod(methodName).Invoke(window, new object[] { parameter });
        }

        public static void callWithParameter(this Window window, string methodName, object parameter)
        {
            window.GetType().GetMethod(methodName).Invoke(window, new object[] { parameter });
        }

        public static void callWithParameter(this ThemedWindow window, string methodName, object parameter)
        {
            window.GetType().GetMethod(methodName).Invoke(window, new object[] { parameter });
        }
    }
}
