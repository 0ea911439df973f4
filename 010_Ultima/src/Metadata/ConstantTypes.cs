namespace Ultima.Metadata
{
    /// <summary>
    /// Type of a constant, stored as Constant.ConstantTypeID; it picks the column Constant.Value
    /// reads.
    /// </summary>
    public enum ConstantTypes
    {
        Integer = 1,
        Decimal = 2,
        Text = 3,
        String = 4,
        HTML = 5,
        DateTime = 6,
        Date = 7,
        Flag = 8,
        RecordsIDList = 9,
        DictionaryRecordID = 10
    }
}
