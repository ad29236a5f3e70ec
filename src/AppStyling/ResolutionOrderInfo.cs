/*
 * Value type turning a ResolutionOrder into three settable flags: use style before control info,
 * use control info, use style after. ApplicationOnly sets only style-before;
 * ControlThenApplication sets control and style-after; ControlOnly sets control only; None sets
 * nothing. Default and any unrecognized value set style-before and control. A default-constructed
 * instance has every flag false, the same as None.
 */
namespace Infragistics.Win.AppStyling
{
    public struct ResolutionOrderInfo
    {
        #region Member Variables

        private bool useStyleBefore;
        private bool useStyleAfter;
        private bool useControlInfo;

        #endregion Member Variables

        #region Constructor

        public ResolutionOrderInfo(ResolutionOrder order)
        {
            switch (order)
            {
                case ResolutionOrder.ApplicationOnly:
                    this.useStyleBefore = true;

                    this.useControlInfo =
                    this.useStyleAfter  = false;
                    break;

                case ResolutionOrder.ControlThenApplication:

                    this.useStyleAfter =
                    this.useControlInfo = true;
                    this.useStyleBefore = false;

                    break;

                case ResolutionOrder.ControlOnly:
                    this.useStyleBefore =
                    this.useStyleAfter  = false;
                    this.useControlInfo = 
                                   true;
                    break;

                case ResolutionOrder.None:
                    this.useControlInfo =
                    this.useStyleBefore =
                    this.useStyleAfter  = false;
                    break;

                // Unrecognized enum values fall through to the same flags as Default: style
                // before, then control information.
                case ResolutionOrder.Default:
                default:

                    this.useStyleBefore =
                    this.useControlInfo =
                                   true;
                    this.useStyleAfter  = false;
                    break;
            }
        }

        #endregion Constructor

        #region UseStyleBefore

        public bool UseStyleBefore
        {
            get { return this.useStyleBefore; }
            set { this.useStyleBefore = value; }
        }

        #endregion UseStyleBefore

        #region UseStyleAfter

        public bool UseStyleAfter
        {
            get { return this.useStyleAfter; }
            set { this.useStyleAfter = value; }
        }

        #endregion UseStyleAfter

        #region UseControlInfo

        public bool UseControlInfo
        {
            get { return this.useControlInfo; }
            set { this.useControlInfo = value; }
        }

        #endregion UseControlInfo

        #region Internal Members

        /// <summary>
        /// Shared value returned for a null ComponentRole; since the type is a struct, callers get
        /// a copy, and setting flags on it leaves this field unchanged.
        /// </summary>
        internal static readonly ResolutionOrderInfo ControlOnly = new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

        #endregion Internal Members
    }
}
