using System;
using System.Windows.Threading;

namespace Util.Extensions
{
    public static class DispatcherObjectExtension
    {
        /// <summary>Runs the action on the object's dispatcher thread: directly when already there, else through Invoke.</summary>
        public static void InvokeIfRequired(this DispatcherObject obj, Action action)
        {
            if (obj.Dispatcher.CheckAccess())
                action();
            else
                obj.Dispatcher.Invoke(action);
        }
    }
}
