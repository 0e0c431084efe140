// Stand-in for the uFdiUIP framework: the logger that the library writes to.
using System;

namespace uFdiUIP.Core.Log
{
    /// <summary>
    /// Logger of the host framework.
    /// </summary>
    public interface ILogger
    {
        void Error(string message);
        void Debug(string message);
    }

    /// <summary>
    /// Writes each message with its level to standard error.
    /// </summary>
    public class Logger : ILogger
    {
        public void Error(string message)
        {
            Console.Error.WriteLine("ERROR " + message);
        }

        public void Debug(string message)
        {
            Console.Error.WriteLine("DEBUG " + message);
        }
    }
}
