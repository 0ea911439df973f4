/*
 * Enumerates the three report data source kinds: Custom, Total and Virtual.
 */
namespace Ultima.Reporting.DataSources
{
    public enum ReportDataSourceTypes
    {
        Custom,
        Total,
        Virtual
    }
}
