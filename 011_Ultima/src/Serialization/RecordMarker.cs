namespace Ultima.Serialization
{
	/// <summary>
	/// Markers identifying the start of a serialized record.  The markers must be 
	/// uniquely identifiable within each context in which they will be used.
	/// </summary>
	public enum RecordMarker : byte
	{
		/// <summary>
		/// Zero is NullValue, so a zero byte reads as a null record.
		/// </summary>
		NullValue = 0,
		BooleanValue = 1,
		ByteValue = 2,
		SignedByteValue = 3,
		CharValue = 4,
		DecimalValue = 5,
		DoubleValue = 6,
		FloatValue = 7,
		IntegerValue = 8,
		UnsignedIntegerValue = 9,
		LongValue = 10,
		UnsignedLongValue = 11,
		ShortValue = 12,
		UnsignedShortValue = 13,
		StringValue = 14,
		EnumValue = 15,
		DateTimeValue = 16,
		TimeSpanValue = 17,
		GuidValue = 18,
		PointValue = 19,
		SizeValue = 20,
		RectangleValue = 21,
		IDListValue = 22,
		SettingCollectionValue = 23,
		TypeValue = 24,
		NullableTypeValue = 25,
		/// <summary>
		/// The composite and reference markers sit apart at 124 to 127. A new marker must not reuse
		/// any existing value.
		/// </summary>
		ArrayValue = 124,
		MetadataClassValue = 125,
		KernelClassValue = 126,
		BackReference = 127,
	}
}
