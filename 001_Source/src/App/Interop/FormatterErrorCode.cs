namespace App.Interop
{
	/// <summary>
	/// Identifies the error a <see cref="FormatterException"/> reports.
	/// </summary>
	public enum FormatterErrorCode
	{
		None,
		GenericType,
		MissingAttribute,
		MissingElement,
		VersionNotSupported,
		NoKey,
		MissingReferencedObject,
		TypeNotSerializable,
		ObjectExists,
		NestedError,
		BindFailed,
		MissingSerializationConstructor,
		SurrogateTypeNotRegistered,
		TypeExists,
		InvalidTypeId,
		UnknownMember,
		TypeNotResolved,
	}
}
