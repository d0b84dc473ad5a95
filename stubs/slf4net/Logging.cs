// Stand-in for the slf4net logging library, which no package registry serves: only the members
// that DalleRex calls, each call writing one line to standard output.
using System;

namespace slf4net
{
    public interface ILogger
    {
        bool IsDebugEnabled { get; }

        void Debug(string format, params object[] args);

        void Info(string format, params object[] args);

        void Warn(string format, params object[] args);

        void Error(string format, params object[] args);
    }

    public static class LoggerFactory
    {
        public static ILogger GetLogger(Type type)
        {
            return new ConsoleLogger(type.FullName);
        }
    }

    internal class ConsoleLogger : ILogger
    {
        private readonly string _name;

        public ConsoleLogger(string name)
        {
            _name = name;
        }

        public bool IsDebugEnabled
        {
            get { return true; }
        }

        public void Debug(string format, params object[] args)
        {
            Write("DEBUG", format, args);
        }

        public void Info(string format, params object[] args)
        {
            Write("INFO", format, args);
        }

        public void Warn(string format, params object[] args)
        {
            Write("WARN", format, args);
        }

        public void Error(string format, params object[] args)
        {
            Write("ERROR", format, args);
        }

        private void Write(string level, string format, object[] args)
        {
            // A message without arguments is written as it is: it need not be a format string.
            string message = args == null || args.Length == 0 ? format : string.Format(format, args);
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2} - {3}", DateTime.Now, level, _name, message);
        }
    }
}
