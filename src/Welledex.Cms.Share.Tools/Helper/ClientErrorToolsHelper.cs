/*
 * Turns an exception into its full ToString text, which includes the message and stack trace, and
 * gives an empty string for null.
 */
using System;

namespace Welledex.Cms.Share.Tools.Helper
{
    public static class ClientErrorToolsHelper
    {
        public static string ClientErrorToolsHelperExceptionConvertorFull(Exception exception)
        {
            return exception?.ToString() ?? "";
        }
    }
}
