using System;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Tells which spin button of an editor button was clicked, and for which owner's value.
	/// </summary>
	public class SpinButtonClickEventArgs : EventArgs
	{
		private SpinEditorButton button;
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;
		private SpinButtonItem buttonType;

		/// <summary>
		/// Creates the arguments of a spin button click.
		/// </summary>
		/// <param name="button">The editor button clicked.</param>
		/// <param name="owner">The owner of the edited value; null outside an editor element.</param>
		/// <param name="ownerContext">Tells the owner which value is meant.</param>
		/// <param name="buttonType">The item the click moves to.</param>
		public SpinButtonClickEventArgs( SpinEditorButton button, EmbeddableEditorOwnerBase owner, object ownerContext, SpinButtonItem buttonType )
		{
			this.button = button;
			this.owner = owner;
			this.ownerContext = ownerContext;
			this.buttonType = buttonType;
		}

		/// <summary>
		/// The editor button clicked.
		/// </summary>
		public SpinEditorButton Button
		{
			get { return this.button; }
		}

		/// <summary>
		/// The owner of the edited value; null outside an editor element.
		/// </summary>
		public EmbeddableEditorOwnerBase Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Tells the owner which value is meant.
		/// </summary>
		public object OwnerContext
		{
			get { return this.ownerContext; }
		}

		/// <summary>
		/// The item the click moves to.
		/// </summary>
		public SpinButtonItem ButtonType
		{
			get { return this.buttonType; }
		}
	}
}
