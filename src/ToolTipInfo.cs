namespace Infragistics.Win
{
	/// <summary>
	/// What the tool tip of an element shows and when.
	/// </summary>
	public class ToolTipInfo
	{
		private string toolTipText;
		private bool delayUntilMouseHover;

		/// <summary>
		/// The text shown; none shows no tool tip.
		/// </summary>
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; }
		}

		/// <summary>
		/// True to wait until the mouse hovers before showing the tool tip.
		/// </summary>
		public bool DelayUntilMouseHover
		{
			get { return this.delayUntilMouseHover; }
			set { this.delayUntilMouseHover = value; }
		}
	}
}
