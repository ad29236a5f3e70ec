// Stand-in: the licence provider of the library. The real provider checks installed licences,
// which cannot exist here; this one grants no licence, ever, so a licensed component's
// LicenseManager.Validate throws a LicenseException.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// Licence provider stand-in that refuses every request.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Grants no licence: returns null, which LicenseManager.Validate turns into a LicenseException.
		/// </summary>
		public override License GetLicense( LicenseContext context, Type type, object instance, bool allowExceptions )
		{
			return null;
		}
	}
}
