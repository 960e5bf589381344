namespace DrareRia
{
    /// <summary>
    /// Runs coroutines for code that has no behaviour of its own.
    /// </summary>
    public class CoroutineRunner : SingletonBehaviour<CoroutineRunner>
    {
    }
}
