/*
 * Holds an empty hook that Application_Start calls; it registers no providers.
 */
namespace eStore
{
    internal static class AuthConfig
    {
        public static void RegisterOpenAuth()
        {
        }
    }
}
