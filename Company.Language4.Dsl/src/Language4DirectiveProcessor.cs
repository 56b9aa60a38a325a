namespace Company.Language4
{
	/// <summary>
	/// A directive processor for the Language4 language.
	/// </summary>
	public sealed class Language4DirectiveProcessor : global::Company.Language4.Language4DirectiveProcessorBase
	{
	}
}
