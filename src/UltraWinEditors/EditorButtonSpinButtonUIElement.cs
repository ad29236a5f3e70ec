#region Using directives

using System.Windows.Forms;
using Infragistics.Win;


#endregion Using directives

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// UIElement for an up-down button.
	/// </summary>
    public class EditorButtonSpinButtonUIElement : SpinButtonUIElement
    {
        /// <summary>
        /// Enabled state and click forwarding both come from this editor button; with none set,
        /// every button is disabled and clicks are ignored.
        /// </summary>
        private SpinEditorButton			spinEditorButton;

		private Infragistics.Win.AppStyling.UIRoleCache roleCache;

		/// <summary>
		/// Creates a new instance of the EditorButtonSpinButtonUIElement class with the specified Orientation, parent element, auto repeat and initial delays, and SpinButtonTypes flags.
		/// </summary>
		/// <param name="orientation">One of the <see cref="System.Windows.Forms.Orientation"/> enumeration values.</param>
		/// <param name="parent"><see cref="UIElement"/> that is the parent of the spin button element.</param>
		/// <param name="autoRepeatDelay">Used to determine the speed of button repetition.</param>
		/// <param name="initialDelay">The duration of time, in milliseconds, that the button should be
		/// pressed before the first automatic repeat.</param>
		/// <param name="spinButtons">One of the <see cref="SpinButtonTypes"/> enumeration values.</param>
		/// <example title="Determining Orientation">
		/// <code lang="CS" description="This example shows how to determine that the orientation of a vertical
		/// slider is Orientation.Vertical, and that the orientation of a horizontal slider is 
		/// Orientation.Horizontal." title="Usage of Orientation">
		/// bool vert = orientation == Orientation.Vertical ? true : false;
		/// </code>
		/// </example>
		public EditorButtonSpinButtonUIElement(Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay, SpinButtonTypes spinButtons)
			: base(orientation, parent, autoRepeatDelay, initialDelay, spinButtons)
		{
		}

		#region Button
		/// <summary>
		/// Gets or sets the spin editor button associated with this element.
		/// </summary>
		public SpinEditorButton Button
		{
			get
			{
				return this.spinEditorButton;
			}
			set
			{
				// The handler is moved from the old button to the new one, so property changes of
				// a button no longer shown do not dirty this element.
				if (value == this.spinEditorButton)
					return;

				this.roleCache.Reset();

				if (this.spinEditorButton != null)
					this.spinEditorButton.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnButtonPropChanged);
				this.spinEditorButton = value;

				// The new button becomes the primary context of this element.
				this.PrimaryContext = this.spinEditorButton;

				if (this.spinEditorButton != null)
					this.spinEditorButton.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnButtonPropChanged);
			}
		}

		internal SpinEditorButton ButtonResolved
		{
			get
			{
				return this.spinEditorButton;
			}
		}
		#endregion Button

		private EmbeddableUIElementBase HighestEditorElement
		{
			get
			{
				// If the nearest embeddable ancestor is the element type its own editor creates,
				// it is used directly. Otherwise the loop climbs to the outermost embeddable
				// ancestor.
				EmbeddableUIElementBase element = this.GetAncestor(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

				if (element != null && element.Editor != null && element.Editor.GetEmbeddableElementType() == element.GetType())
				{
					return element;
				}

				while (element != null && element.Parent != null)
				{
					// The search starts from the parent so the same element is not found again.
					EmbeddableUIElementBase parentElement = element.Parent.GetAncestor(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
					if (parentElement == null)
						break;

					element = parentElement;
				}

				return element;
			}
		}

		#region ButtonStyle
		/// <summary>
		/// Determines the UI element's button style.
		/// If the UI element is embedded in an UltraTextEditor, it will go up
		/// the chain to find the editor's EmbeddableEditorButton.
		/// </summary>
		protected internal override UIElementButtonStyle ButtonStyle
		{
			get
			{
				EmbeddableUIElementBase elem = this.HighestEditorElement;

				UIElementButtonStyle requestedStyle = this.ButtonResolved != null 
					? this.ButtonResolved.GetButtonStyleHelper(this) : UIElementButtonStyle.Default;

				// A non-standard display style of the editor element overrides everything else and
				// forces a flat style.
				if ( elem != null )
				{
					EmbeddableElementDisplayStyle displayStyle = Utilities.GetButtonDisplayStyle(elem, requestedStyle);
					if (displayStyle != EmbeddableElementDisplayStyle.Standard)
						return UIElementButtonStyle.Flat;
				}

				// A style set explicitly on the editor button comes next, then the owner's style,
				// and finally the base resolution.
				if (requestedStyle != UIElementButtonStyle.Default)
					return requestedStyle;

				if (elem != null)
				{
					UIElementButtonStyle buttonStyle = UIElementButtonStyle.Button3D;
					if (elem.Owner.GetButtonStyle(elem.OwnerContext, out buttonStyle))
						return buttonStyle;
				}

				return base.ButtonStyle;
			}
		}
		#endregion //ButtonStyle

		/// <summary>
		/// Called when a property of the associated spin editor button changes.
		/// </summary>
		/// <param name="propChangeInfo">Information about the property change.</param>
		protected virtual void OnButtonPropChanged(Infragistics.Shared.PropChangeInfo propChangeInfo)
		{
			// The flag ensures the parent is dirtied only once until layout runs again and clears
			// it.
			if (this.childElementsCollectionDirty == false)
			{
				this.childElementsCollectionDirty = true;

				// Dirty the parent element so it can reposition this element and it's
				// sibling elements.
				//
				if (this.Parent != null)
				{
					// Always dirty child elements synchronously so the PositionChildElements
					// notification occurs synchronously so that the Draw that follows will
					// pick the new positions of the child elements.
					//
					this.Parent.DirtyChildElements(true);
				}
			}
		}

		#region SpinButtonClick/CanSpin
		/// <summary>
		/// Called when the button is clicked. This aborts the spin if the button is null.
		/// </summary>
		/// <param name="direction">The direction of the button.</param>
		/// <param name="buttonType">The type of the button.</param>
		protected override void SpinButtonClick(ScrollButton direction, SpinButtonTypes buttonType)
		{
			// Without an editor button, a click does nothing.
			if (this.Button == null)
				return;

			EmbeddableUIElementBase elem = this.HighestEditorElement;

			// Outside edit mode a click is ignored, unless the owner asks for editor button events to
			// be raised anyway.
			if (Button.Editor.IsInEditMode == false && elem != null && elem.Owner.AlwaysRaiseEditorButtonEvents(elem.OwnerContext) == false)
				return;
			
			SpinButtonItem item;
			switch (buttonType)
			{
				// Down or Left maps to the first value, previous page or previous item; Up or
				// Right maps to the last value, next page or next item.
				case SpinButtonTypes.FirstOrLast:
					if (direction == ScrollButton.Down || direction == ScrollButton.Left)
						item = SpinButtonItem.First;
					else
						item = SpinButtonItem.Last;
					break;

				case SpinButtonTypes.NextOrPreviousPage:
					if (direction == ScrollButton.Down || direction == ScrollButton.Left)
						item = SpinButtonItem.PreviousPage;
					else
						item = SpinButtonItem.NextPage;
					break;

				default:
					if (direction == ScrollButton.Down || direction == ScrollButton.Left)
						item = SpinButtonItem.PreviousItem;
					else
						item = SpinButtonItem.NextItem;
					break;
			}

			// Owner and owner context are null when the element is not inside an embeddable editor
			// element.
			SpinButtonClickEventArgs e = new SpinButtonClickEventArgs(this.Button,
				elem == null ? null : elem.Owner,
				elem == null ? null : elem.OwnerContext,
				item);

			this.Button.OnSpinButtonClick(e);
		}

		/// <summary>
		/// Called if the element is enabled. If the button is null, this returns false.
		/// </summary>
		/// <param name="direction">The direction of the button.</param>
		/// <param name="buttonType">The type of the button.</param>
		protected override bool CanSpin(ScrollButton direction, SpinButtonTypes buttonType)
		{
			// With no editor button, all spin buttons are disabled.
			if (this.ButtonResolved == null)
				return false;

			switch (buttonType)
			{
				case SpinButtonTypes.FirstOrLast:
					if (direction == ScrollButton.Down || direction == ScrollButton.Left)
						return this.ButtonResolved.CanSpinFirst;
					else
						return this.ButtonResolved.CanSpinLast;
			
				case SpinButtonTypes.NextOrPreviousPage:
					if (direction == ScrollButton.Down || direction == ScrollButton.Left)
						return this.ButtonResolved.CanSpinPreviousPage;
					else
						return this.ButtonResolved.CanSpinNextPage;

				default:
					if (direction == ScrollButton.Down || direction == ScrollButton.Left)
						return this.ButtonResolved.CanSpinPreviousItem;
					else
						return this.ButtonResolved.CanSpinNextItem;
			}
		}
		#endregion SpinButtonClick/CanSpin

		#region CreateSpinScrollButton
		/// <summary>
		/// Returns a new SpinScrollButtonUIElement.
		/// </summary>
		/// <param name="direction">The direction of the button.</param>
		/// <param name="autoRepeatDelay">The auto-repeat delay of the button.</param>
		/// <param name="initialDelay">The delay before the initial auto-repeat.</param>
		/// <param name="buttonType">The button type.</param>
		protected override SpinScrollButtonUIElement CreateSpinScrollButton(ScrollButton direction, int autoRepeatDelay, int initialDelay, SpinButtonTypes buttonType)
		{
			// The editor-specific button element is supplied here so the base layout creates it
			// instead of the plain button.
			return new EditorButtonSpinScrollButtonUIElement(this, direction, autoRepeatDelay, initialDelay, buttonType);
		}
		#endregion //CreateSpinScrollButton

		#region PositionChildElements
		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			base.PositionChildElements();
		}	
		#endregion //PositionChildElements
	}
}
