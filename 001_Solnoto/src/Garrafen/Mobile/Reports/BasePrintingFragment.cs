using Android.Views;
using Garrafen.Core.MasterData.Entities;
using Mobile.Common;

namespace Garrafen.Mobile.Reports
{
    /// <summary>
    /// Base of the report screens that print. It gives them the printing menu, which each screen
    /// trims to the actions it handles.
    /// </summary>
    public abstract class BasePrintingFragment : BaseFragment<MobileUser>
    {
        private string _currentFragmentName;

        /// <summary>
        /// The name of the report screen shown.
        /// </summary>
        public string CurrentFragmentName
        {
            set { _currentFragmentName = value; }
        }

        /// <summary>
        /// Inflates the menu once. The base would inflate the same menu, which it finds by this
        /// class's name for every subclass, so it is not called: a second copy would stay visible
        /// after a subclass hides the first.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            menuInflater.Inflate(Resource.Menu.base_printing_fragment, menu);
        }
    }
}
