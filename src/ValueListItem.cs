using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// An item of a value list: a data value and the text it shows, with an appearance that can
	/// give it an image.
	/// </summary>
	public class ValueListItem : SubObjectBase
	{
		#region Private Members

		private object dataValue;
		private string displayText;
		private Appearance appearance;
		private ValueListItemsCollection collection;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Creates an item with its data value and the text it shows.
		/// </summary>
		/// <param name="dataValue">The data value.</param>
		/// <param name="displayText">The text shown; null shows the data value.</param>
		public ValueListItem( object dataValue, string displayText )
		{
			this.dataValue = dataValue;
			this.displayText = displayText;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The data value of the item.
		/// </summary>
		public object DataValue
		{
			get { return this.dataValue; }
			set
			{
				if ( object.Equals( value, this.dataValue ) )
					return;

				this.dataValue = value;
				this.NotifyPropChange( ValueListPropIds.DataValue );
			}
		}

		/// <summary>
		/// The text shown; null shows the data value.
		/// </summary>
		public string DisplayText
		{
			get { return this.displayText; }
			set
			{
				if ( value == this.displayText )
					return;

				this.displayText = value;
				this.NotifyPropChange( ValueListPropIds.DisplayText );
			}
		}

		/// <summary>
		/// The text the item shows: its display text, else its data value's text.
		/// </summary>
		public string DisplayString
		{
			get
			{
				if ( null != this.displayText )
					return this.displayText;

				return null != this.dataValue ? this.dataValue.ToString() : string.Empty;
			}
		}

		/// <summary>
		/// The appearance of the item, created when first asked for.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				if ( null == this.appearance )
				{
					this.appearance = new Appearance();
					this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearance;
			}
		}

		/// <summary>
		/// True once the appearance has been created.
		/// </summary>
		public bool HasAppearance
		{
			get { return null != this.appearance; }
		}

		/// <summary>
		/// The border drawn around the item; none.
		/// </summary>
		public UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		/// <summary>
		/// The sides the border is drawn on.
		/// </summary>
		public Border3DSide BorderSides
		{
			get { return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom; }
		}

		/// <summary>
		/// The collection the item is in, or null.
		/// </summary>
		public ValueListItemsCollection ValueListItemsCollection
		{
			get { return this.collection; }
		}

		internal void SetCollection( ValueListItemsCollection collection )
		{
			this.collection = collection;
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Passes on a change of the appearance.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( ValueListPropIds.Appearance, propChange );
		}

		/// <summary>
		/// Returns the text the item shows.
		/// </summary>
		public override string ToString()
		{
			return this.DisplayString;
		}

		#endregion //Methods
	}
}
