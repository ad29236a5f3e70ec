using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Event data for a component's PropertyChanged event: the property name, and the
	/// <see cref="PropChangeInfo"/> with the chain of changes that led to it.
	/// </summary>
	public class PropertyChangedEventArgs : System.ComponentModel.PropertyChangedEventArgs
	{
		private PropChangeInfo changeInfo;

		/// <summary>
		/// Creates the event data for a change, named after its property id.
		/// </summary>
		public PropertyChangedEventArgs( PropChangeInfo changeInfo ) : base( changeInfo.PropId.ToString() )
		{
			this.changeInfo = changeInfo;
		}

		/// <summary>
		/// Creates the event data for a property given by name.
		/// </summary>
		public PropertyChangedEventArgs( string propertyName ) : base( propertyName )
		{
		}

		/// <summary>
		/// The change, with the changes that triggered it; null when created from a name.
		/// </summary>
		public PropChangeInfo ChangeInfo
		{
			get { return this.changeInfo; }
		}
	}

	/// <summary>
	/// Handles a component's PropertyChanged event.
	/// </summary>
	public delegate void PropertyChangedEventHandler( object sender, PropertyChangedEventArgs e );
}
