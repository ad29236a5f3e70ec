using System;
using System.Collections.Generic;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Provides information about a component role.
	/// </summary>
	public class ComponentRoleInfo
	{
		#region Private Members

        private ComponentRoleDefinition componentDef;
        private RoleNodeCollection relatedNodes;
        private SharedObjectInfoCollection sharedObjects;

		#endregion // Private Members

		#region Constructor

        internal ComponentRoleInfo(ComponentRoleDefinition componentDefinition)
        {
            // The definition is required because Name and Type read through it on every access.
            if (componentDefinition == null)
                throw new ArgumentNullException();

            this.componentDef = componentDefinition;
            // Both collections start empty and are exposed as the same instances, so callers fill
            // them in place.
            relatedNodes = new RoleNodeCollection();
            sharedObjects = new SharedObjectInfoCollection();
        }

		#endregion // Constructor

		#region Public Instance Properties

        /// <summary>
        /// Gets the name associated with the component role.
        /// </summary>
        public string Name
        {
            get { return this.componentDef.Name; }
        }

        /// <summary>
        /// Gets the type of component associated with the role.
        /// </summary>
        public Type Type
        {
            get { return this.componentDef.ComponentType; }
        }

        /// <summary>
        /// Gets the related component roles information
        /// </summary>
        public RoleNodeCollection RelatedRoles
        {
            get { return relatedNodes; }
        }

        /// <summary>
        /// Gets a collection of objects that are shared by different roles.
        /// </summary>
        public SharedObjectInfoCollection SharedObjects
        {
            get { return this.sharedObjects; }
        }
		#endregion //Public Instance Properties

        #region Methods

        /// <summary>
        /// Determines if a component property is supported.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public bool IsPropertySupported(SupportedComponentProperties property)
        {
            // A flags check: true only when every bit set in property is also set in
            // SupportedProperties, so a combined value needs all of its flags supported. Zero
            // always returns true.
            return (property == (this.componentDef.SupportedProperties & property));
        }

        #endregion // Methods
	}

    /// <summary>
    /// Represents a collection of ComponentRoleInfo instances.
    /// </summary>
    public class ComponentRoleInfoCollection : Infragistics.Shared.DisposableObjectCollectionBase
    {
        #region Constructor

        internal ComponentRoleInfoCollection()
        {
        }

        #endregion // Constructor

        #region Base Class Overrides

        /// <summary>
        /// Gets the initial capacity of the collection.
        /// </summary>
        protected override int InitialCapacity { get { return 10; } }

        /// <summary>
        /// This collection is readonly.
        /// </summary>
        public override bool IsReadOnly { get { return true; } }

        #endregion // Base Class Overrides

        #region Public Properties

        /// <summary>
        /// Gets the ComponentRoleInfo instance for the specified index.
        /// </summary>
        public ComponentRoleInfo this[int index]
        {
            get { return this.GetItem(index) as ComponentRoleInfo; }
        }

        /// <summary>
        /// Gets the ComponentRoleInfo instance with the specified name.
        /// </summary>
        public ComponentRoleInfo this[string name]
        {
            get 
            {
                for (int i = 0; i < this.Count; i++)
                {
                    // A linear search that returns the first match; with duplicate names later
                    // entries are never found. Returns null when nothing matches.
                    if (StyleUtilities.AreEqual(this[i].Name, name))
                        return this[i];
                }
                return null; 
            }
        }
        #endregion // Public Properties

        #region Internal Methods

        /// <summary>
        /// Add is internal, so only this assembly can fill a collection reported as read-only.
        /// </summary>
        internal int Add(ComponentRoleInfo role)
        {
            return this.List.Add(role);
        }

        /// <summary>
        /// Sorts the members of the collection.
        /// </summary>
        internal void Sort()
        {
            this.List.Sort(new ItemComparer());
        }

        #endregion // Internal Method

        #region Item Comparer

        private class ItemComparer : System.Collections.IComparer
        {
		    #region IComparer Members

            public int Compare(object x, object y)
            {
                ComponentRoleInfo infoX = x as ComponentRoleInfo;
                ComponentRoleInfo infoY = y as ComponentRoleInfo;

                // An ordinal comparison is not used; String.Compare uses the current culture, so
                // the sort order can vary by culture. Items that are not ComponentRoleInfo would
                // throw here.
                return String.Compare(infoX.Name, infoY.Name);
            }

		    #endregion		
        }

        #endregion

    }
}
