/*
 * Describes a navigation entry before it is built: icon, name, action and a SQL count query.
 */
using System;

namespace Garrafen.Mobile.SidePanel {
    public class NavigationItemsDefiniton<T> {
        public int IconId { get; set; }
        public int NameId { get; set; }
        public Action<T> Action { get; set; }
        public string CountQuery { get; set; }
    }
}
