namespace DrareRia.MVVM
{
    /// <summary>
    /// A watcher that calls the model back through a delegate of type T.
    /// </summary>
    public interface INotifyUnityAction<T>
    {
        T Callback { get; set; }
    }
}
