/*
 * Plain event objects for printing: a Bluetooth turn-on signal with no data, a failure with a
 * message and optional exception, and a start flag.
 */
using System;
using Android.Hardware.Fingerprints;
using Garrafen.Core.MasterData.Entities;

namespace Garrafen.Mobile.Util.Printers
{
    public class PrinterBlueToothTurnOnEvent
    {
        
    }

    public class PrintingFailedEvent
    {
        public readonly Exception Exception;
        public readonly string Message;

        public PrintingFailedEvent(string message = "An unexpected error occurred.",Exception exception = null)
        {
            Message = message;
            Exception = exception;
        }
    }

    public class PrintingStartedEvent
    {
        public bool FinishAndNavigateToRoutes { get; set; }
    }
}
