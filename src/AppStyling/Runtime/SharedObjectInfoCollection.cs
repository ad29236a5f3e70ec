using Infragistics.Shared;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// The registered shared objects: the whole set, or those a component role uses.
	/// </summary>
	public class SharedObjectInfoCollection : DisposableObjectCollectionBase
	{
		internal SharedObjectInfoCollection()
		{
		}

		/// <summary>
		/// The capacity the list is created with.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// Returns true: the collection is filled by the styling engine.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		internal int Add( SharedObjectDefinition sharedObject )
		{
			return this.List.Add( sharedObject );
		}
	}
}
