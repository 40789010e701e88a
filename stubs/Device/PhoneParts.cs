// Part of the phone stand-in: the phone's parts that the user plays besides touching the app's screen (see Program.cs):
// a link opened from another app, the form of the web page on display, a photo from the camera or the gallery, Firebase's
// token and notifications, a pin on the map on display, the network, the phone's setting that lets the app notify. Each
// then runs the app's own code as Android would.
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Webkit;

namespace Device
{
    public sealed partial class Phone
    {
        readonly List<(Activity Activity, Intent Intent, int RequestCode)> _resultRequests = new List<(Activity, Intent, int)>();

        string Play(Screen screen, string part, string rest) => part switch
        {
            "open" => Open(rest.Trim()),
            "submit" => Submit(screen, rest),
            "photo" => Photo(rest.Trim().Trim('"')),
            "token" => Token(rest.Trim()),
            "push" => Push(rest),
            "notification" => TapNotification(),
            "pin" => Pin(screen, rest.Trim()),
            "network" => OnOff(part, rest.Trim(), on => ActivityThread.NetworkConnected = on),
            "notifications" => OnOff(part, rest.Trim(), on => ActivityThread.NotificationsEnabled = on),
            _ => "unknown touch: " + part,
        };

        // open <link>: as tapping a link in an e-mail: the app's activity whose intent filter takes it (ACTION_VIEW,
        // browsable, scheme, host, path prefix) gets it as its Data, else another app (the browser) does.
        string Open(string link)
        {
            if (!System.Uri.TryCreate(link, UriKind.Absolute, out var uri)) return "not a link: " + link;
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(link)).AddFlags(ActivityFlags.NewTask);
            intent.AddCategory(Intent.CategoryBrowsable);
            var activity = App.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(Activity)) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => Takes(f, uri)));
            if (activity != null) intent.Component = new ComponentName(Application, activity);
            Start(intent);
            return null;
        }

        static bool Takes(IntentFilterAttribute filter, System.Uri uri)
            => filter.Actions.Contains(Intent.ActionView) && filter.Categories?.Contains(Intent.CategoryBrowsable) == true
               && string.Equals(filter.DataScheme, uri.Scheme, StringComparison.OrdinalIgnoreCase)
               && (filter.DataHost == null || filter.DataHost == "*" || string.Equals(filter.DataHost, uri.Host, StringComparison.OrdinalIgnoreCase))
               && (filter.DataPathPrefix == null || uri.AbsolutePath.StartsWith(filter.DataPathPrefix, StringComparison.Ordinal));

        // submit [name=value ...]: fills in the form of the web page on display and submits it.
        static string Submit(Screen screen, string rest)
        {
            var web = screen.Views.Select(v => v.View).OfType<WebView>().LastOrDefault();
            if (web == null) return "there is no web page on the screen";
            return web.SubmitForm(Fields(rest));
        }

        // Fields: name=value, the value in double quotes if it has spaces.
        static Dictionary<string, string> Fields(string text)
            => Regex.Matches(text, @"([^\s=]+)=(?:""([^""]*)""|(\S*))").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);

        // photo <file>: the camera or gallery that the app asked for (its newest StartActivityForResult still unanswered)
        // gives this photo: the camera writes it where the app asked (EXTRA_OUTPUT), the gallery gives its address (Data).
        string Photo(string file)
        {
            (Activity Activity, Intent Intent, int RequestCode) request;
            lock (_resultRequests) request = _resultRequests.LastOrDefault(r => Activities.Contains(r.Activity));
            if (request.Activity == null) return "nothing has asked for a photo";
            if (!File.Exists(file)) return "there is no file " + file;
            Intent data = null;
            if (request.Intent.Action == Android.Provider.MediaStore.ActionImageCapture)
            {
                if (request.Intent.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput) is Android.Net.Uri output)
                    using (var to = Application.ContentResolver.OpenOutputStream(output))
                    {
                        to.SetLength(0);
                        to.Write(File.ReadAllBytes(file));
                    }
            }
            else data = new Intent { Data = Android.Net.Uri.FromFile(new Java.IO.File(file)) };
            lock (_resultRequests) _resultRequests.Remove(request);
            ActivityThread.DeliverResult(request.Activity, request.RequestCode, Result.Ok, data);
            return null;
        }

        // token <value>: Firebase gives the phone a new token.
        static string Token(string token)
        {
            if (token.Length == 0) return "token: which token?";
            Firebase.Messaging.FirebaseMessaging.IssueNewToken(token);
            return null;
        }

        // push key=value ...: a Firebase message with that data arrives.
        static string Push(string rest)
        {
            Firebase.Messaging.FirebaseMessaging.Deliver(Fields(rest));
            return null;
        }

        // notification: taps the newest notification in the shade.
        string TapNotification()
        {
            var manager = NotificationManager.FromContext(Application);
            var newest = manager.GetActiveNotifications().LastOrDefault();
            if (newest == null) return "there is no notification";
            if (newest.Notification.Flags.HasFlag(NotificationFlags.AutoCancel)) manager.Cancel(newest.Id);
            newest.Notification.ContentIntent?.Send();
            return null;
        }

        // pin <#n | latitude,longitude>: taps a marker on the map on display.
        static string Pin(Screen screen, string which)
        {
            var map = screen.Views.Select(v => v.View).OfType<MapView>().LastOrDefault()?.Map;
            if (map == null) return "there is no map on the screen";
            var pins = map.Markers.Select(m => (Marker: m, Text: string.Create(CultureInfo.InvariantCulture, $"{m.Position?.Latitude},{m.Position?.Longitude}"))).ToList();
            var found = which.Length == 0 && pins.Count == 1 ? pins[0]
                : which.StartsWith('#') && int.TryParse(which.Substring(1), out var n) && n >= 1 && n <= pins.Count ? pins[n - 1]
                : pins.FirstOrDefault(p => p.Text == which.Replace(" ", ""));
            if (found.Marker == null) return (which.Length == 0 ? "which pin?" : $"the map has no pin \"{which}\";") + " it has: " + string.Join(", ", pins.Select((p, i) => $"#{i + 1} {p.Text}"));
            map.ClickMarker(found.Marker);
            return null;
        }

        // network off|on: the phone loses or gets back its connection.
        // notifications off|on: the phone's setting that lets the app show notifications.
        static string OnOff(string part, string state, Action<bool> set)
        {
            if (state != "off" && state != "on") return $"{part} off or {part} on?";
            set(state == "on");
            return null;
        }
    }
}
