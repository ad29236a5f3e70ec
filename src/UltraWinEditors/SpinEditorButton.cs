using System;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// An editor button with spin buttons. Each kind of step can be turned off; a click raises
	/// <see cref="Click"/> with the item it moves to.
	/// </summary>
	public class SpinEditorButton : SubObjectBase
	{
		#region Private Members

		private EmbeddableEditorBase editor;
		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
		private bool canSpinFirst = true;
		private bool canSpinLast = true;
		private bool canSpinPreviousPage = true;
		private bool canSpinNextPage = true;
		private bool canSpinPreviousItem = true;
		private bool canSpinNextItem = true;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Creates a spin button of the editor.
		/// </summary>
		/// <param name="editor">The editor the button belongs to.</param>
		public SpinEditorButton( EmbeddableEditorBase editor )
		{
			this.editor = editor;
		}

		#endregion //Constructor

		#region Click

		/// <summary>
		/// Occurs when one of the spin buttons is clicked.
		/// </summary>
		public event EventHandler<SpinButtonClickEventArgs> Click;

		/// <summary>
		/// Raises <see cref="Click"/>.
		/// </summary>
		/// <param name="e">The button clicked and the item it moves to.</param>
		protected internal virtual void OnSpinButtonClick( SpinButtonClickEventArgs e )
		{
			if ( null != this.Click )
				this.Click( this, e );
		}

		#endregion //Click

		#region Properties

		/// <summary>
		/// The editor the button belongs to.
		/// </summary>
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
		}

		/// <summary>
		/// The style of the button; Default leaves it to the owner.
		/// </summary>
		public UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set
			{
				if ( value == this.buttonStyle )
					return;

				this.buttonStyle = value;
				this.NotifyPropChange( PropertyIds.ButtonStyle );
			}
		}

		/// <summary>
		/// Gets or sets whether the button that moves to the first item is enabled.
		/// </summary>
		public bool CanSpinFirst
		{
			get { return this.canSpinFirst; }
			set { this.SetCanSpin( ref this.canSpinFirst, value ); }
		}

		/// <summary>
		/// Gets or sets whether the button that moves to the last item is enabled.
		/// </summary>
		public bool CanSpinLast
		{
			get { return this.canSpinLast; }
			set { this.SetCanSpin( ref this.canSpinLast, value ); }
		}

		/// <summary>
		/// Gets or sets whether the button that moves a page back is enabled.
		/// </summary>
		public bool CanSpinPreviousPage
		{
			get { return this.canSpinPreviousPage; }
			set { this.SetCanSpin( ref this.canSpinPreviousPage, value ); }
		}

		/// <summary>
		/// Gets or sets whether the button that moves a page on is enabled.
		/// </summary>
		public bool CanSpinNextPage
		{
			get { return this.canSpinNextPage; }
			set { this.SetCanSpin( ref this.canSpinNextPage, value ); }
		}

		/// <summary>
		/// Gets or sets whether the button that moves to the previous item is enabled.
		/// </summary>
		public bool CanSpinPreviousItem
		{
			get { return this.canSpinPreviousItem; }
			set { this.SetCanSpin( ref this.canSpinPreviousItem, value ); }
		}

		/// <summary>
		/// Gets or sets whether the button that moves to the next item is enabled.
		/// </summary>
		public bool CanSpinNextItem
		{
			get { return this.canSpinNextItem; }
			set { this.SetCanSpin( ref this.canSpinNextItem, value ); }
		}

		private void SetCanSpin( ref bool field, bool value )
		{
			if ( value == field )
				return;

			field = value;
			this.NotifyPropChange( PropertyIds.CanSpin );
		}

		#endregion //Properties

		#region GetButtonStyleHelper

		/// <summary>
		/// Returns the style the button asks for the element: its own, Default if it sets none.
		/// </summary>
		/// <param name="element">The element that shows the button.</param>
		internal UIElementButtonStyle GetButtonStyleHelper( UIElement element )
		{
			return this.buttonStyle;
		}

		#endregion //GetButtonStyleHelper
	}
}
