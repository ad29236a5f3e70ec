using System;
using System.Collections;

namespace Infragistics.Win.IGControls
{
	/// <summary>
	/// A menu item that another component (a spell checker) offers: its text and what its click
	/// does.
	/// </summary>
	public class MenuItemDefinition
	{
		private string text;
		private EventHandler click;

		/// <summary>
		/// Creates the definition of an item.
		/// </summary>
		/// <param name="text">The text of the item.</param>
		/// <param name="click">What a click does.</param>
		public MenuItemDefinition( string text, EventHandler click )
		{
			this.text = text;
			this.click = click;
		}

		/// <summary>
		/// The text of the item.
		/// </summary>
		public string Text
		{
			get { return this.text; }
		}

		/// <summary>
		/// Does what a click on the item does.
		/// </summary>
		public void OnClick()
		{
			if ( null != this.click )
				this.click( this, EventArgs.Empty );
		}

		/// <summary>
		/// Returns the menu items of the definitions, each tagged with its definition and calling
		/// the handler when clicked.
		/// </summary>
		public static IGMenuItem[] CreateMenuItems( MenuItemDefinition[] definitions, EventHandler clickHandler )
		{
			ArrayList items = new ArrayList( definitions.Length );

			foreach ( MenuItemDefinition definition in definitions )
			{
				IGMenuItem item = new IGMenuItem( definition.Text, clickHandler );
				item.Tag = definition;
				items.Add( item );
			}

			return (IGMenuItem[])items.ToArray( typeof( IGMenuItem ) );
		}
	}
}
