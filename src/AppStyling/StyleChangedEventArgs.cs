/*
 * Event data with no fields; handlers learn only that a style changed.
 */
using System;


namespace Infragistics.Win.AppStyling
{
    public class StyleChangedEventArgs : EventArgs
    {
        public StyleChangedEventArgs()
        {
        }
    }
}
