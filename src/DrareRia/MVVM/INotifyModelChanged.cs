namespace DrareRia.MVVM
{
    /// <summary>
    /// A watcher that shows a model value of type T.
    /// </summary>
    public interface INotifyModelChanged<T>
    {
        void OnModelChanged(T value);
    }
}
