// Starts the app as a phone would and prints what its screen shows. Lines on standard input stand in for the user's
// touches on the screen on display: "set <property path> <text>" types into what the screen binds to that view-model
// property, "do <command>" taps what is bound to that command, "tap <button text>" answers the open dialog and "back"
// is the back button (Phone.Touch has them all). Other lines play the phone's parts (PhoneParts.cs):
//   open <link>              a link tapped in another app (an e-mail): the app's activity whose intent filter takes it
//                            gets it (ACTION_VIEW), else the browser does ("intent: ...")
//   submit [name=value ...]  fills in the form of the web page on display and submits it ("values with spaces")
//   photo <file>             the camera or gallery that the app asked for gives it this photo
//   token <value>            Firebase gives the phone a new token
//   push key=value ...       a Firebase message with that data arrives ("notification: ..." if the app shows one)
//   notification             taps the newest notification
//   pin <#n | lat,lng>       taps a pin on the map on display
//   network off|on           the phone loses or gets back its connection
// Each page a web view loads is printed ("page: <url>"). After each line, and at the end, it waits until the app has
// been quiet for a few seconds.
var phone = new Device.Phone(typeof(CustomerMobile.Droid.Setup).Assembly, Console.Out);
phone.Launch();
phone.WaitUntilQuiet(TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(60));
if (Console.IsInputRedirected)
{
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        if (string.IsNullOrWhiteSpace(line)) continue;
        Console.WriteLine("> " + line);
        phone.Post(() =>
        {
            var problem = phone.Touch(line);
            if (problem != null) Console.WriteLine(problem);
        });
        phone.WaitUntilQuiet(TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(60));
    }
}
return phone.Errors.Count == 0 ? 0 : 1;
