using System;

namespace App.Packing
{
    /// <summary>Runs a piece of work whose failure must not stop the caller (a save in passing).</summary>
    public static class bQ
    {
        /// <summary>The work's result; an exception it throws is logged and gives default.</summary>
        public static T Run<T>(Func<T> work)
        {
            try
            {
                return work();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, null);
                return default(T);
            }
        }
        public static T A<T>(Func<T> work) => Run(work);
    }
}
