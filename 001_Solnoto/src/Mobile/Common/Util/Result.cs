/*
 * Holds an operation's outcome. Only Success sets the success flag, so every Failure overload, and
 * a plain new Result<T>(), reports WasSuccessful false.
 */
using System;

namespace Mobile.Common.Util
{
    /// <summary>
    /// The outcome of an operation: its value, and on failure a message and the exception if any.
    /// </summary>
    public class Result<T>
    {
        private bool _successful;

        public T Value { get; private set; }

        public string Message { get; private set; }

        public Exception Exception { get; private set; }

        public bool WasSuccessful()
        {
            return _successful;
        }

        public static Result<T> Success(T value)
        {
            return new Result<T> { _successful = true, Value = value };
        }

        public static Result<T> Failure(string message)
        {
            return new Result<T> { Message = message };
        }

        /// <summary>
        /// A failure can still carry a Value, so callers must test WasSuccessful rather than
        /// checking Value.
        /// </summary>
        public static Result<T> Failure(T value, string message)
        {
            return new Result<T> { Value = value, Message = message };
        }

        /// <summary>
        /// Transactor uses this overload and passes the exception's own message as Message.
        /// </summary>
        public static Result<T> Failure(Exception exception, string message)
        {
            return new Result<T> { Exception = exception, Message = message };
        }
    }
}
