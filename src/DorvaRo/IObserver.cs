namespace DorvaRo
{
    /// <summary>
    /// Watcher of a subject such as DownloadProgressSubject: OnUpdate gets each new progress
    /// table, OnFinish each completed item.
    /// </summary>
    public interface IObserver
    {
        void OnUpdate(object progress);

        void OnFinish(object completed);
    }
}
