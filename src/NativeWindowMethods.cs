using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The Windows window, caret and GDI calls the library uses. None of them is available in this
	/// build: each method calls nothing and returns the value the Windows call returns when it
	/// fails, and the callers take their non-native path.
	/// </summary>
	public sealed class NativeWindowMethods
	{
		#region Constants

		/// <summary>
		/// The message sent to a window that is not active when the user clicks in it.
		/// </summary>
		public const int WM_MOUSEACTIVATE = 0x21;

		/// <summary>
		/// The answer to <see cref="WM_MOUSEACTIVATE"/> that leaves the window inactive and still
		/// passes the click on.
		/// </summary>
		public const int MA_NOACTIVATE = 3;

		#endregion //Constants

		#region Constructors

		private NativeWindowMethods()
		{
		}

		#endregion //Constructors

		#region Methods

		/// <summary>
		/// Deletes a GDI object, such as a bitmap handle. The Windows call is not available in
		/// this build: returns false.
		/// </summary>
		public static bool DeleteObject( IntPtr handle )
		{
			return false;
		}

		/// <summary>
		/// Creates a caret of the given size for a window. The Windows call is not available in
		/// this build: returns false.
		/// </summary>
		public static bool CreateCaretApi( IntPtr hWnd, int width, int height )
		{
			return false;
		}

		/// <summary>
		/// Destroys the caret. The Windows call is not available in this build: returns false.
		/// </summary>
		public static bool DestroyCaretApi()
		{
			return false;
		}

		/// <summary>
		/// Hides the caret of a window. The Windows call is not available in this build: returns
		/// false.
		/// </summary>
		public static bool HideCaretApi( IntPtr hWnd )
		{
			return false;
		}

		/// <summary>
		/// Moves the caret to a point in client coordinates. The Windows call is not available in
		/// this build: returns false.
		/// </summary>
		public static bool SetCaretPosApi( int x, int y )
		{
			return false;
		}

		/// <summary>
		/// Shows the caret of a window. The Windows call is not available in this build: returns
		/// false.
		/// </summary>
		public static bool ShowCaretApi( IntPtr hWnd )
		{
			return false;
		}

		#endregion //Methods
	}
}
