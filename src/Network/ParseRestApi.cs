namespace Assets.Scripts.Network
{
    /// <summary>
    /// Helpers for the Parse REST server's requests.
    /// </summary>
    public static class ParseRestApi
    {
        /// <summary>
        /// Escapes the quotes of a JSON text sent as a string field, so the server stores it
        /// as one string; ParseUser removes the backslashes when it reads the field back.
        /// </summary>
        public static string EscapeStringValue(string value)
        {
            return value.Replace("\"", "\\\"");
        }
    }
}
