/*
 * Delegate type for callbacks that receive a single Exception and return nothing.
 */
using System;

namespace Garrafen.Mobile.Core.Reports
{
    public delegate void ExceptionHandler(Exception e);
}
