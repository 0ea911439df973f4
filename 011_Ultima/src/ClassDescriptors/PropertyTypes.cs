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
		Boolean = 8
	}
}
