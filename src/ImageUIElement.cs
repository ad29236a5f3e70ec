using System;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary> 
	/// A UIElement whose content is drawn with an Image unchanged.
	/// </summary>
	public class ImageUIElement : ImageUIElementBase
	{
		#region Member Variables
		private Image				image;
		private UIElementBorderStyle		borderStyle;
		private System.Windows.Forms.Border3DSide	borderSides;
		#endregion //Member Variables		

		#region Constructor

		/// <summary>
		/// Intializes a new instance of an ImageUIElement.
		/// </summary>
		/// <param name="parent">The parent <see cref="UIElement"/>.</param>
		/// <param name="image">Any instance of an <see cref="Image"/> to draw. This can be any object that inherits from Image, for example a bitmap, icon, or metafile object. </param>
		public ImageUIElement (UIElement parent, Image image ):base(parent)
		{
			this.InitImageElement( image );
		}

		/// <summary>
		/// Initializes a new imageElement
		/// </summary>
		/// <param name="image"></param>
		protected void InitImageElement( Image image )
		{
			this.image			= image;
			// Borders are off by default, so BorderSides below has no effect until a style is set.
			this.borderStyle	= UIElementBorderStyle.None; // No border by default for faster drawing
			// All four edges plus Middle are set so any border style chosen later draws on every
			// side.
			this.borderSides	= System.Windows.Forms.Border3DSide.Top | System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Right | System.Windows.Forms.Border3DSide.Bottom | System.Windows.Forms.Border3DSide.Middle;
		}

		#endregion // Constructor
 


		#region Base Class Overrides

			#region Image

		/// <summary>
		/// Image used to draw the image element.
		/// </summary>
		/// <remarks>
		/// <p class="body">This can be any object that inherits from Image, for example a bitmap, icon, or metafile object.</p>
		/// </remarks>
		public override System.Drawing.Image Image
		{
			get { return this.image; }
			set
			{
				this.image = value;
				// Invalidation is skipped while the parent is drawing, so setting the image during
				// paint does not request another paint.
				if (!this.Parent.IsDrawing)
					this.Invalidate();
			}
		}

			#endregion // Image 
		
			#region BorderStyle
		/// <summary>
		/// Either BorderStyle or BorderStyleInside can be used to specify this UIElement's border. When both of these properties are set to their default UIElementBorderStyle.Default value, the UIElement uses the BorderStyleDefault of its parent or hierarchy of parents. 
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				// Undefined enum values, such as casts from arbitrary integers, are rejected
				// instead of stored.
				if ( ! Enum.IsDefined( typeof(UIElementBorderStyle), value ) )
					throw new ArgumentException( );

				this.borderStyle = value;
			}
		}


		#endregion //BorderStyle
			
			#region BorderSides
		
		/// <summary>
		/// Gets the border side of the UIElement.
		/// Applies to the BorderStyle and BorderStyleInside properties.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				return this.borderSides;
			}
			set
			{
				this.borderSides = value;
			}
		}
					
			#endregion // BorderSides

		#endregion // Base Class Overrides
		
	}

}
