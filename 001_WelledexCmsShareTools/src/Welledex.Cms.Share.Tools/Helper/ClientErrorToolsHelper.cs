using System;

namespace Welledex.Cms.Share.Tools.Helper
{
    public static class ClientErrorToolsHelper
    {
        /// <summary>
        /// The exception with its inner exceptions and stack trace, as one text for the log.
        /// </summary>
        public static string ClientErrorToolsHelperExceptionConvertorFull(Exception exception)
        {
            return exception?.ToString() ?? "";
        }
    }
}
