namespace Infragistics.Win.UltraWinSpellChecker
{
	using System;
	using System.ComponentModel;
    using System.Windows.Forms;

	/// <summary>
	/// Type converter for the UltraSpellChecker.
	/// </summary>
	public class IUltraSpellCheckerConverter : ReferenceConverter
	{
		/// <summary>
		/// Initializes an instance of the <see cref="IUltraSpellCheckerConverter"/> type.
		/// </summary>
        public IUltraSpellCheckerConverter() : base(typeof(IUltraSpellChecker))
		{
		}
	}

}	
