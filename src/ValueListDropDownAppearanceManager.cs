using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Resolves the look of a value list's drop-down and its items: the highlight, the item's
	/// appearance, the list's, the owner's, then the system's window colours.
	/// </summary>
	internal class ValueListDropDownAppearanceManager
	{
		private ValueListDropDown dropDown;

		internal ValueListDropDownAppearanceManager( ValueListDropDown dropDown )
		{
			this.dropDown = dropDown;
		}

		/// <summary>
		/// Sets the requested values that are not set yet, for an item (null for the drop-down
		/// itself), highlighted or not.
		/// </summary>
		internal void ResolveAppearance( ValueListItem item, bool highlighted, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( highlighted )
			{
				if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = SystemColors.Highlight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.ForeColor ) )
				{
					appearance.ForeColor = SystemColors.HighlightText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}

			AppearanceData resolved = ValueList.GetResolvedAppearance( item, this.dropDown.ValueList, requestedProps );
			AppearanceData.Merge( ref appearance, ref resolved, ref requestedProps );

			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = SystemColors.WindowFrame;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}
	}
}
