using System;
using System.Collections;
using Infragistics.Shared;
namespace Infragistics.Win
{
	/// <summary>
	/// UIElementsCollection class
	/// </summary>
	public class UIElementsCollection : ArrayList
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UIElementsCollection"/> class
		/// </summary>
		public UIElementsCollection(int initialCapacity)  : base(initialCapacity)
		{
		}

		#region Base Class Overrides
		#region Add

		/// <summary>
		/// Adds an item to the <see cref="UIElementsCollection"/>
		/// </summary>
		/// <param name="element">The <see cref="UIElement"/> to be added to the <see cref="UIElementsCollection"/></param>
		/// <returns>The index at which the value has been added.</returns>
		public int Add(UIElement element)
		{
			return this.Add((object)element);
		}

		/// <summary>
		/// Adds an item to the <see cref="UIElementsCollection"/>
		/// </summary>
		/// <param name="value">The <see cref="UIElement"/> to be added to the <see cref="UIElementsCollection"/></param>
		/// <returns>The index at which the value has been added.</returns>
		/// <exception cref="ArgumentException">Thrown if value is not an instance of <see cref="UIElement"/></exception>
		public override int Add(object value)
		{
			UIElement element = value as UIElement;

			if ( null == element )
			{
				// A null value also fails the cast, but value.GetType() then throws a
				// NullReferenceException instead of this ArgumentException.
				throw new ArgumentException( SR.GetString("LER_ArgumentException_133",((Type)value.GetType()).Name));
			}

			// Rejects adding a collection to itself, which would make the element tree contain a
			// cycle.
			if ( element.HasChildElementsCollection &&
				 this == element.ChildElements )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_19") );

			return base.Add(value);
		}
		#endregion //Add

		#region Insert

		/// <summary>
		/// Inserts an item in the <see cref="UIElementsCollection"/> at the specified index
		/// </summary>
		/// <param name="index">The <see cref="Int32"/> indicating the zero-based index where the object should be inserted.</param>
		/// <param name="element">The <see cref="UIElement"/> to be inserted at specified index.</param>
		public void Insert(int index, UIElement element) 
		{
			this.Insert(index, (object)element);
		}

		/// <summary>
		/// Inserts an item in the <see cref="UIElementsCollection"/> at the specified index
		/// </summary>
		/// <param name="index">The <see cref="Int32"/> indicating the zero-based index where the object should be inserted.</param>
		/// <param name="value">The <see cref="UIElement"/> to be inserted at specified index.</param>
		public override void Insert(int index, Object value) 
		{
			// Unlike Add, Insert does not check whether the collection is an element's own child
			// list.
			if ( ! ( value is UIElement ) )
			{
				throw new ArgumentException(SR.GetString("LE_ArgumentException_20", value.GetType().Name));
			}

			base.Insert(index, value);
		}
		#endregion //Insert
		
		#region CopyTo


		/// <summary>
		/// Copies the elements to the specified array starting at the index specified
		/// </summary>
		/// <param name="elementArray">The destination array for the copy element</param>
		/// <param name="arrayIndex">The index in the destination array</param>
		public void CopyTo(UIElement[] elementArray, int arrayIndex)
		{
			base.CopyTo(elementArray, arrayIndex);
		}
		#endregion //CopyTo

		#region Remove

		/// <summary>
		/// Removes the specified element from the <see cref="UIElementsCollection"/>
		/// </summary>  
		/// <param name="element">The <see cref="UIElement"/> to remove</param>
		public void Remove(UIElement element)
		{
			base.Remove(element);
		}
		#endregion //Remove

		#region IndexOf

		/// <summary>
		/// Determines the index of a specific <see cref="UIElement"/> in the <see cref="UIElementsCollection"/>
		/// </summary>
		/// <param name="element">The element to locate</param>
		/// <returns>The zero-based index of the element, if found; otherwise, -1.</returns>
		public int IndexOf(UIElement element)
		{
			return base.IndexOf(element);
		}
		#endregion //IndexOf

		#region Contains

		/// <summary>
		/// Determines whether a specific <see cref="UIElement"/> is in the <see cref="UIElementsCollection"/> 
		/// </summary>
		/// <param name="element">The element to locate</param>
		/// <returns>true, if the element was found; otherwise, false.</returns>
		public bool Contains(UIElement element)
		{
			return base.Contains(element);
		}
		#endregion //Contains

		#endregion	//Base Class Overrides

		/// <summary>
		/// Indexer
		/// </summary>
		/// <param name="index">Integer representing the position of element</param>
		/// <returns>Returns an element at a give index</returns>
		public UIElement this[int index] 
		{
			get 
			{
				return (UIElement)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		/// <summary>
		/// Method to clear the collection after disposing all elements
		/// </summary>
		public void DisposeElements()
		{
			// The count is taken once, so elements that change the collection while being disposed
			// are not picked up by this loop.
			for ( int i = 0, count = this.Count; i < count; i++ )
			{
				UIElement element = this[ i ];

				if ( null != element )
					element.Dispose( );
			}

			// Clears only after every element is disposed, so a Dispose that throws leaves the
			// collection untouched.
			this.Clear();
		}

		/// <summary>
		/// Returns a UIElementEnumerator.
		/// </summary>
		/// <returns>UIElementEnumerator for this collection</returns>
		public UIElementEnumerator GetEnumerator()
		{
			return new UIElementEnumerator(this);
		}	// GetEnumerator

		/// <summary>
		/// Enumerates a <see cref="UIElementsCollection"/>
		/// </summary>
		public class UIElementEnumerator : IEnumerator
		{
			UIElementsCollection	elements;
			int						position = -1;

			internal UIElementEnumerator(UIElementsCollection elements)
			{
				this.elements = elements;
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>True if the enumerator was successfully advanced to the next element; False if the enumerator has passed the end of the collection.</returns>
			public bool MoveNext()
			{
				// The count is read on every call, so the enumerator sees items added or removed
				// during enumeration and does not throw on them.
				if (position < elements.Count - 1)
				{
					position++;
					return true;
				}
				return false;
			}

			/// <summary>
			/// Resets the enumerator to the beginning of the collection.
			/// </summary>
			public void Reset()
			{
				position = -1;
			}

			/// <summary>
			/// Returns the element that the enumerator is currently referencing.
			/// </summary>
			public UIElement Current
			{
				get
				{
					// Throws for an index out of range when read before the first MoveNext or
					// after it returns false.
					return (UIElement)elements[position];
				}
			}

			/// <summary>
			/// Returns the element that the enumerator is currently referencing.
			/// </summary>
			object IEnumerator.Current
			{
				get
				{
					return elements[position];
				}
			}
		}
	}
}
