/*
 * Logging severity levels, ordered by value from Debug up to Off.
 */
namespace ZENROVIK.Helpers
{
    public enum LogLevel
    {
        Debug = 0,
        Info = 20000,
        Warning = 30000,
        Off = 60000,
    }
}
