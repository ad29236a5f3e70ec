#region Using directives

using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Shared;
#endregion Using directives

namespace Infragistics.Win.AppStyling.Runtime
{
	#region RoleSelectionUI Class

	/// <summary>
	/// Class that makes it possible to change the component roles within a container control.
	/// </summary>
	public class RoleSelectionUI
	{
		#region Member Variables

		private static readonly object SyncObject = new object();

		#endregion Member Variables

		#region Events
		
		/// <summary>
		/// Event is raised when the application raises the <see cref="RoleSelectedEventArgs"/>.  Use this event to detect when a component role has been selected.
		/// </summary>
		public static event RoleSelectedEventHandler RoleSelected
		{
			add
			{
				lock (SyncObject)
				{
					// Serialises changes to the static delegate. Removing from a null delegate is
					// skipped.
					if (RoleSelectionUI.roleSelectedDelegate == null)
						RoleSelectionUI.roleSelectedDelegate = value;
					else
						RoleSelectionUI.roleSelectedDelegate += value;
				}
			}
			remove
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.roleSelectedDelegate != null)
						RoleSelectionUI.roleSelectedDelegate -= value;
				}
			}
		}

		/// <summary>
		/// Event is raised when the role selection UI needs to be displayed on a given control.  Use this event to enable the UI on specific controls.
		/// </summary>
		public static event QueryDisplayRoleUIEventHandler QueryDisplayRoleUI
		{
			add
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.queryDisplayRoleUIDelegate == null)
						RoleSelectionUI.queryDisplayRoleUIDelegate = value;
					else
						RoleSelectionUI.queryDisplayRoleUIDelegate += value;
				}
			}
			remove
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.queryDisplayRoleUIDelegate != null)
						RoleSelectionUI.queryDisplayRoleUIDelegate -= value;
				}
			}
		}

		/// <summary>
		/// Event is raised when the component role of a given control is needed.  Use this event to provide component roles for controls that do not publicly provide them.
		/// </summary>
		public static event QueryComponentRoleEventHandler QueryComponentRole
		{
			add
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.queryComponentRoleDelegate == null)
						RoleSelectionUI.queryComponentRoleDelegate = value;
					else
						RoleSelectionUI.queryComponentRoleDelegate += value;
				}
			}
			remove
			{
				lock (SyncObject)
				{
					if (RoleSelectionUI.queryComponentRoleDelegate != null)
						RoleSelectionUI.queryComponentRoleDelegate -= value;
				}
			}
		}
		#endregion Events

		#region Properties

		#region Public

		/// <summary>
		/// Gets or sets a value indicating whether or not the role selection UI is enabled.  If enabled this UI is displayed on any control that returns <c>true</c> from <see cref="QueryDisplayRoleUI"/>.
		/// </summary>
		public static bool Enabled
		{
			get
			{
				return RoleMessageFilter.Instance.Enabled;
			}
			// Only the write is locked. NotifyStyleInfoUsed is called on every enable, even when
			// the value was already true.
			set
			{
				lock (SyncObject)
					RoleMessageFilter.Instance.Enabled = value;

				if (value)
					StyleManager.NotifyStyleInfoUsed();
			}
		}

		#endregion Public

		#endregion Properties

		#region RoleMessageFilter Class

		/// <summary>
		/// Application-wide message filter behind RoleSelectionUI. It is a single instance, because
		/// the public API is static.
		/// </summary>
		private class RoleMessageFilter : IMessageFilter
		{
			#region Nested Types

			private delegate bool MessageCallback(Control control, Message msg);

			/// <summary>
			/// Feeds the tooltip's formatted-text editor. The value is the built tooltip text, and
			/// the control is the tooltip's.
			/// </summary>
			private class RoleSelectionEditorOwner : EmbeddableEditorOwnerBase
			{
				private RoleMessageFilter roleMessageFilter;

				#region Constructor
				internal RoleSelectionEditorOwner(RoleMessageFilter roleMessageFilter)
				{
					this.roleMessageFilter = roleMessageFilter;
				}
				#endregion Constructor

				#region DesignMode

				public override bool DesignMode
				{
					get
					{
						return false;
					}
				}

				#endregion DesignMode

				#region GetValue

				public override object GetValue(object ownerContext)
				{
					return this.roleMessageFilter.linkToolTipText;
				}

				#endregion GetValue

				#region ResolveAppearance

				public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
				{
					// Only the default and text areas are resolved here. Returning false leaves
					// other areas to the editor.
					if (area == EmbeddableEditorArea.Default || area == EmbeddableEditorArea.Text)
					{
						// If the font name is unset then use Verdana instead of
						// the default Trebuchet MS since it is used so much lower
						// in the tooltip.
						// 
						if (0 != (AppearancePropFlags.FontName & requestedProps))
						{
							appearance.FontData.Name = "Verdana";
							// The flag was checked as set just above, so the XOR clears it. That
							// marks FontName as resolved, and later resolution leaves it alone.
							requestedProps ^= AppearancePropFlags.FontName;
						}

						// By default the gradient is alligned relative to the
						// element (i.e. the text element). If it is unset then
						// make it relative to the form.
						// 
						if (0 != (AppearancePropFlags.BackGradientAlignment & requestedProps))
						{
							appearance.BackGradientAlignment = GradientAlignment.Form;
							requestedProps ^= AppearancePropFlags.BackGradientAlignment;
						}
						return true;
					}
					return false;
				}

				#endregion ResolveAppearance

				#region GetControl

				public override Control GetControl(object ownerContext)
				{
					return roleMessageFilter.tooltip.Control;
				}

				#endregion GetControl

				#region GetEditor

				public override EmbeddableEditorBase GetEditor(object ownerContext)
				{
					return roleMessageFilter.linkEditor;
				}

				#endregion GetEditor

				#region GetEditorElement

				public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
				{
					// No element is supplied, so the editor works only from the value and the
					// appearance above.
					return null;
				}

				#endregion GetEditorElement
			} 
			#endregion Nested Types

			#region Member Variables
			
			private static readonly Color ToolTipTextForeColor = Color.FromArgb(51, 51, 51);
			private static readonly Color ToolTipTextForeColorFiltered = Color.FromArgb(145, 145, 145);
			private static readonly Color ToolTipTitleForeColor = Color.FromArgb(21, 28, 85); 

			// Window messages.
			// 
			private const int WM_KEYDOWN = 0x0100;
			private const int WM_MOUSEMOVE = 0x0200;
			private const int WM_MOUSEWHEEL = 0x020A;
			private const int WM_SYSKEYDOWN = 0x0104;
			private const int WM_MOUSELEAVE = 0x02A3;
			private const int WM_NCMOUSEMOVE = 0x00A0;
			
			// The short delay before generating the tooltip, this helps
			// to prevent flaky tooltips as the mouse moves.
			// 
			private const int MouseMessageDelay = 50;

			private static RoleMessageFilter instance;
			private ToolTip tooltip;
			private bool enabled;

			// Cached items to avoid running the query again every MouseMove message.
			private Rectangle lastScreenRect;
			private Type lastElementType;
			private Hashtable roleKeyTable;
			private StringBuilder toolTipBuilder;
			private string lastComponentRoleName;
			private ArrayList lastElementList;
			private ArrayList tempElementList;

			// Cached items for storing the results of the role selection query delegate.
			private ComponentRoleFilterState lastSelectionFilterState;
			private bool lastSelectionDisplayUI;
			private WeakReference lastSelectionControl;
			private WeakReference lastSelectionComponentRole;

			// Cached items for storing the result of the query component role event delegate.
			private WeakReference lastQueryComponentRole;
			private WeakReference lastComponentRoleControl;

			// Control used to add a short delay when processing mouse messages.
			private Timer timer;
			private Message lastMouseMessage;
			private WeakReference lastMouseControlRef;

			// Prevent clearing of the role cache while the tooltip is being recreated
			// and shown, since that process may re-enter the cache clearing logic.
			private bool preventRoleCacheClear = false;

			// Editor to display formatted text in the filter tooltips.
			private FormattedLinkEditor linkEditor;
			private string linkToolTipText;
			private RoleSelectionEditorOwner editorOwner;

			#endregion Member Variables
			
			#region Constructor
			
			private RoleMessageFilter()
			{
				this.roleKeyTable = new Hashtable();
				this.toolTipBuilder = new StringBuilder();
				this.tempElementList = new ArrayList();
				this.lastElementList = new ArrayList();
			}
			
			#endregion Constructor

			#region Properties
			
			#region Static

			/// <summary>
			/// The lock makes creation happen once across threads. Every later access still takes
			/// the lock.
			/// </summary>
			internal static RoleMessageFilter Instance
			{
				get
				{
					lock (typeof(RoleMessageFilter))
					{
						if (RoleMessageFilter.instance == null)
							RoleMessageFilter.instance = new RoleMessageFilter();
					}

					return instance;
				}
			}
			
			#endregion Static

			#region Instance
			
			internal bool Enabled
			{
				get
				{
					return this.enabled;
				}
				// Turning it off removes the filter before disposing, so no further message can
				// reach a half-torn-down instance.
				set
				{
					if (this.Enabled != value)
					{
						this.enabled = value;
						if (value)
						{
							// The editor and owner exist only while enabled. The owner's callbacks
							// read linkEditor and the tooltip, so they are created together.
							this.linkEditor = new FormattedLinkEditor(false);
							this.linkEditor.TreatValueAs = FormattedLinkLabel.TreatValueAs.FormattedText;
							this.editorOwner = new RoleSelectionEditorOwner(this);

							// Since all mouse and keyboard input is processed
							// by the pre filter message filter we can use it
							// directly on this message filter instance and 
							// avoid the creation of a new one simply to
							// detect activity on the form.
							// 
							Utilities.AddPreFilterMessageFilter(this);
						}
						else
						{
							Utilities.RemovePreFilterMessageFilter(this);
							this.DisposeToolTip();
							
							if (this.linkEditor != null)
							{
								this.linkEditor.Dispose();
								this.linkEditor = null;
							}
							this.editorOwner = null;
						}
					}
				}
			}
			
			#endregion Instance
			
			#endregion Properties
			
			#region Methods

			#region Internal

			/// <summary>
			/// A null role is cached too. Its weak reference reports not alive, so the next call
			/// asks the host again.
			/// </summary>
			internal ComponentRole QueryComponentRole(Control control)
			{
				// Cache the component role to avoid notifying the application
				// everytime the mouse moves. This is highly unlikely to change
				// at any time during the initial display, however it is not a 
				// guarantee that the cache will be valid immediately after the
				// initial show is displayed. In that event the next mouse turn
				// also prevents the rebuilding of the tooltip. 
				// 
				if (this.lastComponentRoleControl != null && this.lastComponentRoleControl.IsAlive &&
					this.lastComponentRoleControl.Target == control &&
					this.lastQueryComponentRole != null && this.lastQueryComponentRole.IsAlive)
				{
					ComponentRole componentRole = lastQueryComponentRole.Target as ComponentRole;
					
					// A disposed role is never returned from the cache, even if it is still
					// reachable.
					if (componentRole != null && componentRole.Disposed == false)
						return componentRole;
				}
				
				// Get a fresh copy of the component role.
				// 
				QueryComponentRoleEventArgs args = new QueryComponentRoleEventArgs(control);

				// Copied to a local so a concurrent remove cannot null the field between the check
				// and the call.
				QueryComponentRoleEventHandler eventHandler = RoleSelectionUI.queryComponentRoleDelegate;
				if (eventHandler != null)
					eventHandler(null, args);
					
				this.lastComponentRoleControl = new WeakReference(control);
				this.lastQueryComponentRole = new WeakReference(args.ComponentRole);
				
				return (ComponentRole)args.ComponentRole;
			}

			#endregion Internal
			
			#region Private 

			/// <summary>
			/// Also stores the host's FilterState in lastSelectionFilterState, which the tooltip
			/// colours and text read later. On a cache hit that field keeps the earlier value.
			/// </summary>
			private bool GetRoleSelectionState(Control control, ComponentRole componentRole)
			{
				// Since this method is calleed on every mouse move event the
				// last known result is cached to avoid the constant calls to
				// the role selection event which is just wasteful. This method
				// will only have to perform the query once to display the UI.
				// 
				if (this.lastSelectionControl != null && this.lastSelectionControl.IsAlive &&
					this.lastSelectionControl.Target == control &&
					this.lastSelectionComponentRole != null && this.lastSelectionComponentRole.IsAlive &&
					this.lastSelectionComponentRole.Target == componentRole)
				{
					return lastSelectionDisplayUI;
				}
				
				QueryDisplayRoleUIEventArgs args = new QueryDisplayRoleUIEventArgs(control, componentRole);
				QueryDisplayRoleUIEventHandler eventHandler = RoleSelectionUI.queryDisplayRoleUIDelegate;
				
				if (eventHandler != null)
					eventHandler(null, args);
				
				// Update the known last results (cache).
				// 
				this.lastSelectionControl = new WeakReference(control);
				this.lastSelectionFilterState = args.FilterState;
				this.lastSelectionDisplayUI = args.CanDisplaySelectionUI;
				this.lastSelectionComponentRole = new WeakReference(componentRole);
				
				return lastSelectionDisplayUI;
			}
			
			private ToolTip CreateToolTip(Control owningControl)
			{
				// Bound to the control under the pointer. A different control later forces a new
				// tooltip.
				this.tooltip = new ToolTip(owningControl);
				this.tooltip.DisplayStyle = ToolTipDisplayStyle.BalloonTip;
				this.tooltip.AutoPopDelay = 0;
				this.tooltip.BottomMargin = 6;
				// Equal margins on all sides keep the text clear of the balloon edge.
				this.tooltip.TopMargin = 6;
				this.tooltip.LeftMargin = 6;
				this.tooltip.RightMargin = 6;

				// AppStyling is disabled on the role selection tooltip so its
				// appearance is driven solely by the appearance callback.
				// 
				this.tooltip.UseAppStyling = false;

				// One tab stop 25 units in lines up the text after a tab in each role line.
				this.tooltip.StringFormat.SetTabStops(0f, new float[] { 25 });

				this.tooltip.AppearanceResolutionCallback = new Infragistics.Win.UltraWinToolTip.ResolveToolTipAppearanceCallback(this.ResolveToolTipAppearance);
				// Hooked so the tooltip is disposed together with the control it is attached to.
				owningControl.Disposed += new EventHandler(this.OnToolTipControlDisposed);
				
				return tooltip;
			}
			
			/// <summary>
			/// Must run on the tooltip control's thread. The cross-thread call returns at once
			/// because the invoked call does the whole job.
			/// </summary>
			private void DisposeToolTip()
			{
				if (this.tooltip != null)
				{
					if (this.tooltip.Control != null && this.tooltip.Control.InvokeRequired)
					{
						this.tooltip.Control.Invoke(new MethodInvoker(this.DisposeToolTip));
						return;
					}

					// Clear the tooltip reference first, since the code may have re-entrancy
					// with the cleanup we should prohibit the method from doing the same
					// thing more than once.
					// 
					ToolTip old = this.tooltip;
					// Nulled before anything else, so a re-entrant call through the Disposed
					// handler or ClearRoleCache finds no tooltip and does nothing.
					this.tooltip = null;
					// Unhooks first, so disposing the tooltip cannot raise
					// OnToolTipControlDisposed back into this method.
					old.OwningControl.Disposed -= new EventHandler(this.OnToolTipControlDisposed);

					// Clearing the role cache last will prevent the instance data
					// from reference the tooltip afterwards since it is invalid.
					// 
					this.ClearRoleCache();

					// Disposed last, after the field and the cache no longer refer to it.
					old.Dispose();
				}
			}
			
			private void ResolveToolTipAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProperties, Control control)
			{
				// Every state other than NotAffectedByCurrentStyleSet gets the grey palette.
				bool filtered = lastSelectionFilterState != ComponentRoleFilterState.NotAffectedByCurrentStyleSet;
				
				// BackColor
				if (0 != ((int)AppearancePropFlags.BackColor & (int)requestedProperties))
				{
					appearanceData.BackColor = filtered ? Color.FromArgb(253, 253, 253) : 
						Color.FromArgb(253, 251, 251);

					requestedProperties ^= AppearancePropFlags.BackColor;
				}
				
				// BackColor2
				if (0 != ((int)AppearancePropFlags.BackColor2 & (int)requestedProperties))
				{
					appearanceData.BackColor2 = filtered ? Color.FromArgb(235, 235, 235) : 
						Color.FromArgb(212, 147, 147);

					requestedProperties ^= AppearancePropFlags.BackColor2;
				}
				
				// BackGradientStyle
				if (0 != ((int)AppearancePropFlags.BackGradientStyle & (int)requestedProperties))
				{
					appearanceData.BackGradientStyle = GradientStyle.Vertical;
					requestedProperties ^= AppearancePropFlags.BackGradientStyle;
				}
				
				// BorderColor
				if (0 != ((int)AppearancePropFlags.BorderColor & (int)requestedProperties))
				{
					appearanceData.BorderColor = filtered ? Color.DarkGray : Color.FromArgb(153, 0, 0);
					requestedProperties ^= AppearancePropFlags.BorderColor;
				}

				// FontName
				if (0 != ((int)AppearancePropFlags.FontName & (int)requestedProperties))
				{
					appearanceData.FontData.Name = "Trebuchet MS";
					requestedProperties ^= AppearancePropFlags.FontName;
				}

				// FontSize
				if (0 != ((int)AppearancePropFlags.FontSize & (int)requestedProperties))
				{
					appearanceData.FontData.SizeInPoints = 8.25f;
					requestedProperties ^= AppearancePropFlags.FontSize;
				}
			}
			
			/// <summary>
			/// Depth-first collection of every element under the point that has a UIRole, in
			/// parent-before-child order. The top level honours the ignoreClipping argument, but
			/// children always ignore clipping.
			/// </summary>
			private static void RoleElementsFromPoint(UIElement element, Point pt, bool ignoreClipping, ArrayList list)
			{
				if (element == null)
					return;
				
				// Using IgnoreClipping is a bit of a cluge, however allowing the client
				// area clipping to occur leaves the button UIElements and therefore the
				// only component roles that need to be visible to the user almost always
				// clipped giving the impression that no component roles are defined for
				// the current mouse position. 
				// 
				if (false == element.PointInElement(pt, false, ignoreClipping))
					return;

				if (element.UIRole != null)
					list.Add(element);
				
				if (element.HasChildElements)
				{
					for (int i = 0, count = element.ChildElements.Count; i < count; i++)
						RoleElementsFromPoint(element.ChildElements[i], pt, true, list);
				}
			}
			
			/// <summary>
			/// Compares by reference and in order. The same elements in a different order count as
			/// different.
			/// </summary>
			private static bool HasSameElements(ArrayList list1, ArrayList list2)
			{
				if (list1.Count != list2.Count)
					return false;
					
				for (int i = 0, list1Count = list1.Count; i < list1Count; i++)
				{
					if (list1[i] != list2[i])
						return false;
				}

				return true;
			}
			
			/// <summary>
			/// Does nothing if a timer already exists, so callers stop it first to restart the
			/// delay.
			/// </summary>
			private void StartMouseTimer()
			{
				if (this.timer == null)
				{
					this.timer = Utilities.CreateTimer();
					this.timer.Tick += new EventHandler(this.OnMouseMessageTick);
					this.timer.Interval = RoleMessageFilter.MouseMessageDelay;
					// The interval is 50 ms, so a pause in movement of at least that long triggers
					// processing.
					this.timer.Enabled = true;
				}
			}
			
			private void StopMouseTimer()
			{
				if (this.timer != null)
				{
					Timer timerLocal = timer;
					this.timer = null;
					timerLocal.Tick -= new EventHandler(this.OnMouseMessageTick);
					// Disabled before Dispose so no further Tick is raised on the released timer.
					timerLocal.Enabled = false;
					timerLocal.Dispose();
				}
			}
			
			/// <summary>
			/// Clears only the tooltip data. The weak control and role caches are reset separately
			/// by ClearControlReferences.
			/// </summary>
			private void ClearRoleCache()
			{
				if (this.preventRoleCacheClear == true)
					return;

				this.lastScreenRect = Rectangle.Empty;
				this.lastElementType = null;
				this.roleKeyTable.Clear();
				this.lastComponentRoleName = null;
			}
			
			private void ClearControlReferences()
			{
				// Dropping these forces both host queries to run again on the next hover.
				this.lastSelectionControl = null;
				this.lastSelectionComponentRole = null;

				this.lastQueryComponentRole = null;
				this.lastComponentRoleControl = null;
			}
			
			/// <summary>
			/// Also cancels any pending delayed mouse message, so a tick cannot reopen the tooltip
			/// after a hide.
			/// </summary>
			private void HideToolTip()
			{
				if (this.tooltip != null)
				{
					if (this.tooltip.Control != null && this.tooltip.Control.InvokeRequired)
					{
						// Marshalled like DisposeToolTip, but the timer and caches below are still
						// cleared on this thread.
						this.tooltip.Control.Invoke(new MethodInvoker(this.HideToolTip));
					}
					else
					{
						this.tooltip.Hide();
					}
				}
				
				// Stopping the timer here means a mouse leave also cancels any delayed message.
				this.StopMouseTimer();
				this.lastMouseControlRef = null;
				this.ClearRoleCache();
			}
			
			private bool ProcessMouseMessage(Control ctrl, Message m)
			{
				// If the control is on another thread then the message has to be
				// processed on the control's own thread to avoid a cross thread
				// exception, so the method is invoked on the control.
				// 
				if (ctrl.InvokeRequired)
				{
					// Invoke blocks until the control's thread has processed the point, so the
					// returned bool is that thread's result.
					return (bool)ctrl.Invoke(new MessageCallback(this.ProcessMouseMessage), new object[] { ctrl, m });
				}

				Point pt = new Point(Utilities.GetXLParam(m.LParam), Utilities.GetYLParam(m.LParam));

				// In cases such as Windows Forms tabs, converting the 
				// messages directly to client messages is the easiest solution.
				// 
				if ((m.Msg == WM_NCMOUSEMOVE || m.Msg == WM_MOUSEWHEEL) && ctrl.IsHandleCreated)
					pt = ctrl.PointToClient(pt);
				
				return this.ProcessMouseOverElement(pt, ctrl);
			}
			
			private bool ProcessMouseOverElement(Point clientPt, Control control)
			{
				// Get the main UIElement of the control, this will allow the traversal of
				// the elements to occur on any IUltraControlElement in addition to
				// Control types that merely support AppStyling.
				// 
				ControlUIElementBase uce = control is IUltraControlElement ? ((IUltraControlElement)control).MainUIElement : null;
				
				// Handle the special case of embedded editors, we need to get the editor's
				// owner in the case of embedded editors since the owners will often support 
				// AppStyling and the editors will not.
				// 
				if (control is IEmbeddedControl && ((IEmbeddedControl)control).OwningElement != null)
				{
					uce = ((IEmbeddedControl)control).OwningElement.ControlElement;

					// Points move between controls through screen coordinates, because the
					// embedded control and its owner have different client origins.
					Point clientPtScreen = control.PointToScreen(clientPt);
					control = uce != null ? uce.Control : null;
					
					if (control == null)
					{
						// An embedded editor whose owner has no control cannot be mapped to client
						// coordinates, so the tooltip is hidden.
						this.HideToolTip();
						return false;
					}

					clientPt = control.PointToClient(clientPtScreen);
				}
				
				ComponentRole componentRole = null;
				
				// Get the component role for the given control. First check
				// the control element directly, then the control itself.
				// 
				if (uce != null)
				{
					componentRole = uce.ComponentRole;
				}
				else if (control is ISupportAppStyling)
				{
					componentRole = ((ISupportAppStyling)control).ComponentRole;
				}
				
				if (componentRole == null)
				{
					// Try to get a component role from the control explicitly.
					// 
					componentRole = this.QueryComponentRole(control);
					if (componentRole == null)
					{
						// If we have an embedded editor in a property grid or
						// an up/down control then get the component role from
						// the container control because the control passed
						// in probably doesn't have one.
						// 
						IContainerControl containerControl = control.GetContainerControl();

						if (containerControl is PropertyGrid || containerControl is UpDownBase)
						{
							// Same screen round trip as above. The point must be relative to the
							// container before the query uses the container as the control.
							clientPt = control.PointToScreen(clientPt);
							control = (containerControl as Control);
							clientPt = control.PointToClient(clientPt);
							componentRole = this.QueryComponentRole(control);
						}
					}
				}
				
				// A role that exists but is disabled hides the tooltip just as a missing role
				// does.
				if (componentRole == null || !componentRole.Enabled)
				{
					this.HideToolTip();
					return false;
				}

				// Determine if this control should display the role selection UI. We do this
				// after obtaining the component role so the items can be exported whether
				// or not the control yield the UI. Note: The decision itself is made by the
				// application through the QueryDisplayRoleUI event.
				// 
				bool displayUI = this.GetRoleSelectionState(control, componentRole);

				// Cache the filter state of the last query in a variable for later.
				// 
				ComponentRoleFilterState filterState = this.lastSelectionFilterState;

				// Exit if the control has disabled all role related items.
				// 
				if (!displayUI)
				{
					this.HideToolTip();
					return false;
				}

				// Get all of the elements at the specified point. Sometimes the primary
				// UIElement is not ideal because of how it is drawn, for example the Flat
				// style implicitly activates its child ButtonUIElements so that the child
				// element behavior is driven by a parent element. In these cases it is still
				// desirable to highlight the child element if it has a UIRole set on it, so
				// it is necessary to handle UIElement compounding. Note: Just handling the
				// last element is optimal for common cases to avoid creating an overly
				// complex tooltip in the case of a compound element.
				// 
				ArrayList elementList = this.tempElementList;
				elementList.Clear();

				UIElement element = null;
				if (uce != null)
				{
					// The top-level element ignores clipping. Otherwise buttons at the edges would
					// be clipped out and no roles would show.
					RoleElementsFromPoint(uce, clientPt, true, elementList);
					
					if (elementList.Count == 0)
					{
						// An element tree with no roles under the point shows nothing.
						this.HideToolTip();
						return false;
					}

					// Use the last known valid element for optimal display. 
					// 
					element = (UIElement)elementList[elementList.Count - 1];
				}
				
				// Get the rectangle of the client element converted to window coordinates. Note
				// that we need to ignore the clipping rect in cases such as the Flat and Office2003
				// border styles.  
				// 
				Rectangle elementRect = element != null ? control.RectangleToScreen(element.ClipRect) : 
					control.RectangleToScreen(control.ClientRectangle);

				// Get the type of the element we have now.
				// 
				Type elementType = element != null ? element.GetType() : control.GetType();
				
				// Check to see if we are hovering over the same object, if so exit since the tooltip is already displayed.
				if (this.tooltip != null && this.tooltip.IsVisible && elementType == this.lastElementType && 
					elementRect == this.lastScreenRect && HasSameElements(elementList, this.lastElementList))
				{
					return false;
				}
				
				// Swaps the two lists so nothing is allocated on each move. The list just filled
				// becomes lastElementList for the next HasSameElements check, and the old one is
				// reused as scratch space.
				this.tempElementList = this.lastElementList;
				this.lastElementList = elementList;

				// Clear the cache here, only after we are sure it is going to be used. 
				// 
				this.ClearRoleCache();
				
				// Clear any previous data from the string builder.
				// 
				this.toolTipBuilder.Length = 0;
				// Set after ClearRoleCache, so a key press reports the component role this tooltip
				// was built for.
				this.lastComponentRoleName = componentRole.Name;
				
				bool filtered = filterState == ComponentRoleFilterState.NotAffectedByCurrentStyleSet;
				string componentRoleName = componentRole.Name;

				// Populate the component role tooltip. 
				// 
				if (!filtered)
				{
					this.toolTipBuilder.Append(SR.GetString("RoleToolTipHeader"));
				}
				else
				{
					this.toolTipBuilder.Append(SR.GetString("RoleToolTipHeaderFiltered"));
				}

				string roleTemplate = !filtered ? SR.GetString("RoleToolTipTemplate") : SR.GetString("RoleToolTipTemplateFiltered");

				toolTipBuilder.AppendFormat(roleTemplate, Keys.C, componentRoleName);
				// Hashtable.Add throws on a duplicate key. This is safe only because
				// ClearRoleCache has just emptied roleKeyTable, and preventRoleCacheClear is false
				// outside the try block below.
				roleKeyTable.Add(Keys.C, RoleSelectionAction.SelectComponentRole);

				// Look for component role members.
				// 
				int componentRoleMemberIndex = 0;
				string previousRoleName = null;
				// Walks from the end of the list, so the deepest element comes first and gets key
				// 1.
				for (int i = elementList.Count - 1; i >= 0; i--)
				{
					element = (UIElement)elementList[i];
					UIRole role = element.UIRole;

					if (role == null)
						continue;

					// Two role elements may share the same role, don't add it twice since it will confuse the user.
					//
					if (StyleUtilities.AreEqual(previousRoleName, role.Name))
						continue;

					previousRoleName = role.Name;

					if (componentRoleMemberIndex == 0)
						toolTipBuilder.Append(SR.GetString("RoleToolTipPreItemSpacing"));
					else
						toolTipBuilder.Append(SR.GetString("RoleToolTipInterItemSpacing"));
					componentRoleMemberIndex++;

					string key;
					// Only members 1 to 9 get keys. For example, index 3 maps to Keys.D3 and
					// Keys.NumPad3, both holding the role name. The tenth member and later are
					// listed with a blank key and cannot be chosen from the keyboard.
					if (componentRoleMemberIndex < 10)
					{
						key = componentRoleMemberIndex.ToString();

						// Roles 1 - 9 can be selected with either the number keys
						// or the numeric keypad.
						// 
						Keys normalKey = (Keys)(Keys.D0 + componentRoleMemberIndex);
						roleKeyTable.Add(normalKey, role.Name);

						Keys numKey = (Keys)(Keys.NumPad0 + componentRoleMemberIndex);
						roleKeyTable.Add(numKey, role.Name);
					}
					else
					{
						key = " ";
					}

					string roleName = role.Name;

					toolTipBuilder.AppendFormat(roleTemplate, key, roleName);
				}

				// Component role filtering must be enabled for the component role filter instructions.
				// 
				if (filterState != ComponentRoleFilterState.NotAffectedByCurrentStyleSet)
				{
					this.toolTipBuilder.Append(SR.GetString("RoleToolTipComponentFilterHeader"));
					// F is listed only when the component can be filtered, so it is absent from
					// roleKeyTable otherwise.
					toolTipBuilder.AppendFormat(roleTemplate, Keys.F, componentRoleName);
					roleKeyTable.Add(Keys.F, RoleSelectionAction.FilterByComponentRole);
				}

				// DisposeToolTip below calls ClearRoleCache. That would empty roleKeyTable and
				// lastComponentRoleName, which were just filled for this tooltip. The flag blocks
				// that clear for the duration, and the old value is restored afterwards so nested
				// calls keep their own setting.
				bool originalPreventCacheClearValue = preventRoleCacheClear;
				try
				{
					// Must be set before DisposeToolTip or CreateToolTip run, because both can
					// re-enter the cache clearing logic.
					preventRoleCacheClear = true;

					// Dispose the tooltip if it does not match the owning control.
					//
					if (this.tooltip != null && this.tooltip.OwningControl != control)
						this.DisposeToolTip();

					// Create the tooltip if it does not exist.
					if (this.tooltip == null)
						this.tooltip = this.CreateToolTip(control);

					// Hidden before the new text is assigned. Show below then displays the rebuilt
					// content rather than updating a visible balloon.
					tooltip.Hide();
				}
				finally
				{
					preventRoleCacheClear = originalPreventCacheClearValue;
				}

				// Read by RoleSelectionEditorOwner.GetValue when the tooltip draws.
				this.linkToolTipText = this.toolTipBuilder.ToString();
				
				this.lastElementType = elementType;
				 
				this.lastScreenRect = elementRect;

				// Anchored at the element's top-right corner, with the element's bounds passed as
				// the area the tooltip relates to.
				Point pt = new Point(elementRect.Right, elementRect.Y);
				tooltip.Show(new Rectangle(pt, Size.Empty), true, true, true, elementRect, true, true, this.linkEditor, this.editorOwner, null);
				// Always false. The mouse message itself is never consumed.
				return false;
			}
			
			private void OnRoleSelected(object sender, RoleSelectedEventArgs e)
			{
				RoleSelectedEventHandler eventHandler = RoleSelectionUI.roleSelectedDelegate;

				if (eventHandler != null)
					eventHandler(sender, e);
			}
			
			private bool ProcessKeyDown(IntPtr hwnd, Keys key)
			{
				if (this.roleKeyTable.ContainsKey(key) == true)
				{
					string roleName;
					RoleSelectionAction roleAction;

					object keyVal = this.roleKeyTable[key];

					// A string value means a member role chosen by number key. Anything else is a
					// RoleSelectionAction stored for C or F, and then no role name is reported.
					if (keyVal is string)
					{
						roleName = (string)keyVal;
						roleAction = RoleSelectionAction.SelectRole;
					}
					else
					{
						roleAction = (RoleSelectionAction)keyVal;
						roleName = null;
					}

					// Taken from the cache built with the visible tooltip. If a hide has cleared
					// it, this is null.
					string oldComponentRoleName = this.lastComponentRoleName;

					ComponentRole componentRole = null;
					if (this.lastSelectionComponentRole != null && lastSelectionComponentRole.IsAlive)
						componentRole = lastSelectionComponentRole.Target as ComponentRole;

					// Notify the application.
					RoleSelectedEventArgs args = new RoleSelectedEventArgs(roleName, oldComponentRoleName, componentRole, roleAction);
					Control control = Control.FromHandle(hwnd);

					// Control.Invoke is synchronous. The host's RoleSelected handlers run on the
					// UI thread of the window that received the key, before the key is reported as
					// handled. If the handle maps to no control, the key is still swallowed but
					// nobody is notified.
					if (control != null)
						control.Invoke(new RoleSelectedEventHandler(this.OnRoleSelected), new object[] { null, args });

					// Reports the key as handled even when no control was found to notify.
					return true;
				}
				
				// Keys outside the table pass through to the application unchanged.
				return false;
			}

			/// <summary>
			/// Triggered only by the owning control passed to CreateToolTip.
			/// </summary>
			private void OnToolTipControlDisposed(object sender, EventArgs e)
			{
				// If the owning control is diposed we need to dispose the tooltip,
				// the owning control simply guarantees that the tooltip has a
				// valid bounds during InitializeToolTip.
				// 
				this.DisposeToolTip();
			}

			private void OnMouseMessageTick(object sender, EventArgs e)
			{
				Timer timer = sender as Timer;
				// Captured before StopMouseTimer nulls the field. A tick from a timer that was
				// already replaced or stopped is ignored.
				bool ourTimer = sender == this.timer;

				// Stopping first makes the timer one-shot, since processing may take longer than
				// the interval.
				this.StopMouseTimer();

				if (ourTimer)
				{
					Control control = ((this.lastMouseControlRef != null) && lastMouseControlRef.IsAlive) ? (lastMouseControlRef.Target as Control) : null;
					this.lastMouseControlRef = null;
					
					// The control may have been disposed during the 50 ms delay. The weak
					// reference also lets it be collected.
					if (control != null && control.Disposing == false && control.IsDisposed == false)
					{
						this.ProcessMouseMessage(control, this.lastMouseMessage);
					}
				}
			}

			private void DelayProcessMouseMessage(Control control, Message msg)
			{
				// If the message is identical to the last delayed message
				// then do not serialize the message again.
				// 
				if (this.lastMouseMessage.Equals(msg))
					return;

				// Stop any previous mouse message handling since it is now irrelevant.
				// 
				this.StopMouseTimer();

				// Start the mouse timer.
				// 
				this.StartMouseTimer();

				// Serialize the parameters for the delayed mouse message.
				// 
				this.lastMouseControlRef = new WeakReference(control);
				// Stored after the timer starts. The tick cannot fire before this line on the same
				// thread.
				this.lastMouseMessage = msg;
			}

			#endregion Private
			
			#region IMessageFilter
			
			/// <summary>
			/// Runs for every message in the application while enabled. Only key-down messages can
			/// be consumed; mouse messages always fall through, so the host's controls still see
			/// them.
			/// </summary>
			bool IMessageFilter.PreFilterMessage(ref Message m)
			{
				if (this.enabled)
				{
					// Process key messages to support keyboard selection of component roles.
					//
					if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
					{
						// For key-down messages WParam holds the virtual key code. It maps
						// straight onto Keys with no modifier bits, so Ctrl+1 looks up the same
						// entry as 1.
						Keys key = (Keys)((IntPtr)m.WParam).ToInt32();
						// Returning true swallows the key only when it is in roleKeyTable.
						// Unlisted keys still reach the focused control.
						return this.ProcessKeyDown(m.HWnd, key);
					}
					
					switch (m.Msg)
					{
						case WM_MOUSEMOVE:
						case WM_NCMOUSEMOVE:
						// Wheel scrolling can move content under a still pointer, so it also
						// schedules a recheck.
						case WM_MOUSEWHEEL:
							// Make sure control is created.
							Control control = Control.FromChildHandle(m.HWnd);
							
							// This basic error trapping is necessary to prevent the exception that is
							// caused by the spinbuttons focus grabbing mechanism not properly returning
							// null when the process mouse methods is invoked.
							// 
							if (control == null)
								break;
							
							this.DelayProcessMouseMessage(control, m);
							break;
						
						// Hides and forgets the last control, so nothing stale survives until the
						// next move.
						case WM_MOUSELEAVE:
							this.HideToolTip();
							// After the pointer leaves, the next hover queries the host again,
							// even over the same control.
							this.ClearControlReferences();
							
							// Emptying both lists makes the next HasSameElements comparison fail,
							// so the tooltip is rebuilt.
							this.lastElementList.Clear();
							this.tempElementList.Clear();
							break;
					}
				}
				
				// The message is not handled.
				// 
				return false;
			}
			
			#endregion IMessageFilter 
			
			#endregion Methods
		}

		#endregion RoleMessageFilter Class

		#region Delegate / Method / Member Search
		/// <summary>
		/// Backing fields for the static events. Hosts assign them only through the locked add and
		/// remove accessors.
		/// </summary>
		private static RoleSelectedEventHandler roleSelectedDelegate = null;
		#endregion Delegate / Method / Member Search

		#region Delegate / Method / Member Search
		private static QueryDisplayRoleUIEventHandler queryDisplayRoleUIDelegate = null;
		#endregion Delegate / Method / Member Search

		#region Delegate / Method / Member Search
		private static QueryComponentRoleEventHandler queryComponentRoleDelegate = null;
		#endregion Delegate / Method / Member Search

	}

	#endregion RoleSelectionUI Class
}
