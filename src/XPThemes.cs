using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// Hands out the theme items that draw with the operating system's visual styles, and reports
	/// whether those styles can be used. The Windows theme calls are not available in this build,
	/// so themes are reported as unsupported and inactive, and every theme item takes its
	/// non-themed path.
	/// </summary>
	public sealed class XPThemes
	{
		#region Private Members

		private static readonly object syncLock = new object();

		private static EventHandler themeChanged = null;

		private static readonly ThemedScrollBar scrollBar = new ThemedScrollBar();
		private static readonly ThemedSpinButton spinButton = new ThemedSpinButton();
		private static readonly ThemedExplorer explorer = new ThemedExplorer();

		#endregion //Private Members

		#region Constructors

		private XPThemes()
		{
		}

		#endregion //Constructors

		#region Events

		/// <summary>
		/// Occurs when the system theme changes. Nothing raises it in this build, where the
		/// Windows theme notifications are not available.
		/// </summary>
		public static event EventHandler ThemeChanged
		{
			add
			{
				lock ( XPThemes.syncLock )
				{
					XPThemes.themeChanged += value;
				}
			}
			remove
			{
				lock ( XPThemes.syncLock )
				{
					XPThemes.themeChanged -= value;
				}
			}
		}

		#endregion //Events

		#region Properties

		/// <summary>
		/// Whether visual styles can be used. Always false: the Windows theme calls are not
		/// available in this build.
		/// </summary>
		public static bool ThemesSupported
		{
			get { return false; }
		}

		/// <summary>
		/// Whether a visual theme is active. Always false: the Windows theme calls are not
		/// available in this build.
		/// </summary>
		public static bool IsThemeActive
		{
			get { return false; }
		}

		/// <summary>
		/// The theme item that draws scroll-bar parts.
		/// </summary>
		public static ThemedScrollBar ScrollBar
		{
			get { return XPThemes.scrollBar; }
		}

		/// <summary>
		/// The theme item that draws spin-button parts.
		/// </summary>
		public static ThemedSpinButton SpinButton
		{
			get { return XPThemes.spinButton; }
		}

		/// <summary>
		/// The theme item that draws explorer-bar parts.
		/// </summary>
		public static ThemedExplorer Explorer
		{
			get { return XPThemes.explorer; }
		}

		#endregion //Properties

		#region NativeWindowMethods

		/// <summary>
		/// The Windows theme, module, resource and bitmap calls the theme items use. None of them
		/// is available in this build: each method calls nothing and returns the value the Windows
		/// call returns when it fails.
		/// </summary>
		public sealed class NativeWindowMethods
		{
			#region Constants

			// The HRESULT returned for a call that is not implemented.
			private const int E_NOTIMPL = unchecked( (int)0x80004001 );

			#endregion //Constants

			#region Constructors

			private NativeWindowMethods()
			{
			}

			#endregion //Constructors

			#region Enums

			/// <summary>
			/// The parts of the EXPLORERBAR theme class, numbered as in Windows. The header pin
			/// (part 3) is not listed, because its user keeps its own part id. The two item
			/// values are not theme parts: they only key the shell style sheet lookups.
			/// </summary>
			public enum EXPLORERBAR_CLASSPARTS
			{
				/// <summary>The background of the bar's header.</summary>
				EBP_HEADERBACKGROUND = 1,
				/// <summary>The close button of the header.</summary>
				EBP_HEADERCLOSE = 2,
				/// <summary>The menu button of the header.</summary>
				EBP_IEBARMENU = 4,
				/// <summary>The background of a normal group.</summary>
				EBP_NORMALGROUPBACKGROUND = 5,
				/// <summary>The collapse button of a normal group.</summary>
				EBP_NORMALGROUPCOLLAPSE = 6,
				/// <summary>The expand button of a normal group.</summary>
				EBP_NORMALGROUPEXPAND = 7,
				/// <summary>The header of a normal group.</summary>
				EBP_NORMALGROUPHEAD = 8,
				/// <summary>The background of a special group.</summary>
				EBP_SPECIALGROUPBACKGROUND = 9,
				/// <summary>The collapse button of a special group.</summary>
				EBP_SPECIALGROUPCOLLAPSE = 10,
				/// <summary>The expand button of a special group.</summary>
				EBP_SPECIALGROUPEXPAND = 11,
				/// <summary>The header of a special group.</summary>
				EBP_SPECIALGROUPHEAD = 12,
				/// <summary>An item of a normal group; a style sheet key only.</summary>
				EBP_NORMALITEM = 13,
				/// <summary>An item of a special group; a style sheet key only.</summary>
				EBP_SPECIALITEM = 14,
			}

			/// <summary>
			/// The states of the EXPLORERBAR group collapse part, numbered as in Windows.
			/// </summary>
			public enum EXPLORERBAR_NORMALGROUPCOLLAPSE
			{
				/// <summary>Normal.</summary>
				EBNGC_NORMAL = 1,
				/// <summary>The mouse is over the part.</summary>
				EBNGC_HOT = 2,
				/// <summary>The part is pressed.</summary>
				EBNGC_PRESSED = 3,
			}

			/// <summary>
			/// The options of <see cref="LoadImage"/>, valued as in Windows.
			/// </summary>
			[Flags]
			public enum LoadImageOptions
			{
				/// <summary>Load a bitmap as a DIB section.</summary>
				CREATEDIBSECTION = 0x2000,
			}

			/// <summary>
			/// The kinds of image <see cref="LoadImage"/> loads, valued as in Windows.
			/// </summary>
			public enum ResourceImageType
			{
				/// <summary>A bitmap.</summary>
				IMAGE_BITMAP = 0,
			}

			#endregion //Enums

			#region BITMAP

			/// <summary>
			/// The description of a bitmap that <see cref="GetBitmap"/> fills in. It is laid out
			/// as the Windows structure, because its size is passed with it.
			/// </summary>
			[StructLayout( LayoutKind.Sequential )]
			public struct BITMAP
			{
				/// <summary>The bitmap type.</summary>
				public int bmType;
				/// <summary>The width in pixels.</summary>
				public int bmWidth;
				/// <summary>The height in pixels.</summary>
				public int bmHeight;
				/// <summary>The number of bytes in each scan line.</summary>
				public int bmWidthBytes;
				/// <summary>The number of color planes.</summary>
				public short bmPlanes;
				/// <summary>The number of bits per pixel.</summary>
				public short bmBitsPixel;
				/// <summary>The pixel memory.</summary>
				public IntPtr bmBits;
			}

			#endregion //BITMAP

			#region Methods

			/// <summary>
			/// Gets the file, color scheme and size names of the current theme. The Windows call is
			/// not available in this build: the buffers are left as they are and E_NOTIMPL is
			/// returned.
			/// </summary>
			public static int GetCurrentThemeName( StringBuilder themeFileName, int maxNameChars, StringBuilder colorBuff, int maxColorChars, StringBuilder sizeBuff, int maxSizeChars )
			{
				return E_NOTIMPL;
			}

			/// <summary>
			/// Loads a module. The Windows call is not available in this build: returns
			/// IntPtr.Zero, no module.
			/// </summary>
			public static IntPtr LoadLibraryEx( string fileName, int file, int flags )
			{
				return IntPtr.Zero;
			}

			/// <summary>
			/// Frees a module loaded by <see cref="LoadLibraryEx"/>. The Windows call is not
			/// available in this build: returns false.
			/// </summary>
			public static bool FreeLibrary( IntPtr module )
			{
				return false;
			}

			/// <summary>
			/// Finds a resource by integer id and type name in a module. The Windows call is not
			/// available in this build: returns IntPtr.Zero, not found.
			/// </summary>
			public static IntPtr FindResource( IntPtr module, int id, string type )
			{
				return IntPtr.Zero;
			}

			/// <summary>
			/// Gets the size in bytes of a resource found by <see cref="FindResource"/>. The
			/// Windows call is not available in this build: returns 0.
			/// </summary>
			public static int SizeofResource( IntPtr module, IntPtr resourceInfo )
			{
				return 0;
			}

			/// <summary>
			/// Loads a resource found by <see cref="FindResource"/>. The Windows call is not
			/// available in this build: returns IntPtr.Zero.
			/// </summary>
			public static IntPtr LoadResource( IntPtr module, IntPtr resourceInfo )
			{
				return IntPtr.Zero;
			}

			/// <summary>
			/// Loads an image resource from a module. The Windows call is not available in this
			/// build: returns IntPtr.Zero, no image.
			/// </summary>
			public static IntPtr LoadImage( IntPtr module, string name, ResourceImageType type, int width, int height, LoadImageOptions options )
			{
				return IntPtr.Zero;
			}

			/// <summary>
			/// Fills in the description of a bitmap. The Windows call is not available in this
			/// build: the structure is left as it is and 0 is returned.
			/// </summary>
			public static int GetBitmap( IntPtr bitmap, int size, ref BITMAP bitmapInfo )
			{
				return 0;
			}

			#endregion //Methods
		}

		#endregion //NativeWindowMethods
	}
}
