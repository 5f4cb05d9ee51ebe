using System;

namespace Mobile.Common.Core
{
    /// <summary>
    /// A tab of a tabbed screen: its title and what selecting it does.
    /// </summary>
    public class TabModel
    {
        public TabModel(string title)
        {
            Title = title;
        }

        public string Title { get; private set; }

        public Action OnTabSelected { get; set; }
    }
}
