namespace Infragistics.Win
{
	/// <summary>
	/// The base of the editors that can show editor buttons beside their value.
	/// </summary>
	public abstract class EmbeddableEditorButtonBase : EmbeddableEditorBase
	{
		/// <summary>
		/// Creates an editor with the owner it uses when no other is given.
		/// </summary>
		/// <param name="defaultOwner">The default owner; may be null.</param>
		protected EmbeddableEditorButtonBase( EmbeddableEditorOwnerBase defaultOwner )
			: base( defaultOwner )
		{
		}
	}
}
