using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Xunit;

namespace Win.Tests
{
	// The library's own role metadata, standard controls behind the licence, and the role inspector.
	[Collection( "StyleManager" )]
	public class StyleRegistrationTests : IDisposable
	{
		private const BindingFlags Internal = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

		public void Dispose()
		{
			StyleManager.Reset();
		}

		[Fact]
		public void RolesInheritFromTheParentsTheLibraryDeclares()
		{
			StyleManager.Load( StylingTests.ToStream(
				"<styleLibrary><styleSets defaultStyleSet='S'><styleSet name='S'><styles>" +
				"<style role='ToolTip'><state name='Normal' backColor='Yellow'/></style>" +
				"<style role='Base'><state name='Normal' foreColor='Navy'/></style>" +
				"</styles></styleSet></styleSets></styleLibrary>" ) );

			using ( TestRole component = new TestRole( "TestHost" ) )
			{
				// ToolTipBalloon's parent is ToolTip, whose parent is Base.
				AppearanceData balloon = StylingTests.Resolve( component.GetRole( "ToolTipBalloon" ), RoleState.Normal );
				Assert.Equal( Color.Yellow, balloon.BackColor );
				Assert.Equal( Color.Navy, balloon.ForeColor );
			}
		}

		[Fact]
		public void StandardControlsAreStyledOnlyBehindTheLicence()
		{
			Assert.Throws<LicenseException>( () => new InboxControlStyler() );

			StyleManager.Load( StylingTests.ToStream(
				"<styleLibrary><styleSets defaultStyleSet='S'><styleSet name='S'><componentStyles>" +
				"<componentStyle name='Inbox Button'><properties><property name='BackColor'>Red</property></properties></componentStyle>" +
				"</componentStyles></styleSet></styleSets></styleLibrary>" ) );

			// The tests begin behind the licence check: the styler is made without its constructor.
			InboxControlStyler styler = (InboxControlStyler)System.Runtime.Serialization.FormatterServices.GetUninitializedObject( typeof( InboxControlStyler ) );
			styler.ApplyAppStyling = ApplyAppStyling.UseControlSettingAndDefaultToEnabled;
			styler.DefaultStyleSetName = string.Empty;
			typeof( InboxControlStyler ).GetMethod( "InitializeState", Internal ).Invoke( styler, null );
			Func<InboxControlStyleSettings, string> roleOf = settings => ( (ComponentRole)typeof( InboxControlStyleSettings ).GetProperty( "ComponentRole", Internal ).GetValue( settings ) ).Name;

			using ( Form form = new Form() )
			using ( LinkLabel link = new LinkLabel() )
			{
				Button button = new Button();
				button.BackColor = Color.Green;
				form.Controls.Add( button );

				// Derived types are named before their bases, then forms, then any control.
				Assert.Equal( "Inbox LinkLabel", roleOf( styler.GetStyleSettings( link ) ) );
				Assert.Equal( "Inbox Form", roleOf( styler.GetStyleSettings( form ) ) );
				Assert.Equal( "Inbox Control", roleOf( styler.GetStyleSettings( new Control() ) ) );

				InboxControlStyleSettings settings = styler.GetStyleSettings( button );
				Assert.Equal( "Inbox Button", roleOf( settings ) );
				Assert.Equal( Color.Red, button.BackColor );

				// Turning styling off for the control puts its own value back.
				settings.UseAppStyling = DefaultableBoolean.False;
				Assert.Equal( Color.Green, button.BackColor );
				settings.UseAppStyling = DefaultableBoolean.True;
				Assert.Equal( Color.Red, button.BackColor );

				// Released settings restore the control's own values.
				settings.Dispose();
				Assert.Equal( Color.Green, button.BackColor );
			}
		}

		private class InspectedRoot : ControlUIElementBase
		{
			public InspectedRoot( InspectedControl control ) : base( control, control ) { }
			public override UIRole UIRole { get { return this.ComponentRole.GetRole( "TestButton" ); } }
		}

		private class InspectedControl : UltraControlBase
		{
			private InspectedRoot root;
			private UltraControlRole role;
			protected override ComponentRole ComponentRole { get { return this.role ?? ( this.role = new UltraControlRole( this, "TestHost" ) ); } }
			protected override ControlUIElementBase ControlUIElement { get { return this.root ?? ( this.root = new InspectedRoot( this ) ); } }
		}

