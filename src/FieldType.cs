namespace SOLLELIX
{
	/// <summary>
	/// What a txtForm overlay accepts.
	/// </summary>
	internal enum FieldType
	{
		Text,		//non-blank, no commas
		Bounded,	//integer 10..10000
		Adequate,	//real spacing of at least 1 mm
		Float,		//any real
		NonZero		//real other than 0
	}
}
