namespace Infragistics.Win
{
	/// <summary>
	/// How text that does not fit is trimmed.
	/// </summary>
	public enum TextTrimming
	{
		/// <summary>Taken from the resolved appearance.</summary>
		Default,
		/// <summary>Not trimmed.</summary>
		None,
		/// <summary>At a character.</summary>
		Character,
		/// <summary>At a word.</summary>
		Word,
		/// <summary>At a character, with an ellipsis.</summary>
		EllipsisCharacter,
		/// <summary>At a word, with an ellipsis.</summary>
		EllipsisWord,
		/// <summary>Not trimmed; only whole lines are shown.</summary>
		NoneWithLineLimit,
		/// <summary>At a character; only whole lines are shown.</summary>
		CharacterWithLineLimit,
		/// <summary>At a word; only whole lines are shown.</summary>
		WordWithLineLimit,
		/// <summary>At a character, with an ellipsis; only whole lines are shown.</summary>
		EllipsisCharacterWithLineLimit,
		/// <summary>At a word, with an ellipsis; only whole lines are shown.</summary>
		EllipsisWordWithLineLimit,
	}
}
