#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using Infragistics.Win.UltraWinSpellChecker;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Helpers of the formatted text classes.
	/// </summary>
	internal sealed class FormattedTextUtils
	{
		#region Constructor

		private FormattedTextUtils( )
		{
		}

		#endregion // Constructor

		#region IMeetsCriteria

		/// <summary>
		/// A test that items of a list either meet or not.
		/// </summary>
		internal interface IMeetsCriteria
		{
			/// <summary>
			/// Returns true if the item meets the criteria.
			/// </summary>
			bool MeetsCriteria( object item );
		}

		#endregion // IMeetsCriteria

		#region MeetsCriteriaEnumerable

		/// <summary>
		/// The items of a list that meet the criteria, in their order.
		/// </summary>
		internal class MeetsCriteriaEnumerable : IEnumerable
		{
			private IEnumerable items;
			private IMeetsCriteria criteria;
			private bool meets;

			/// <summary>
			/// Creates the list of the items that meet the criteria.
			/// </summary>
			internal MeetsCriteriaEnumerable( IEnumerable items, IMeetsCriteria criteria ) : this( items, criteria, true )
			{
			}

			/// <summary>
			/// Creates the list of the items that meet the criteria, or of those that do not.
			/// </summary>
			internal MeetsCriteriaEnumerable( IEnumerable items, IMeetsCriteria criteria, bool meets )
			{
				this.items = items;
				this.criteria = criteria;
				this.meets = meets;
			}

			/// <summary>
			/// Returns an enumerator over the items that pass.
			/// </summary>
			public IEnumerator GetEnumerator( )
			{
				ArrayList list = new ArrayList( );

				if ( null != this.items )
				{
					foreach ( object item in this.items )
					{
						if ( this.criteria.MeetsCriteria( item ) == this.meets )
							list.Add( item );
					}
				}

				return list.GetEnumerator( );
			}
		}

		#endregion // MeetsCriteriaEnumerable

		#region NullPoint

		/// <summary>
		/// A point that stands for no point.
		/// </summary>
		internal static Point NullPoint
		{
			get { return new Point( int.MinValue, int.MinValue ); }
		}

		#endregion // NullPoint

		#region FilterOut

		/// <summary>
		/// Returns the items that do not meet the criteria.
		/// </summary>
		internal static IEnumerable FilterOut( IEnumerable items, IMeetsCriteria criteria )
		{
			return new MeetsCriteriaEnumerable( items, criteria, false );
		}

		#endregion // FilterOut

		#region GetFirstAndOnlyFirstItem

		/// <summary>
		/// Returns the item of a list that has exactly one item; null otherwise.
		/// </summary>
		internal static object GetFirstAndOnlyFirstItem( IEnumerable items )
		{
			if ( null == items )
				return null;

			object first = null;
			int count = 0;

			foreach ( object item in items )
			{
				if ( 0 == count++ )
					first = item;
				else
					return null;
			}

			return first;
		}

		#endregion // GetFirstAndOnlyFirstItem

		#region GetMinMax

		/// <summary>
		/// Returns the smallest (getMin) or largest value of the array; defaultValue when it is
		/// empty.
		/// </summary>
		internal static int GetMinMax( int[] values, bool getMin, int defaultValue )
		{
			if ( null == values || 0 == values.Length )
				return defaultValue;

			int result = values[ 0 ];

			for ( int i = 1; i < values.Length; i++ )
				result = getMin ? Math.Min( result, values[ i ] ) : Math.Max( result, values[ i ] );

			return result;
		}

		#endregion // GetMinMax

		#region Initialize

		/// <summary>
		/// Sets every value of the array to the value.
		/// </summary>
		internal static void Initialize( int[] values, int value )
		{
			for ( int i = 0; i < values.Length; i++ )
				values[ i ] = value;
		}

		#endregion // Initialize

		#region GetShadeHelper

		/// <summary>
		/// Returns the color moved by the factor (0 to 1) towards white (lighter) or black. An
		/// empty color is taken as the control color.
		/// </summary>
		internal static Color GetShadeHelper( Color color, float factor, bool lighter )
		{
			if ( color.IsEmpty )
				color = SystemColors.Control;

			factor = Math.Max( 0f, Math.Min( 1f, factor ) );
			int target = lighter ? 255 : 0;

			return Color.FromArgb( color.A,
				color.R + (int)( ( target - color.R ) * factor ),
				color.G + (int)( ( target - color.G ) * factor ),
				color.B + (int)( ( target - color.B ) * factor ) );
		}

		#endregion // GetShadeHelper

		#region GetSpellCheckerTarget

		/// <summary>
		/// Returns the spell checker target of the edit info.
		/// </summary>
		internal static ISpellCheckTarget GetSpellCheckerTarget( FormattedTextEditInfo editInfo )
		{
			return null != editInfo ? editInfo.SpellCheckerTarget : null;
		}

		#endregion // GetSpellCheckerTarget

		#region IsObjectOfType

		/// <summary>
		/// Returns true if the type is the base type, derives from it or implements it.
		/// </summary>
		internal static bool IsObjectOfType( Type type, Type baseType )
		{
			return null != type && null != baseType && baseType.IsAssignableFrom( type );
		}

		#endregion // IsObjectOfType

		#region ParseToNode

		/// <summary>
		/// Parses the markup of one node (an image tag...) and returns that node, detached; null
		/// when the markup holds no node.
		/// </summary>
		internal static NodeBase ParseToNode( string markup )
		{
			NodeRoot root = Parser.Parse( markup );
			NodeBase node = null != root ? root.FirstChildNode : null;

			if ( null != node )
				root.RemoveChildNode( node );

			return node;
		}

		#endregion // ParseToNode

		#region ResolveURI

		/// <summary>
		/// Returns the URI resolved against the base URL when it is relative and a base URL is
		/// given; otherwise the URI as is.
		/// </summary>
		internal static string ResolveURI( string baseURL, string uri )
		{
			if ( Parser.IsNullOrEmpty( baseURL ) || Parser.IsNullOrEmpty( uri ) )
				return uri;

			Uri absolute;
			if ( Uri.TryCreate( uri, UriKind.Absolute, out absolute ) )
				return uri;

			Uri baseUri;
			if ( Uri.TryCreate( baseURL, UriKind.Absolute, out baseUri ) && Uri.TryCreate( baseUri, uri, out absolute ) )
				return absolute.IsFile ? absolute.LocalPath : absolute.ToString( );

			return Path.Combine( baseURL, uri );
		}

		#endregion // ResolveURI

		#region ImageFromURI

		/// <summary>
		/// Returns the image at the URI, resolved against the owner's base URL and kept in the
		/// owner's image cache; null with the error set when it cannot be had.
		/// </summary>
		internal static Image ImageFromURI( IFormattedLinkLabelOwner owner, string imageURI, out Exception error )
		{
			return ImageFromURI( imageURI, out error, owner );
		}

		/// <summary>
		/// Returns the image at the URI (a file path or a file, http or https URL), resolved
		/// against the owner's base URL and kept in the owner's image cache when there is an
		/// owner; null with the error set when it cannot be had.
		/// </summary>
		internal static Image ImageFromURI( string imageURI, out Exception error, IFormattedLinkLabelOwner owner )
		{
			error = null;

			try
			{
				string resolved = ResolveURI( null != owner ? owner.BaseURL : null, imageURI );

				Uri uri;
				if ( ! Uri.TryCreate( resolved, UriKind.Absolute, out uri ) )
					uri = new Uri( Path.GetFullPath( resolved ) );

				ImageCache cache = null != owner ? owner.ImageCache : null;
				Image image;

				if ( null != cache && cache.GetCachedImage( uri, out image ) )
					return image;

				image = LoadImage( uri );

				if ( null != cache )
					cache.CacheImage( uri, image );

				return image;
			}
			catch ( Exception e )
			{
				error = e;
				return null;
			}
		}

		/// <summary>
		/// Loads the image into memory, so that no file or stream stays open.
		/// </summary>
		private static Image LoadImage( Uri uri )
		{
			Stream stream;

			if ( uri.IsFile )
				stream = File.OpenRead( uri.LocalPath );
			else
			{
				WebRequest request = WebRequest.Create( uri );
				stream = request.GetResponse( ).GetResponseStream( );
			}

			using ( stream )
			{
				MemoryStream memory = new MemoryStream( );
				byte[] buffer = new byte[ 4096 ];
				int read;

				while ( ( read = stream.Read( buffer, 0, buffer.Length ) ) > 0 )
					memory.Write( buffer, 0, read );

				memory.Position = 0;

				using ( Image image = Image.FromStream( memory ) )
					return new Bitmap( image );
			}
		}

		#endregion // ImageFromURI
	}
}
