/*
 * Maps URIs to Image objects in a Hashtable keyed by the URI's left part up to the query.
 * GetLeftPart drops the fragment, so two URIs that differ only after '#' share one entry.
 */
using System;
using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Keyed by scheme, host, port, path and query, so URIs that differ in any of these get
    /// separate entries.
    /// </summary>
    internal class ImageCache
    {
        private System.Collections.Hashtable table = new System.Collections.Hashtable();
        internal ImageCache() { }

        private static object GetKey(Uri uri)
        {
            return uri.GetLeftPart(UriPartial.Query);
        }
        internal void CacheImage(Uri uri, Image img)
        {
            table[GetKey(uri)] = img;
        }
        internal bool IsImageCached(Uri uri)
        {
            return table.ContainsKey(GetKey(uri));
        }
        internal void ClearCachedImage(Uri uri)
        {
            object key = GetKey( uri );
            if ( table.ContainsKey( key ) )
				table.Remove(key);
        }
        internal Image GetCachedImage(Uri uri)
        {
            // Returns null when nothing is cached for the key, which looks the same as a cached
            // null image; the out overload below tells the two apart.
            return (Image)table[GetKey(uri)];
        }
        internal bool GetCachedImage( Uri uri, out Image img )
        {
            img = null;
            
            object key = GetKey( uri );
			if ( table.ContainsKey( key ) )
			{
				img = (Image)table[key];
				return true;
			}
			
			return false;
        }
    }
}
