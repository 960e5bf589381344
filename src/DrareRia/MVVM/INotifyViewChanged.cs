using System;

namespace DrareRia.MVVM
{
    /// <summary>
    /// A watcher that reports the view's new value of type T to the model.
    /// </summary>
    public interface INotifyViewChanged<T>
    {
        Action<T> OnViewChanged { get; set; }
    }
}
