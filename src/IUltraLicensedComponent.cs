using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A component that needs a licence: it gives the licence it was granted.
	/// </summary>
	public interface IUltraLicensedComponent
	{
		/// <summary>
		/// The licence granted to the component.
		/// </summary>
		UltraLicense License { get; }
	}
}
