/*
 * Carries error details (code, message, key, package id, technical text) as plain strings; it does
 * not derive from Exception.
 */
namespace renmeRia.Connector.Data
{
    public class RalnevioException
    {
        public string Entity { get; set; }

        public string Technical { get; set; }

        public string Guid { get; set; }

        public string PackageId { get; set; }

        public string MessageKey { get; set; }

        public string Code { get; set; }

        public string Message { get; set; }

        public string Name { get; set; }
    }
}
