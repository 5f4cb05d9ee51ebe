/*
 * Callback taking one object update, the same shape as the Core.Sync delegate but a distinct type.
 */
using System;

namespace Garrafen.Mobile.Sync.Outgoing
{
    public delegate void EventHandler(object update);
}
