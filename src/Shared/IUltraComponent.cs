namespace Infragistics.Shared
{
	/// <summary>
	/// Implemented by the library's components.
	/// </summary>
	public interface IUltraComponent
	{
		/// <summary>
		/// Gets or sets whether changes are reported to the designer as they happen. While false,
		/// changes are held back and reported once when it is set back to true.
		/// </summary>
		bool DesignerChangeNotificationsEnabled { get; set; }
	}
}
