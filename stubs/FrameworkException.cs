// Stand-in for the maker's common framework, which can't be had here.
using System;

namespace com.mivenia.framework.common.exception
{
    /// <summary>
    /// The exception that the framework's services throw for a failure they can't handle.
    /// </summary>
    public class FrameworkException : Exception
    {
        public FrameworkException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
