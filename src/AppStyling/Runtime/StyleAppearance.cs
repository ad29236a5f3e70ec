/*
 * Appearance subclass built around an AppearanceInfo. The constructor stores the info and passes
 * the new appearance to its Initialize method. Key and Tag are overridden only to add
 * Browsable(false), which hides them from property browsers; both still read and write the base
 * values unchanged.
 */
using Infragistics.Shared;
using System.ComponentModel;
using Infragistics.Win.Design;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// A styled appearance that does not propogate information
    /// to the specified parent.
    /// </summary>
    internal class StyleAppearance : Appearance
    {
        #region Member Variables

        private AppearanceInfo info;

        #endregion Member Variables

        #region Constructor

        internal StyleAppearance(AppearanceInfo info)
        {
            this.info = info;
            // Initialize runs after the field is set, so the info is already in place if the
            // initialization reaches back through this appearance.
            this.info.Initialize(this);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Attribute-only override: the getter and setter defer to the base class.
        /// </summary>
        [Browsable(false)]
        public override string Key
        {
            get
            {
                return base.Key;
            }
            set
            {
                base.Key = value;
            }
        }

        [Browsable(false)]
        public override object Tag
        {
            get
            {
                return base.Tag;
            }
            set
            {
                base.Tag = value;
            }
        }

        #endregion Properties
    }
}
