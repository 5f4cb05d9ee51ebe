/*
 * Wraps a timestamp and keeps only its date part, dropping the time of day.
 */
using System;

namespace Garrafen.Core.Routes
{
    public class PluckingDate
    {       
        public PluckingDate(DateTime date)
        {
            DateTime = date.Date;
        }

        public DateTime DateTime { get; private set; }
     }
}
