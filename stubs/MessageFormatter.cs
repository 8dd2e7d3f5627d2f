// Stand-in for the maker's common framework, which can't be had here.
using System.Globalization;

namespace com.mivenia.framework.common.i18n
{
    public static class MessageFormatter
    {
        /// <summary>
        /// Fills the arguments into the message text for the current culture.
        /// </summary>
        public static string Format(string message, params object[] arguments)
        {
            return string.Format(CultureInfo.CurrentCulture, message, arguments);
        }
    }
}
