/*
 * Holds one navigation entry as shown in the side panel: its icon and name resource ids, the
 * action run when it is tapped, and a count that can be changed later.
 */
using System;

namespace Garrafen.Mobile.SidePanel
{
    public class NavigationItem<T>
    {
        public int IconId { get; private set; }
        public int NameId { get; private set; }
        public Action<T> Action { get; private set; }
        public int Count { get; set; }

        public NavigationItem(int iconId, int nameId, Action<T> action, int count)
        {
            IconId = iconId;
            NameId = nameId;
            Action = action;
            Count = count;
        }
    }
}
