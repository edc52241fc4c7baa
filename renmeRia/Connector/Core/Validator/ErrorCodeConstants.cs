/*
 * Holds error codes as string constants, each named after the number in its value; the numbering
 * has gaps, so it is not a contiguous range.
 */
namespace renmeRia.Connector.Core.Validator
{
    /// <summary>
    /// Because these are const, their values are compiled into every assembly that reads them, so a
    /// changed value reaches other assemblies only after they are rebuilt.
    /// </summary>
    public static class ErrorCodeConstants
    {
        /// <summary>
        /// The default string comparison is case-sensitive, so a caller that checks a code must
        /// match the exact casing of its value.
        /// </summary>
        public const string Err101 = "ERR101";
        public const string Err102 = "Err102";
        public const string Err103 = "ERR103";
        public const string Err104 = "ERR104";
        public const string Err105 = "ERR105";
        public const string Err106 = "ERR106";
        public const string Err107 = "ERR107";
        public const string Err113 = "ERR113";
        public const string Err114 = "ERR114";
        public const string Err115 = "ERR115";
        public const string Err116 = "ERR116";
        public const string Err117 = "ERR117";
        public const string Err122 = "ERR122";
        public const string Err124 = "ERR124";
        public const string Err125 = "ERR125";
        public const string Err126 = "ERR126";
        public const string Err129 = "ERR129";
        public const string Err131 = "ERR131";
        public const string Err134 = "ERR134";
        public const string Err137 = "ERR137";
        public const string Err140 = "ERR140";
        public const string Err141 = "ERR141";
        public const string Err146 = "ERR146";
        public const string Err147 = "ERR147";
        public const string Err148 = "ERR148";
        public const string Err149 = "ERR149";
        public const string Err150 = "ERR150";
        public const string Err154 = "ERR154";
        public const string Err155 = "ERR155";
        public const string Err156 = "ERR156";
        public const string Err157 = "ERR157";
        public const string Err158 = "ERR158";
        public const string Err159 = "ERR159";
        public const string Err160 = "ERR160";
        public const string Err161 = "ERR161";
        public const string Err162 = "ERR162";
        public const string Err163 = "ERR163";
        public const string Err164 = "ERR164";
        public const string Err165 = "ERR165";
        public const string Err166 = "ERR166";
        /// <summary>
        /// Two names that share one value would make those errors impossible to tell apart by their
        /// code.
        /// </summary>
        public const string Err167 = "ERR167";
    }
}
