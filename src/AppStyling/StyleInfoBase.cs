/*
 * Abstract base for disposable style objects: each subclass reports whether it has anything to
 * write for a set of library categories, and writes itself under a given name.
 */
using System.Windows.Forms;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling
{
    #region StyleInfoBase
    internal abstract class StyleInfoBase : DisposableObject
    {
        #region ShouldSerialize

        /// <summary>
        /// Asks the category-filtered overload with all categories, so the result is true if
        /// anything at all would be written.
        /// </summary>
        internal bool ShouldSerialize()
        {
            return ShouldSerialize(StyleLibraryCategories.All);
        }


        protected internal abstract bool ShouldSerialize( StyleLibraryCategories categories );
        #endregion //ShouldSerialize

        #region Save

        protected internal abstract void Save( StyleSaveInfo saveInfo, string name );
        #endregion //Save
    }
    #endregion //StyleInfoBase
}
