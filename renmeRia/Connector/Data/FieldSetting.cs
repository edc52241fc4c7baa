/*
 * Pairs a Source string with a Map string.
 */
namespace renmeRia.Connector.Data
{
    public class FieldSetting
    {
        public string Source { get; set; }

        public string Map { get; set; }
    }
}
