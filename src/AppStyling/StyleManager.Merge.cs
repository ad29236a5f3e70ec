namespace Infragistics.Win.AppStyling
{
	public partial class StyleManager
	{
		/// <summary>
		/// Merges the style of a role in a style set into one style holding the given states and
		/// role properties. The style set comes first, then its basedOn sets; within each set the
		/// role comes first, then its parent roles; within each role a state's own values come
		/// before those of the resources it uses. Which of these are taken in is set by the
		/// categories.
		/// </summary>
		private static StyleInfo CreateMergedStyleInfo( string roleName, StyleSetInfo styleSet, RoleState states, StyleProperty props, StyleMergeCategories categories )
		{
			StyleInfo result = new StyleInfo( styleSet );
			StyleUtilities.IterateBitArrayHelper( (long)states, result, new BitArrayIteratorCallback( AddState ) );

			bool basedOn = 0 != ( categories & StyleMergeCategories.BasedOnStyleSets );
			bool descendants = 0 != ( categories & StyleMergeCategories.Descendants );
			StyleLibraryInfo library = 0 != ( categories & StyleMergeCategories.Resources ) && null != styleSet ? styleSet.Owner : null;

			for ( StyleSetInfo set = styleSet; null != set; set = basedOn ? set.GetBasedOnStyleSet() : null )
			{
				for ( string role = roleName; null != role; role = descendants ? GetParentRole( role ) : null )
				{
					StyleInfo info = set.GetStyle( role );

					if ( null == info || info.IsEmpty )
						continue;

					foreach ( StyleProperty property in new StyleProperty[] { StyleProperty.BorderStyle, StyleProperty.ButtonStyle } )
					{
						if ( 0 != ( props & property ) && 0 == ( result.PropertyFlags & property ) && 0 != ( info.PropertyFlags & property ) )
							result.Add( property, info.GetPropertyValue( property, false ) );
					}

					for ( long bit = 1; 0 != bit && bit <= (long)states; bit <<= 1 )
					{
						StateInfo source = 0 != ( (long)states & bit ) ? info.GetState( (RoleState)bit ) : null;

						if ( null != source )
							result.GetState( (RoleState)bit ).Merge( source, library );
					}
				}
			}

			return result;
		}

		private static void AddState( long bit, object context )
		{
			( (StyleInfo)context ).Add( (RoleState)bit );
		}
	}
}
