/*
 * Event data that carries a PageOrientation, which is set once in the constructor and can only be
 * read afterwards.
 */
using System;

namespace GalroVex.Mobile.App.Helpers
{
    public class PageOrientationEventArgs : EventArgs
    {
        public PageOrientationEventArgs(PageOrientation orientation)
        {
            Orientation = orientation;
        }

        public PageOrientation Orientation { get; }
    }
}
