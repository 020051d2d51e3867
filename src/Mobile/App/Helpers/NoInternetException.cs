/*
 * Exception with only a parameterless constructor, so handlers recognise it by type alone.
 */
using System;

namespace GalroVex.Mobile.App.Helpers
{
    public class NoInternetException : Exception
    {
        #region Constructors

        public NoInternetException() { }

        #endregion
    }
}
