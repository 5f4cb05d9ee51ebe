/*
 * Parameterless void callback, a separate type from the EventHandler delegates in other
 * namespaces.
 */
using System;

namespace Garrafen.Mobile.Error
{
    public delegate void EventHandler();
}
