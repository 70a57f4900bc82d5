using System.Globalization;

namespace XPlaneConnector
{
    /// <summary>
    /// One dataref as the server keeps it: the latest float Value, and for string datarefs (and the
    /// server's own aviator/... values) the text in Data. ArraySize is the number of characters a
    /// string subscription reads, 1 for a plain value.
    /// </summary>
    public class DataRefElement
    {
        public string DataRef { get; set; }
        public float Value { get; set; }
        public string Data { get; set; }
        public int ArraySize { get; set; } = 1;

        public string AsString()
        {
            return Data ?? Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
