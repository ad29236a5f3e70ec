using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A role as the current style set styles it: resolves the appearance the library gives the
	/// role in a state, merged along the style set's basedOn sets, the parent roles and the
	/// resources the states use. The merged style is kept until the style manager's version
	/// changes.
	/// </summary>
	public class UIRole
	{
		#region Member Variables

		private string name;
		private StyleManager manager;
		private StyleInfo styleInfo = null;
		private int styleVersion = 0;

		#endregion //Member Variables

		#region Constructor

		internal UIRole( string name, StyleManager manager )
		{
			this.name = name;
			this.manager = manager;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The name of the role.
		/// </summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>
		/// True for the role that styles nothing (no style applies).
		/// </summary>
		public bool IsEmpty
		{
			get { return null == this.name || 0 == this.name.Length; }
		}

		/// <summary>
		/// The merged style of the role for the manager's current version.
		/// </summary>
		private StyleInfo StyleInfo
		{
			get
			{
				int version = this.manager.StyleVersion;

				if ( null == this.styleInfo || version != this.styleVersion )
				{
					this.styleInfo = this.manager.CreateStyleInfo( this );
					this.styleVersion = version;
				}

				return this.styleInfo;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Copies into the appearance each requested value that the role sets in the given states
		/// and that the appearance lacks, clearing the flag of each value copied. Of several
		/// states, the later one (higher bit) takes precedence.
		/// </summary>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state )
		{
			if ( this.IsEmpty || 0 == requestedProps )
				return;

			StyleInfo info = this.StyleInfo;

			for ( long bit = 1L << 30; bit > 0 && 0 != requestedProps; bit >>= 1 )
			{
				if ( 0 == ( (long)state & bit ) )
					continue;

				StateInfo stateInfo = info.GetState( (RoleState)bit );

				if ( null != stateInfo )
					stateInfo.MergeInto( ref appearance, ref requestedProps );
			}
		}

		/// <summary>
		/// Returns true if the role sets any of the given appearance values in the given states.
		/// </summary>
		public bool HasAppearancePropertyBeenSet( RoleState state, AppearancePropFlags props )
		{
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = props;
			this.ResolveAppearance( ref appearance, ref requestedProps, state );

			return requestedProps != props;
		}

		#endregion //Methods
	}
}
