using System;
using System.Windows.Forms;
using ComponentModel = System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>
	/// Event arguments for click events of embeddable elements.
	/// </summary>
	public class EmbeddableClickEventArgs : EventArgs
	{
		private EmbeddableUIElementBase embeddableElement;
		private bool isButton;

		private EmbeddableClickEventArgs.EmbeddableElementType elementType;

		/// <summary>
		/// Constructor
		/// </summary>
		public EmbeddableClickEventArgs( EmbeddableUIElementBase embeddableElement, bool isButton ) 
            : this( embeddableElement, isButton ? EmbeddableElementType.Button : EmbeddableElementType.Text ){}

		/// <summary>
		/// Constructor
		/// </summary>
		public EmbeddableClickEventArgs( EmbeddableUIElementBase embeddableElement, EmbeddableClickEventArgs.EmbeddableElementType elementType ) 
		{
			this.embeddableElement = embeddableElement;
			this.elementType = elementType;
			// IsButton is derived from the type, so Link and Text both report false.
			this.isButton = EmbeddableClickEventArgs.EmbeddableElementType.Button == elementType;
		}

		/// <summary>
		/// The embeddable element the event is for.
		/// </summary>
		public EmbeddableUIElementBase EmbeddableElement
		{
			get
			{
				return this.embeddableElement;
			}
		}

		/// <summary>
		/// Returns true if the element who's click event this is the button of the editor.
		/// </summary>
		public bool IsButton
		{
			get
			{
				return this.isButton;
			}
		}

		/// <summary>
		/// Returns the element type.
		/// </summary>
		public EmbeddableClickEventArgs.EmbeddableElementType ElementType
		{
			get { return this.elementType; }
		}

		/// <summary>
		/// Enumeration of element types.
		/// </summary>
		public enum EmbeddableElementType
		{

			/// <summary>Text element.</summary>
			Text,

			/// <summary>Button element.</summary>
			Button,

			/// <summary>Link element.</summary>
			Link
		}
	}

    /// <summary>
    /// Mouse Event Args for <see cref="EmbeddableClickEventArgs"/>
    /// </summary>
    public class EmbeddableMouseEventArgs : EmbeddableClickEventArgs
    {
        private MouseEventArgs mouseArgs;

        /// <summary>
        /// Creates a new instance of <see cref="EmbeddableMouseEventArgs"/>
        /// </summary>
        public EmbeddableMouseEventArgs( EmbeddableUIElementBase embeddableElement, bool isButton, MouseEventArgs mouseArgs )
            : base( embeddableElement, isButton)
        {
            this.mouseArgs = mouseArgs;
        }

		/// <summary>
		/// Creates a new instance of <see cref="EmbeddableMouseEventArgs"/>
		/// </summary>
        public EmbeddableMouseEventArgs( EmbeddableUIElementBase embeddableElement, EmbeddableClickEventArgs.EmbeddableElementType elementType, MouseEventArgs mouseArgs ) 
            : base( embeddableElement, elementType )
        {
            this.mouseArgs = mouseArgs;
        }

        /// <summary>
        /// Returns the <see cref="MouseEventArgs"/> for the message
        /// </summary>
        public MouseEventArgs MouseArgs
        {
            get
            {
                return this.mouseArgs;
            }
        }
    }

    /// <summary>
    /// Mouse Down Event Args for <see cref="EmbeddableClickEventArgs"/>
    /// </summary>
    public class EmbeddableMouseDownEventArgs : EmbeddableMouseEventArgs
    {
		private bool eatMessage;
        private bool notifyParentElement = false;

		/// <summary>
		/// Creates a new instance of <see cref="EmbeddableMouseDownEventArgs"/>
		/// </summary>
		public EmbeddableMouseDownEventArgs( EmbeddableUIElementBase embeddableElement, bool isButton, System.Windows.Forms.MouseEventArgs mouseArgs, bool eatMessage )
			: base( embeddableElement, isButton, mouseArgs )
		{
			this.eatMessage = eatMessage;
            // The default is already false; kept explicit so each constructor states all its
            // values.
            this.notifyParentElement = false;
		}

        /// <summary>
        /// Creates a new instance of <see cref="EmbeddableMouseDownEventArgs"/>
        /// </summary>
        public EmbeddableMouseDownEventArgs( EmbeddableUIElementBase embeddableElement, bool isButton, System.Windows.Forms.MouseEventArgs mouseArgs, bool eatMessage, bool notifyParentElement )
            : base( embeddableElement, isButton, mouseArgs )
        {
            this.eatMessage = eatMessage;
            this.notifyParentElement = notifyParentElement;
        }

		/// <summary>
		/// Creates a new instance of <see cref="EmbeddableMouseDownEventArgs"/>
		/// </summary>
		public EmbeddableMouseDownEventArgs( EmbeddableUIElementBase embeddableElement, EmbeddableClickEventArgs.EmbeddableElementType elementType, System.Windows.Forms.MouseEventArgs mouseArgs)
			: base( embeddableElement, elementType, mouseArgs )
		{
			// Constructed with an element type, the message is not eaten unless a handler sets
			// EatMessage.
			this.eatMessage = false;
            this.notifyParentElement = false;
		}

        /// <summary>
        /// Indicating whether to eat the <see cref="MouseEventArgs"/>
        /// </summary>
        public bool EatMessage
        {
            get
            {
                return this.eatMessage;
            }
            set
            {
                this.eatMessage = value;
            }
        }

        /// <summary>
        /// Indicates whether to notify the parent element.
        /// </summary>
        public bool NotifyParentElement
        {
            get
            {
                return this.notifyParentElement;
            }
            set
            {
                this.notifyParentElement = value;
            }
        }
	}

    /// <summary>
    /// Event arguments for the EmbeddableEditorBase.BeforeExitEditorMode event
    /// </summary>
    public class BeforeExitEditModeEventArgs : ComponentModel.CancelEventArgs
    {
        private bool applyChanges;
        
        private bool isForcingExit = false;

		/// <summary>
		/// Creates a new instance of the <see cref="BeforeExitEditModeEventArgs"/>
		/// </summary>
		/// <param name="applyChanges">Indicates if value changes should be applied</param>
		public BeforeExitEditModeEventArgs( bool applyChanges )
        {
            this.applyChanges = applyChanges;
        }

		/// <summary>
		/// Creates a new instance of the <see cref="BeforeExitEditModeEventArgs"/>
		/// </summary>
		/// <param name="applyChanges">Indicates if value changes should be applied</param>
		/// <param name="isForcingExit">Specifies if the exit is being forced.</param>
        public BeforeExitEditModeEventArgs( bool applyChanges, bool isForcingExit )
            : this( applyChanges )
        {
            this.isForcingExit = isForcingExit;
        }

        /// <summary>
        /// Indicates if the value changes are to be applied to the editor
        /// </summary>
        public bool ApplyChanges
        {
            get
            {
                return this.applyChanges;
            }
        }

        /// <summary>
        /// Indicates if the exit is being forced.
        /// </summary>
        public bool IsForcingExit
        {
            get
            {
                return this.isForcingExit;
            }
        }
    }
}
