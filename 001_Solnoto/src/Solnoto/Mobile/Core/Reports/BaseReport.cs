/*
 * Abstract printable report: subclasses supply the header lines and the printing, and can report
 * print errors through OnPrintException.
 */
using System.Collections.Generic;
using Garrafen.Mobile.Core.Reports;

namespace Solnoto.Mobile.Core.Reports
{
    public abstract class BaseReport
    {
        public ExceptionHandler OnPrintException;
        public abstract List<string> GenerateHeader();
        public abstract void Print();
    }
}
