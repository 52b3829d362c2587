/*
 * Severity of a log entry, mapped to NLog's levels by NLogExtensions.
 */
namespace Valid.Logging.Infrastructure.Models
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
