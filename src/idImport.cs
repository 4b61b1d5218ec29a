namespace SOLLELIX
{
	/// <summary>
	/// Which rows of the import grid HatchInputForm loads into the project.
	/// </summary>
	internal enum idImport
	{
		Regardless,
		All,
		Selected,
		Matched,
		Unmatched,
		MatchedUsed,
		MatchedUnused
	}
}
