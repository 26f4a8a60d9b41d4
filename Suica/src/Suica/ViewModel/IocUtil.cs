using SimpleInjector;

namespace Suica.ViewModel
{
    /// <summary>
    /// The app's container for code that is not built by it: the start gives it the container,
    /// and callers take their services from it.
    /// </summary>
    public static class IocUtil
    {
        public static Container Container { get; set; }

        /// <summary>
        /// The service registered for T, or null while no container is set.
        /// </summary>
        public static T Resolve<T>() where T : class
        {
            return Container?.GetInstance<T>();
        }
    }
}
