namespace Infragistics.Shared
{
	/// <summary>
	/// Handles the disposal of a sub object.
	/// </summary>
	public delegate void SubObjectDisposedEventHandler( SubObjectBase subObject );
}
