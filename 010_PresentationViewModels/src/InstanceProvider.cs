namespace Presentation.ViewModels
{
    /// <summary>
    /// One shared instance per service type, registered once at start-up and read wherever the
    /// service is needed. Instance is null (default) until Initialize is called.
    /// </summary>
    public static class InstanceProvider<T>
    {
        public static T Instance { get; private set; }

        public static void Initialize(T instance)
        {
            Instance = instance;
        }
    }
}
