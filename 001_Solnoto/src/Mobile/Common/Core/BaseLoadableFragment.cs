namespace Mobile.Common.Core
{
    /// <summary>
    /// A fragment holding a form the user fills in; Validate tells whether its entries can be
    /// taken.
    /// </summary>
    public abstract class BaseLoadableFragment<T> : BaseFragment<T>
    {
        public virtual bool Validate()
        {
            return true;
        }
    }
}
