/*
 * Keeps one native caret for the control that is currently active, and creates, moves, hides or
 * destroys it through NativeWindowMethods as the requested rectangle, the visibility flag, focus
 * or the window handle change. Activate hooks the control's dispose, focus and handle events, and
 * Deactivate unhooks them and destroys the caret. The requested rectangle in caretPos survives
 * between activations, so a newly hooked control receives the last caret that was asked for. A
 * caret is only built when the control has a handle and focus. EditorCaretManager calls Activate
 * and Deactivate from an editor's enter and exit edit mode events.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win
{
	internal class CaretManager : Infragistics.Shared.DisposableObject
	{
		/// <summary>
		/// Negative width and height act as a "no caret yet" marker, so CreateCaret's size check
		/// refuses to build a native caret until a real rectangle arrives.
		/// </summary>
		private static readonly System.Drawing.Rectangle InvalidRect = new System.Drawing.Rectangle( -1, -1, -1, -1 );

        private Control control;

		
		/// <summary>
		/// Holds the requested rectangle even while no native caret exists, so the focus and handle
		/// handlers can rebuild the caret from it later.
		/// </summary>
		private System.Drawing.Rectangle caretPos = InvalidRect;

		/// <summary>
		/// Set in CreateCaret's finally block, so it turns true once the handle and focus checks
		/// pass, including when the size is empty or a SecurityException was swallowed.
		/// </summary>
		private bool isCaretCreated = false;

		private bool showCursor = false;

		internal CaretManager( )
		{
		}

		internal System.Drawing.Rectangle CaretRect
		{
			get
			{
				return this.caretPos;
			}
			set
			{
				// Only create the caret if we are activated on a control.
				//
				if ( null == this.control )
					return;

				// Without an active control the value is dropped, not stored, because CreateCaret
				// only records caretPos after its own control check.
				this.CreateCaret( value );
			}
		}

		internal Control CurrentControl
		{
			get
			{
				return this.control;
			}
		}

		internal void Activate( Control control )
		{
			// Throw the disposed exception, if the object has been disposed.
			//
			this.VerifyNotDisposed( );

			// Deactivating first removes the old control's handlers and caret; activating the same
			// control twice would otherwise subscribe its handlers twice.
			this.Deactivate( );

			this.HookControl( control );

			// Reapplies the last requested rectangle to the newly hooked control.
			this.CreateCaret( this.caretPos );
		}

		internal void Deactivate( )
		{
			this.UnhookControl( );
			this.DestroyCaret( );
			this.control = null;
		}

		protected override void OnDispose( )
		{
			this.Deactivate( );
		}

		// The caret starts off as hidden.
		//
		internal bool ShowCursor
		{
			get
			{
				return this.showCursor;
			}
			set
			{
				if ( this.showCursor == value )
					return;

				this.showCursor = value;

				// Destroying first is needed because CreateCaret returns early when the caret
				// exists at the same rectangle, so the new visibility would never be applied.
				if ( this.isCaretCreated )
				{
					this.DestroyCaret( );
					this.CreateCaret( this.caretPos );
				}
			}
		}

		#region Methods

		#region CreateCaret

		private void CreateCaret( System.Drawing.Rectangle rect )
		{
			if ( null == this.control )
				return;

			// If the caret is already created and is positioned at the specified position, then don't
			// do anything.
			//
			if ( this.isCaretCreated && rect == this.caretPos )
				return;

			// The old rectangle is kept so the size comparison below can tell a move from a
			// resize.
			System.Drawing.Rectangle oldCaretPos = this.caretPos;

			this.caretPos = rect;

			// caretPos is already updated here, so a control without a handle or focus still gets
			// this rectangle when OnControlHandleCreated or OnControlGotFocus calls back in.
			if (!this.control.IsHandleCreated)
				return;
			if (!this.control.Focused)
				return;

			try
			{
				// Only recreate the caret if its size changed or it hasn't been created yet.
				//
				if ( oldCaretPos.Size != rect.Size || !this.isCaretCreated )
				{
					if ( this.isCaretCreated )
						this.DestroyCaret( );

					// If width or height are 0 then don't create the caret so that
					// a stray caret doesn't show up.
					//
					if ( rect.Width <= 0 || rect.Height <= 0 )
						return;

					NativeWindowMethods.CreateCaretApi( this.control.Handle, rect.Width, rect.Height ); 

					if ( !this.ShowCursor )
						NativeWindowMethods.HideCaretApi( this.control.Handle );
				}
				else
				{
					// Hide the caret before changing it's position and showing it otherwise it leaves
					// a caret trail in embeddable editors .
					//
					if ( this.ShowCursor )
						NativeWindowMethods.HideCaretApi( this.control.Handle );
				}

				NativeWindowMethods.SetCaretPosApi( rect.X, rect.Y );
				
				if ( this.ShowCursor )
					NativeWindowMethods.ShowCaretApi( this.control.Handle );
			}
			catch ( SecurityException ) { }
			finally
			{
				this.isCaretCreated = true;
			}
		}
		#endregion // CreateCaret
		
		#region DestroyCaret

		private void DestroyCaret( )
		{
			// Only destroy the caret if it was created.
			//
			if ( ! this.isCaretCreated )
				return;

			try
			{
				NativeWindowMethods.HideCaretApi( this.control.Handle );
				
				NativeWindowMethods.DestroyCaretApi( );
			}
			catch ( SecurityException ) { }
			finally
			{
				this.isCaretCreated = false;
			}
		}
		#endregion // DestroyCaret


		#region HookControl

		private void HookControl( Control control )
		{
			this.control = control;

			if ( null == this.control )
				return;

			if ( this.control.IsDisposed || this.control.Disposing )
			{
				this.control = null;
				return;
			}

			control.Disposed += new EventHandler( this.OnControlDisposed );
			control.GotFocus += new EventHandler( this.OnControlGotFocus );
			control.LostFocus += new EventHandler( this.OnControlLostFocus );

			// Subscribe to these events as well so that the we re-create the caret as necessary.
			//
			control.HandleCreated += new EventHandler( this.OnControlHandleCreated );
			control.HandleDestroyed += new EventHandler( this.OnControlHandleDestroyed );
		}
		#endregion // HookControl
		
		#region UnhookControl

		private void UnhookControl( )
		{
			if ( null == this.control )
				return;

			this.control.Disposed -= new EventHandler( this.OnControlDisposed );
			this.control.GotFocus -= new EventHandler( this.OnControlGotFocus );
			this.control.LostFocus -= new EventHandler( this.OnControlLostFocus );

			this.control.HandleCreated -= new EventHandler( this.OnControlHandleCreated );
			this.control.HandleDestroyed -= new EventHandler( this.OnControlHandleDestroyed );
		}
		#endregion // UnhookControl

		#endregion // Methods

		#region Event Handlers

		#region OnControlDisposed

		private void OnControlDisposed( object sender, EventArgs e )
		{
			this.Deactivate( );
		}
		#endregion // OnControlDisposed
		
		#region OnControlGotFocus

		private void OnControlGotFocus( object sender, EventArgs e )
		{
			this.CreateCaret( this.caretPos );
		}
		#endregion // OnControlGotFocus
		
		#region OnControlLostFocus

		private void OnControlLostFocus( object sender, EventArgs e )
		{
			this.DestroyCaret( );
		}
		#endregion // OnControlLostFocus

		#region OnControlHandleCreated

		private void OnControlHandleCreated( object sender, System.EventArgs e )
		{
			this.CreateCaret( this.caretPos );
		}
		#endregion // OnControlHandleCreated
		
		#region OnControlHandleDestroyed

		private void OnControlHandleDestroyed( object sender, System.EventArgs e )
		{
			// The native caret went away with the window, so only the flag is cleared with no API
			// calls, and OnControlHandleCreated rebuilds it.
			this.isCaretCreated = false;
		}
		#endregion // OnControlHandleDestroyed

		#endregion // Event Handlers
	}

	internal class EditorCaretManager : CaretManager
	{
		private EmbeddableEditorBase editor = null;

		internal EditorCaretManager( EmbeddableEditorBase editor )
		{
			this.editor = editor;
			
			// The subscriptions are made in the constructor and are removed in OnDispose before
			// base.OnDispose deactivates the control.
			editor.AfterEnterEditMode += this.OnAfterEditorEnterEditMode;
            editor.AfterExitEditMode += this.OnAfterEditorExitEditMode;
		}

		protected override void OnDispose( )
		{
			this.editor.AfterEnterEditMode -= this.OnAfterEditorEnterEditMode;
			this.editor.AfterExitEditMode -= this.OnAfterEditorExitEditMode;

			base.OnDispose();
		}

		private void OnAfterEditorEnterEditMode( object sender, EventArgs e )
		{
			// The caret follows the control hosting the element being edited, not a fixed control.
			Control activateOnControl = this.editor.ElementBeingEdited.Control;
			this.Activate( activateOnControl );
		}

		private void OnAfterEditorExitEditMode( object sender, EventArgs e )
		{
			this.Deactivate( );
		}
	}
}
