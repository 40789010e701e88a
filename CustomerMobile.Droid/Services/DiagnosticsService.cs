/*
 * Reports errors, network timings, log messages and the signed-in user to Raygun, and reports
 * errors and the user id to App Center Crashes as well. Initialise must run first with an
 * activity: it creates the Raygun client once, attaches Pulse and starts App Center. Every Raygun
 * call is skipped while RaygunClient.Current is null, but the App Center calls are made
 * regardless. API keys are read from SelvaVanConfiguration's Data dictionary.
 */
using System;
using System.Collections.Generic;
using Android.App;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Services.Interfaces;
using selvavan.ci;
using DataComConfiguration = selvavan.ci.SelvaVanConfiguration;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Mindscape.Raygun4Net;
using Mindscape.Raygun4Net.Messages;

namespace CustomerMobile.Droid.Services
{
    public class DiagnosticsService : IDiagnosticsService
    {
        public static void Initialise(Activity activity)
        {
            // The guard keeps repeated calls from creating a second Raygun client. The App Center
            // start below is not guarded and runs on every call.
            if (RaygunClient.Current == null)
            {
                var apiKey = DataComConfiguration.Instance.Data["RaygunApiKey"];
                RaygunClient.Initialize(apiKey).AttachPulse(activity);
            }

            var appCenterId = DataComConfiguration.Instance.Data["app_center_id"];
            AppCenter.Start(appCenterId, typeof(Crashes));
        }

        public void LogError(Exception exception, DiagnosticsErrorType errorType)
        {
            //log error to RayGun
            var tag = string.Empty;

            // Maps the error type to a tag that both services receive. HandledException and any
            // unlisted value share the "HandledException" tag.
            switch (errorType)
            {
                case DiagnosticsErrorType.APIError:
                    {
                        tag = "APIError";
                    }
                    break;
                case DiagnosticsErrorType.WebViewError:
                    {
                        tag = "WebViewError";
                    }
                    break;
                case DiagnosticsErrorType.HandledException:
                default:
                    {
                        tag = "HandledException";
                    }
                    break;
            }

            if (RaygunClient.Current != null)
            {
                RaygunClient.Current.SendInBackground(exception, new List<string> { tag });
            }

            // App Center gets the same tag as a property under the key "tag".
            var properties = new Dictionary<string, string>
            {
                { "tag", tag }
            };
            Crashes.TrackError(exception, properties);
        }

        /// <summary>
        /// responseTime is passed straight through as the Pulse timing value. Nothing is sent
        /// before Raygun is initialised.
        /// </summary>
        public void LogNetworkCall(string callDescription, long responseTime)
        {
            if (RaygunClient.Current != null)
            {
                //Track API timing information using Raygun Pulse
                RaygunClient.Current.SendPulseTimingEvent(RaygunPulseEventType.NetworkCall, callDescription, responseTime);
            }
        }

        /// <summary>
        /// Null or empty messages are dropped. Each log is wrapped in a new Exception so it appears
        /// as an error report tagged with the log type name. The text is prefixed with the log type
        /// and the current UTC time as day/month/year hours:minutes:seconds, and the message is
        /// trimmed. Nothing goes to App Center.
        /// </summary>
        public void AddLog(string logMessage, RaygunCustomizedLogType logType = RaygunCustomizedLogType.Default)
        {
            if (!String.IsNullOrEmpty(logMessage))
            {
                var logTypeTag = $"{logType}";

                //All logs are now sent as a RaygunCrash
                var msg = $"{logType}: " + "[Logged at " + DateTime.UtcNow.ToString("dd/MM/yyyy HH:mm:ss") + " utc ] - " + logMessage.Trim();

                if (RaygunClient.Current != null)
                {
                    RaygunClient.Current.SendInBackground(new Exception(msg), new List<string> { logTypeTag });
                }
            }
        }

        /// <summary>
        /// Raygun user info is set only for a non-blank email, with the customer number as UUID.
        /// AppCenter.SetUserId is called with the email in every case.
        /// </summary>
        public void SetUser(string email, string fullName = null, string customerNumber = null)
        {
            if (RaygunClient.Current != null && !string.IsNullOrWhiteSpace(email))
            {
                //Associate user with exceptions thrown by Raygun
                RaygunClient.Current.UserInfo = new RaygunIdentifierMessage(email)
                {
                    FirstName = fullName,
                    UUID = customerNumber,
                    IsAnonymous = false
                };
            }

            AppCenter.SetUserId(email);
        }
    }
}
