namespace Ultima.ClassDescriptors
{
	/// <summary>
	/// Numbers are explicit and out of declaration order (LargeText is 9, Date is 10). Add new
	/// members with new numbers rather than renumbering.
	/// </summary>
	public enum PropertyTypes
	{
		Long = 1,
		Integer = 2,
		Text = 3,
		LargeText = 9,
		String = 4,
		DateTime = 5,
		Date = 10,
		Binary = 6,
		Decimal = 7,
		Boolean = 8,

		// Other names under which the metadata initializers use the values above, each mapped by
		// the CLR type of the property it describes.
		Int64 = Long, Scalar = Long, Number = Long, LongInteger = Long, Numeric = Long, BigInteger = Long,
		AutoIdentity = Long, Identificator = Long, Long_Not_Null = Long,
		Int32 = Integer, Int = Integer, INTEGER = Integer, Byte = Integer,
		Bool = Boolean, BOOLEAN = Boolean, FixedLengthString = Boolean,
		Blob = Binary, ByteArray = Binary, Image = Binary, BinaryLargeObject = Binary, BinaryData = Binary, Data = Binary,
		LargeString = LargeText, Memo = LargeText, CLOB = LargeText, ScriptCode = LargeText,
		STRING = String, VariableLengthString = String, StringFixed = String, AnsiString = String,
		ShortString = String, NonLocalizedString = String, NVarCharString = String,
		Timestamp = DateTime,
		Float = Decimal
	}
}