		[Fact]
		public void InspectorShowsTheRolesUnderTheMouseAndKeysSelectThem()
		{
			IMessageFilter filter = (IMessageFilter)typeof( RoleSelectionUI ).GetNestedType( "RoleMessageFilter", Internal ).GetProperty( "Instance", Internal ).GetValue( null );
			List<RoleSelectedEventArgs> selected = new List<RoleSelectedEventArgs>();
			RoleSelectedEventHandler onSelected = ( sender, e ) => selected.Add( e );
			bool refuse = false;
			QueryDisplayRoleUIEventHandler onQuery = ( sender, e ) => e.CanDisplaySelectionUI = ! refuse;
			RoleSelectionUI.RoleSelected += onSelected;
			RoleSelectionUI.QueryDisplayRoleUI += onQuery;

			using ( Form form = new Form() )
			{
				InspectedControl control = new InspectedControl();
				control.Bounds = new Rectangle( 0, 0, 100, 40 );
				form.Controls.Add( control );
				form.Show();
				RoleSelectionUI.Enabled = true;

				try
				{
					// The real pointer is put there first: its own move, and its leaving the last
					// control (which Mono reports after that move), reach the filter before the
					// move on by a pixel. True once a tool tip shows within the wait.
					Func<Control, int, bool> hover = ( target, wait ) =>
					{
						Cursor.Position = target.PointToScreen( new Point( 10, 10 ) );
						System.Threading.Thread.Sleep( 50 );
						Application.DoEvents();
						Message move = Message.Create( target.Handle, 0x200, IntPtr.Zero, (IntPtr)( 11 | ( 10 << 16 ) ) );
						filter.PreFilterMessage( ref move );
						DateTime until = DateTime.Now.AddMilliseconds( wait );
						while ( DateTime.Now < until )
						{
							Application.DoEvents();
							System.Threading.Thread.Sleep( 10 );

							foreach ( Form open in Application.OpenForms )
								if ( open != form && open.Visible )
									return true;
						}
						return false;
					};
					Func<Keys, bool> key = k =>
					{
						Message down = Message.Create( control.Handle, 0x100, (IntPtr)(int)k, IntPtr.Zero );
						return filter.PreFilterMessage( ref down );
					};

					Assert.True( hover( control, 3000 ), "tool tip" );
					Assert.True( key( Keys.D1 ), "key 1" );
					Assert.True( key( Keys.C ) );
					Assert.False( key( Keys.X ) );
					Assert.Equal( "TestButton", selected[ 0 ].RoleName );
					Assert.Equal( RoleSelectionAction.SelectRole, selected[ 0 ].Action );
					Assert.Equal( RoleSelectionAction.SelectComponentRole, selected[ 1 ].Action );
					Assert.Equal( "TestHost", selected[ 1 ].ComponentRoleName );

					// The scroll bar's parts give the roles they take their look from.
					Infragistics.Win.UltraWinScrollBar.UltraScrollBar bar = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
					bar.Bounds = new Rectangle( 0, 100, 20, 150 );
					form.Controls.Add( bar );
					// Its parts are laid out when it is first drawn, as before any real hover.
					bar.Refresh();
					Assert.True( hover( bar, 3000 ), "scroll bar tool tip" );
					Assert.True( key( Keys.D1 ) );
					Assert.True( key( Keys.C ) );
					Assert.Equal( "ScrollBarArrowUp", selected[ 2 ].RoleName );
					Assert.Equal( "UltraScrollBar", selected[ 3 ].ComponentRoleName );

					// A host that refuses the UI gets no tool tip.
					refuse = true;
					InspectedControl refused = new InspectedControl();
					refused.Bounds = new Rectangle( 0, 50, 100, 40 );
					form.Controls.Add( refused );
					Assert.False( hover( refused, 600 ) );
				}
				finally
				{
					RoleSelectionUI.Enabled = false;
					RoleSelectionUI.RoleSelected -= onSelected;
					RoleSelectionUI.QueryDisplayRoleUI -= onQuery;
				}
			}
		}
	}
}
