using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Xunit;

namespace Win.Tests
{
	// A stylable component manager and the controls it manages.
	[Collection( "StyleManager" )]
	public class StylableComponentTests : IDisposable
	{
		/// <summary>
		/// This role takes the name TestHost, which TestStyleInfo declares, so the loaded library's
		/// TestHost component style applies to it.
		/// </summary>
		private class ManagerRole : ComponentRole
		{
			private Control control = new Control();
			public ManagerRole( Component component ) : base( component, "TestHost" ) { }
			protected override ISynchronizeInvoke SynchronizingObject { get { return this.control; } }
			protected override void OnStyleChanged() { }
		}

		private class TestManager : UltraComponentControlManagerBase
		{
			public int Invalidated;
			protected override ComponentRole CreateComponentRole() { return new ManagerRole( this ); }
			/// <summary>
			/// Counting calls lets the test see that loading a style reached the manager.
			/// </summary>
			protected override void InvalidateControls() { this.Invalidated++; }
			protected override void DirtyChildElements() { }
			protected override void ChangeControlsVisibleState() { }
			protected override void ChangeControlsEnabledState() { }
		}

		private class ManagedRoot : ControlUIElementBase
		{
			public ManagedRoot( Control control, IUltraControl owner ) : base( control, owner ) { }

			protected override void PositionChildElements()
			{
				this.ChildElements.Clear();
				this.ChildElements.Add( new ElementTests.BoxElement( this, Color.Blue, new Rectangle( 0, 0, 10, 10 ) ) );
			}
		}

		private class ManagedControl : ManagedControlBase
		{
			private ManagedRoot root;

			public ManagedRoot Root { get { return (ManagedRoot)this.ControlUIElement; } }

			protected override ControlUIElementBase ControlUIElement
			{
				get
				{
					// ManagedRoot needs an owner, so until Owner is set this returns null.
					if ( null == this.root && null != this.Owner )
						this.root = new ManagedRoot( this, this.Owner );
					return this.root;
				}
			}
		}

		public void Dispose()
		{
			// StyleManager is static and shared, so every test clears it afterwards.
			StyleManager.Reset();
		}

		[Fact]
		public void ManagerAndControlsFollowTheStyle()
		{
			using ( TestManager manager = new TestManager() )
			using ( ManagedControl control = new ManagedControl() )
			{
				// Before any load, flat mode resolves false. The library's default set Blue is
				// based on Base, which turns flat mode on.
				Assert.False( manager.UseFlatModeResolved );

				StyleManager.Load( StylingTests.ToStream( StylingTests.Library ) );
				Assert.True( manager.UseFlatModeResolved );
				Assert.True( manager.Invalidated > 0 );

				// With app styling off, the style's flat mode no longer applies. The Red set has
				// no flat mode of its own.
				manager.UseAppStyling = false;
				Assert.False( manager.UseFlatModeResolved );
				manager.UseAppStyling = true;
				manager.StyleSetName = "Red";
				Assert.Equal( "Red", manager.ComponentRole.StyleSetName );
				Assert.False( manager.UseFlatModeResolved );

				int entered = 0;
				manager.MouseEnterElement += ( sender, e ) => entered++;
				// Owner is set first so the root exists before the move. The mouse entering the
				// box is raised on the manager.
				control.Owner = manager;
				control.Size = new Size( 20, 20 );
				Utilities.ProcessEvent( control, ControlUIElementBase.ProcessEvent.MouseMove, new MouseEventArgs( MouseButtons.None, 0, 5, 5, 0 ) );
				Assert.Equal( 1, entered );

				using ( Bitmap bitmap = new Bitmap( 20, 20 ) )
				{
					using ( Graphics g = Graphics.FromImage( bitmap ) )
						control.Root.Draw( g, new Rectangle( 0, 0, 20, 20 ), false, AlphaBlendMode.Disabled );
					Assert.Equal( Color.Blue.ToArgb(), bitmap.GetPixel( 5, 5 ).ToArgb() );
				}
			}
		}
	}
}
