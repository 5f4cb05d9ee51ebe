namespace Mobile.Common.Core.Views
{
    /// <summary>
    /// A repository whose items a list lets the user remove.
    /// </summary>
    public interface IRemovableRepository<T>
    {
        void Delete(T item);
    }
}
