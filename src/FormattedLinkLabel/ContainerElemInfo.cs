/*
 * Recycles the child elements of one container element while its children are rebuilt. The
 * constructor moves the current children into a private array and empties the container. The
 * Create methods then either take a matching old element through ExtractOldElem or build a new one
 * parented to the container, and initialize it with the node. When building is done,
 * DisposeUnusedElems disposes whatever was not taken.
 */
namespace Infragistics.Win.FormattedLinkLabel 
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

	/// <summary>
	/// Helper class for the FormattedTextDocument
	/// </summary>
	internal class ContainerElemInfo
	{
		private UIElement containerElem;
		private UIElement[] reuseElemsList;
		/// <summary>
		/// Index of the last element still available for reuse; slots above it have already been
		/// handed out, and it is -1 when there is nothing to reuse.
		/// </summary>
		private int lastValidElem;
		private Hashtable table = new Hashtable();

		/// <summary>
		/// Creates a new ContainerElemInfo
		/// </summary>
		internal ContainerElemInfo(UIElement containerElem)
		{
			if(containerElem == null)
			{
				throw new ArgumentNullException();
			}
			
			this.containerElem = containerElem;

			if(containerElem.HasChildElements)
			{
				// Why the ReverseList? So that the children would be in a reverse order to the old children. This helps
				// to find the right element quickly
				this.reuseElemsList = new UIElement[(uint)containerElem.ChildElements.Count];
				containerElem.ChildElements.CopyTo(this.reuseElemsList, 0);
				containerElem.ChildElements.Clear();
				// The children are copied before the container's list is cleared, so the old
				// elements survive in this array.
				System.Array.Reverse(this.reuseElemsList);

				this.assertDups(this.reuseElemsList);
			}
			else
			{
				this.reuseElemsList = null;
			}

			this.lastValidElem = this.reuseElemsList != null ? this.reuseElemsList.Length - 1 : -1;
		}

		internal UIElement ContainerElem 
		{
			get { return this.containerElem; }
		}

		private void assertDups(IEnumerable e)
		{
			// This is for debugging / asserting only. Hence no action functionality
			// is provided.

			var dups = new Hashtable();
			foreach(object o in e)
			{
				dups[o] = null;
			}
		}

		/// <summary>
		/// Searches downward from lastValidElem for an element of exactly this type, whose context
		/// is the same object when a context is given. The found slot is filled with the last
		/// available element and the range shrinks. For example, with [A,B,C] and B found at 1, the
		/// list becomes [A,C] with lastValidElem 1. Returns null when nothing matches.
		/// </summary>
		internal UIElement ExtractOldElem(Type type, object elemContext)
		{
			UIElement[] list = this.reuseElemsList;
			if(list != null)
			{
				for(int i = this.lastValidElem; i >= 0; --i)
				{
					UIElement retElem = list[i];
					if(retElem != null && retElem.GetType() == type)
					{
						if(elemContext == null || retElem.GetContext() == elemContext)
						{
							if(this.lastValidElem != i)
							{
								list[i] = list[this.lastValidElem];
							}
							
							--this.lastValidElem;

							this.table[retElem] = null;
							return retElem;
						}
					}
				}
			}

			return null;
		}

		internal SectionUIElement CreateSectionElement(NodeBase node)
		{
			SectionUIElement elem = (SectionUIElement)this.ExtractOldElem(typeof(SectionUIElement), node);
			if(elem == null)
			{
				elem = new SectionUIElement(this.ContainerElem);
			}

			elem.Initialize(node);
			return elem;
		}

		internal BlockUIElement CreateBlockElement(NodeBase node)
		{
			BlockUIElement elem = (BlockUIElement)this.ExtractOldElem(typeof(BlockUIElement), node);
			if(elem == null)
			{
				elem = new BlockUIElement(this.ContainerElem);
			}

			elem.Initialize(node);
			return elem;
		}

		internal TextSectionUIElement CreateTextElement(NodeText node, string text)
		{
			// A null context lets any old text element be reused, whatever node it showed before.
			TextSectionUIElement elem = (TextSectionUIElement)this.ExtractOldElem(typeof(TextSectionUIElement), null);
			if(elem == null)
			{
				elem = new TextSectionUIElement(this.ContainerElem);
			}

			elem.Initialize(node, text);
			return elem;
		}


		/// <summary>
		/// Only slots 0 through lastValidElem are disposed, because elements above that range were
		/// handed out for reuse. After this call ExtractOldElem always returns null.
		/// </summary>
		internal void DisposeUnusedElems()
		{
			UIElement[] list = this.reuseElemsList;
			if(list != null)
			{
				for(int i = 0; i <= this.lastValidElem; ++i)
				{
					UIElement elem = list[i];
					if(elem != null)
					{
						elem.Dispose();
					}
				}
			}
			
			this.reuseElemsList = null;
		}

	}
}
