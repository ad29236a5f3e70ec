namespace Infragistics.Shared
{
	/// <summary>
	/// Handles a property change of a sub object.
	/// </summary>
	public delegate void SubObjectPropChangeEventHandler( PropChangeInfo propChange );
}
