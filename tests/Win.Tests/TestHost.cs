using System.Windows.Forms;
using Infragistics.Win;

namespace Win.Tests
{
	// The root of a test host: one child element over the whole control.
	internal class TestRoot : ControlUIElementBase
	{
		public UIElement Child;
		public TestRoot( Control control ) : base( control, null ) { }

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			if ( null == this.Child )
				return;
			this.Child.Rect = this.Rect;
			this.ChildElements.Add( this.Child );
		}
	}

	// A control that shows an element of a test through its root, and takes keys as a user types them.
	internal class TestHost : UltraControlBase
	{
		public TestRoot Root;
		protected override ControlUIElementBase ControlUIElement { get { return this.Root ?? ( this.Root = new TestRoot( this ) ); } }

		public void Key( Keys keyData ) { this.OnKeyDown( new KeyEventArgs( keyData ) ); }

		public void Type( string text )
		{
			foreach ( char c in text )
				this.OnKeyPress( new KeyPressEventArgs( c ) );
		}

		// A left click at the point, routed into the control's element tree as the control routes the mouse.
		public static void ClickAt( Control control, int x, int y )
		{
			MouseEventArgs e = new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 );
			Utilities.ProcessEvent( control, ControlUIElementBase.ProcessEvent.MouseMove, e );
			Utilities.ProcessEvent( control, ControlUIElementBase.ProcessEvent.MouseDown, e );
			Utilities.ProcessEvent( control, ControlUIElementBase.ProcessEvent.MouseUp, e );
		}
	}
}
