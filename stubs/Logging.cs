// Stand-in for the maker's common framework, which can't be had here.
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace com.mivenia.framework.common.logging
{
    public interface ILog
    {
        void Error(object message, Exception exception);
    }

    public static class LogManager
    {
        /// <summary>
        /// Returns the logger of the class whose static field initializer calls this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILog GetLogger()
        {
            return LogFactory.GetLogger(new StackFrame(1).GetMethod().DeclaringType);
        }
    }

    public static class LogFactory
    {
        public static ILog GetLogger(Type type)
        {
            return new Log(type.FullName);
        }

        /// <summary>
        /// Writes each line to standard error.
        /// </summary>
        private class Log : ILog
        {
            private readonly string name;

            public Log(string name)
            {
                this.name = name;
            }

            public void Error(object message, Exception exception)
            {
                Console.Error.WriteLine("ERROR " + name + ": " + message + " " + exception.Message);
            }
        }
    }
}
