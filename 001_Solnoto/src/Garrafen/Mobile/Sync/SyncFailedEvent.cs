/*
 * Holds a failure message and an optional exception; with no arguments the message is "An
 * unexpected error occurred." and the exception is null.
 */
using System;

namespace Garrafen.Mobile.Sync
{
    public class SyncFailedEvent<T>
    {
        public readonly Exception Exception;
        public readonly string Message;

        public SyncFailedEvent(string message = "An unexpected error occurred.", Exception exception = null)
        {
            Message = message;
            Exception = exception;
        }
    }
}
