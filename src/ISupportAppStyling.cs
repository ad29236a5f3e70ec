using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// Implemented by components that the application style styles.
	/// </summary>
	public interface ISupportAppStyling
	{
		/// <summary>
		/// The component role of the component, or null.
		/// </summary>
		ComponentRole ComponentRole { get; }
	}
}
