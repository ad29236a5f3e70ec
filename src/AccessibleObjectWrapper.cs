using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Base class of the library's accessible objects: each knows the control whose thread it
	/// must be used on.
	/// </summary>
	public abstract class AccessibleObjectWrapper : AccessibleObject
	{
		/// <summary>
		/// The control whose thread the object is used on.
		/// </summary>
		public Control MarshallingControl
		{
			get { return this.GetMarshallingControl(); }
		}

		/// <summary>
		/// Returns the control whose thread the object is used on.
		/// </summary>
		protected abstract Control GetMarshallingControl();

		/// <summary>
		/// Returns the accessible object as a wrapper, or null if it is not one.
		/// </summary>
		public static AccessibleObjectWrapper FromAccessibleObject( AccessibleObject accessibleObject )
		{
			return accessibleObject as AccessibleObjectWrapper;
		}
	}
}
