/*
 * Records an uncaught exception as a storable entity: its message, its stack trace, a local-time
 * timestamp and a new random Guid. The parameterless constructor leaves every field at its default
 * for the storage layer to fill.
 */
using System;
using Garrafen.Core.MasterData;

namespace Garrafen.Core.Error
{
    public class UncaughtExceptionLogEntry : MobileEntity
    {
        public UncaughtExceptionLogEntry(Exception e) : base(Guid.NewGuid())
        {
            this.Message = e.Message;
            this.Stacktrace = e.StackTrace;
            this.Timestamp = DateTime.Now;
        }
        /// <summary>
        /// Used by SQLite
        /// </summary>
        public UncaughtExceptionLogEntry():base(new Guid())
        {
        }
        public Boolean Acknowledged { get; set; }
        public String Message { get; set; }
        public String Stacktrace { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
