using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// A licence granted to a licensed component by the <see cref="UltraLicenseProvider"/>.
	/// </summary>
	public abstract class UltraLicense : License
	{
	}
}
