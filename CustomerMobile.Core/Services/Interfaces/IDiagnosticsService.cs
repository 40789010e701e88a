/*
 * Contract for logging errors and network calls, and for tagging the current user.
 */
using System;
using MvvmCross.Plugin;
using CustomerMobile.Core.Models;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IDiagnosticsService {
        void LogError(Exception exception, DiagnosticsErrorType errorType);
        void LogNetworkCall(string callDescription, long responseTime);
        /// <summary>
        /// logType defaults to GeneralLog, which is the only value its enum holds.
        /// </summary>
        void AddLog(string logMessage, RaygunCustomizedLogType logType = RaygunCustomizedLogType.GeneralLog);
        /// <summary>
        /// Only email is required; fullName and customerNumber default to null.
        /// </summary>
        void SetUser(string email, string fullName = null, string customerNumber = null);
    }
}
