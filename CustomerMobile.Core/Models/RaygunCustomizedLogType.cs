/*
 * Log categories; Default is an alias for GeneralLog, and IDiagnosticsService.AddLog uses
 * GeneralLog as its default.
 */
namespace CustomerMobile.Core.Models
{
    public enum RaygunCustomizedLogType
    {
        GeneralLog,
        Default = GeneralLog
    }
}
