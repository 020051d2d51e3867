/*
 * Collects every exception of type T from an exception tree. It walks inner exceptions depth-first
 * and also descends into each child of an AggregateException.
 */
using System;
using System.Collections.Generic;

namespace GalroVex.Mobile.App.Helpers
{
    public static class ExceptionExtensions
    {
        public static IEnumerable<T> InnerExceptions<T>(this Exception ex) where T : Exception
        {
            List<T> rVal = new List<T>();

            // Assigned null first so the lambda below can call itself through this variable.
            Action<Exception> recurse = null;
            recurse = (x) =>
            {
                // The node is tested before its children, so results come out in pre-order with ex
                // itself first when it matches.
                if (x is T custom) { rVal.Add(custom); }
                if (x.InnerException != null) { recurse(x.InnerException); }
                if (x is AggregateException ae)
                {
                    foreach (var inner in ae.InnerExceptions) { recurse(inner); }
                }
            }; recurse(ex);
            return rVal;
        }

        /// <summary>
        /// Every exception in the tree, including ex itself.
        /// </summary>
        public static IEnumerable<Exception> InnerExceptions(this Exception ex) => ex.InnerExceptions<Exception>();
    }
}
