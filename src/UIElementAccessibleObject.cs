using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

using Infragistics.Win;


namespace Infragistics.Win
{
	/// <summary>
	/// Specialized AccessibleObject that returns information for an UIElement.
	/// </summary>
	public class UIElementAccessibleObject : Infragistics.Win.AccessibleObjectWrapper
	{
	#region Instance Variables

		// The defaultName and defaultDescription are used by the Name and Description overrides.
		// 
		private UIElement element = null;
		/// <summary>
		/// Only Name and Description read these, and each is used only when the other source yields
		/// null.
		/// </summary>
		private string defaultName = null;
		private string defaultDescription = null;

		// Lets the specialized accessible object specify the AccessibleRole.
		// -1 indicates that no role has been specified.
		//
		private AccessibleRole role = (AccessibleRole)(-1);

		#endregion // Instance Variables

		#region Constructor
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="element">The UIElement whose accessibility information we are to provide.</param>
		/// <param name="role">The accessibility role. Can speify -1 to indicate to use the element's Role.</param>
		/// <param name="defaultName">Default name to use if the element is null, for example such as in the case of a column header.</param>
		/// <param name="defaultDescription">Default description to use if the element is null.</param>
		public UIElementAccessibleObject( UIElement element, AccessibleRole role, string defaultName, string defaultDescription ) 
		{
			this.element = element;
			this.role = role;
			this.defaultName = defaultName;
			this.defaultDescription = defaultDescription;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="element">The UIElement whose accessibility information we are to provide.</param>
		/// <param name="role">The accessibility role. Can speify -1 to indicate to use the element's Role.</param>
		/// <param name="defaultName">Default name to use if the element is null, for example such as in the case of a column header.</param>
		public UIElementAccessibleObject( UIElement element, AccessibleRole role, string defaultName ) : this( element, role, defaultName, null ) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="element">The UIElement whose accessibility information we are to provide.</param>
		/// <param name="defaultName">Default name to use if the element is null, for example such as in the case of a column header.</param>
		/// <param name="defaultDescription">Default description to use if the element is null.</param>
		public UIElementAccessibleObject( UIElement element, string defaultName, string defaultDescription ) : this( element, (AccessibleRole)(-1), defaultName, defaultDescription ) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="element">The UIElement whose accessibility information we are to provide.</param>
		/// <param name="defaultName">Default name to use if the element is null, for example such as in the case of a column header.</param>
		public UIElementAccessibleObject( UIElement element, string defaultName ) : this( element, (AccessibleRole)(-1), defaultName, null ) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="element">The UIElement whose accessibility information we are to provide.</param>
		/// <param name="role">The accessibility role. Can speify -1 to indicate to use the element's Role.</param>
		public UIElementAccessibleObject( UIElement element, AccessibleRole role ) : this( element, role, null, null ) { }
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="element">The UIElement whose accessibility information we are to provide.</param>
		public UIElementAccessibleObject( UIElement element ) : this( element, (AccessibleRole)( -1 ), null, null ) { }

		#endregion // Constructor

		#region Base Class Overrides

			#region GetMarshallingControl

		/// <summary>
		/// Returns the control that is to be used for marshalling and control-based APIs. Derived classes must override one of the
		/// two marshalling methods (<see cref="GetMarshallingControl"/> or <see cref="GetMarshallingControlInternal"/>) and provide
		/// an implementation.
		/// <seealso cref="GetMarshallingControl"/>
		/// </summary>
		/// <returns>Returns the control for marshalling.</returns>
		protected override Control GetMarshallingControl( )
		{
			// The element is dereferenced without a null check, so this override requires a
			// non-null element even though HitTest and Navigate allow null.
			Control ctrl = this.element.Control;
			if ( null != ctrl )
				return ctrl;

			// When the element has no control, the marshalling control is borrowed from the parent
			// accessible object, which may recurse up the element chain.
			Infragistics.Win.AccessibleObjectWrapper parent = AccessibleObjectWrapper.FromAccessibleObject( this.Parent );
			if ( null != parent )
				return parent.MarshallingControl;

			return null;
		}

			#endregion // GetMarshallingControl

			#region HitTest

		/// <summary>
		/// Returns the accessibility object of the element at the given co-ordinates.
		/// </summary>
		/// <param name="x">x co-ordinate</param>
		/// <param name="y">y co-ordinate</param>
		/// <returns>AccessibleObject at the specified point</returns>
		public override AccessibleObject HitTest( int x, int y )
		{
			// A null element falls back to the base behaviour instead of throwing.
			if ( null != this.element )
				return this.element.HitTest( x, y );	

			return base.HitTest( x, y );
		}

			#endregion // HitTest

			#region Navigate

		/// <summary>
		/// Navigates and returns the accessibility object pointed to by the Navigation argument passed.
		/// </summary>
		/// <param name="navdir">AccessibleNavigation direction</param>
		/// <returns>AccessibleObject pointed to by the navigation direction specified in the argument.</returns>
		public override AccessibleObject Navigate( AccessibleNavigation navdir )
		{								
			if ( null != this.element )
				return this.element.Navigate( navdir );	

			return base.Navigate( navdir );
		}

			#endregion // Navigate
		
			#region Bounds
		
		/// <summary>
		/// Gets the location and size of the accessible object in screen coordinates.
		/// </summary>
		/// <returns>Rectangle structure.</returns>
		public override Rectangle Bounds
		{
			get
			{
				// IsVisible is checked first because it also returns false when the element is
				// detached from its control's element tree.
				if ( false == this.IsVisible )
					return Rectangle.Empty;

				System.Windows.Forms.Control ctrl = this.element.Control;

				// RectangleToScreen needs a live window handle, so a disposed or disposing control
				// yields an empty rectangle instead.
				if ( null != ctrl && ! ctrl.IsDisposed && ! ctrl.Disposing )
					return ctrl.RectangleToScreen( this.element.Rect );

				return Rectangle.Empty;
			}
		}

			#endregion // Bounds

			#region Parent

		/// <summary>
		/// Gets the parent of an accessible object.
		/// </summary>
		/// <returns>An AccessibleObject that represents the parent of this object.</returns>
		public override AccessibleObject Parent
		{
			get
			{
				UIElement parent = this.element.Parent;

				// The resolved instance is returned so that a parent without its own accessible
				// object still reports one.
				return null != parent ? parent.AccessibilityInstanceResolved : null;				
			}
		}
		
			#endregion // Parent
		
			#region Role

		/// <summary>
		/// Gets the role of this accessible object.
		/// </summary>	
		public override AccessibleRole Role
		{
			get
			{
				// Return the role specified by the specialized accessible object, if any.
				if ( (AccessibleRole)(-1) != role )
					return role;
				else
					return base.Role;
			}
		}

			#endregion // Role

			#region State
		
		/// <summary>
		/// Gets the state of this accessible object.
		/// </summary>		
		public override AccessibleStates State
		{
			get
			{	
				AccessibleStates states = AccessibleStates.None;

				bool isVisible = this.IsVisible;
                
				if ( false == isVisible )
					states |= AccessibleStates.Invisible;

				// Invisible elements are always reported as unavailable too, whatever their
				// Enabled state.
				if ( ! isVisible || ! element.Enabled )
					states |= AccessibleStates.Unavailable;

				ISelectableItem si = element.SelectableItem;
				if ( null != si )
				{
					// Only the outermost element that shares a selectable item is marked
					// selectable, so nested parts of one item do not each report it.
					if ( null == element.Parent || element.Parent.SelectableItem != si )
						states |= AccessibleStates.Selectable;
				}

				return states;
			}
		}

			#endregion // State

			#region Name
		
		/// <summary>
		/// Gets the name of the accessible object.
		/// </summary>				
		public override string Name 
		{
			get
			{				
				// The base name wins; the default name is used only when the base returns null,
				// and null is returned if both are null.
				string name = base.Name;

				if ( null != name )
					return name;

				if ( null != this.defaultName )
					return this.defaultName;

				return name;
			}
			set
			{
				base.Name = value;
			}
		}

			#endregion // Name
		
			#region GetChild

		/// <summary>
		/// Returns an accessibility object representing the child at the specified index.
		/// </summary>
		/// <param name="index">The item to return</param>
		/// <returns>AccessibleObject</returns>
		public override AccessibleObject GetChild( int index ) 
		{		
			if ( this.element.HasChildElements )
			{
				// Non-accessible elements are skipped, so map the index to an index of
				// an accessible element.
				// 
				int childIdx = 0;
				// Index counts only accessible, non-null children; for example, with children
				// [plain, accessible A, accessible B], index 1 returns B.
				foreach ( UIElement e in this.element.ChildElements )
				{
					if ( null != e && e.IsAccessibleElement )
					{
						if ( childIdx == index )
							return e.AccessibilityInstance;

						childIdx++;
					}
				}
			}

			// An index beyond the accessible children falls through to the base implementation.
			return base.GetChild( index );
		}

			#endregion // GetChild
		
			#region GetChildCount
		
		/// <summary>
		/// Gets the number of children beneath this accessible object.
		/// </summary>
		/// <returns></returns>
		public override int GetChildCount( ) 
		{
			// This must skip exactly the same children as GetChild, or indexes and count disagree.
			int count = 0;

			if ( this.element.HasChildElements )
			{
				// Only accessible elements are counted.
				// 
				foreach ( UIElement e in this.element.ChildElements )
				{
					if ( null != e && e.IsAccessibleElement )
						count++;
				}
			}
			
			return count;
		}

			#endregion // GetChildCount
	
			#region Description
		
		/// <summary>
		/// Gets a description of this object.
		/// </summary>				
		public override string Description
		{
			get
			{
				// Always the default description, even when the element is null or set.
				return this.defaultDescription;
			}
		}

			#endregion // Description
	
		#endregion // Base Class Overrides

		#region Public Properties

			#region UIElement
		
		/// <summary>
		/// Returns the UIElement that we are providing accessibility information for.
		/// </summary>
		public UIElement UIElement
		{
			get { return this.element; }
		}

			#endregion // UIElement

		#endregion // Public Properties

		#region Protected Properties

			#region IsVisible

		/// <summary>
		/// Returns true if the element is visible.
		/// </summary>
		protected virtual bool IsVisible
		{
			get
			{
				// This mimicks the UIElement.IsVisible implementation except that it
				// doesn't marshal to the GUI thread.
				//
				if ( this.element.ClipRect.Size.IsEmpty )
					return false;

				// Verify that the parents all contain the child in their ChildElements collection.
				//
				UIElement child = this.element, parent = child.Parent;
				while ( null != parent )
				{
					// A parent that no longer holds the child means the element was dropped from
					// the tree, so it counts as hidden.
					if ( ! parent.ChildElements.Contains( child ) )
						return false;

					child = parent;
					parent = child.Parent;
				}

				// Visibility ends at the root: it must be a control element whose control is
				// visible, otherwise false.
				return child is ControlUIElementBase && ((ControlUIElementBase)child).Control.Visible;
			}
		}

			#endregion // IsVisible

		#endregion // Protected Properties
	}
}
