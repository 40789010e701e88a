// Starts the app as a phone would and prints what its screen shows. Lines on standard input stand in for the user's
// touches on the views of the screen on display, through what they bind (Phone.Touch has them all):
//   do <command> [<which>]   taps the view (or list item) whose click runs that command
//   set <property> [#<n> | "<which>"] <text>   types into the text field bound to that property
//   flip <property> [<which>]   flips the switch or check box bound to that property
//   swipe <page>             swipes the pager on display to a page; swipe left|right [<which>] swipes a list item
//   tap <text> [#<n>]        the open dialog's button or item; else the view that shows that text, id name or image
//   type <text>              types into the open dialog's text field
//   back                     the back button (it closes the open dialog first)
//   look                     prints what the screen on display shows ("look: ..."): texts, switches' states, disabled views
// Where several views are bound to a name, <which> is a position (#2) or a text shown with the view. Other lines play
// the phone's parts (PhoneParts.cs):
//   open <link>              a link tapped in another app (an e-mail): the app's activity whose intent filter takes it
//                            gets it (ACTION_VIEW), else the browser does ("intent: ...")
//   submit [name=value ...]  fills in the form of the web page on display and submits it ("values with spaces")
//   photo <file>             the camera or gallery that the app asked for gives it this photo
//   token <value>            Firebase gives the phone a new token
//   push key=value ...       a Firebase message with that data arrives ("notification: ..." if the app shows one)
//   notification             taps the newest notification
//   pin <#n | lat,lng>       taps a pin on the map on display
//   network off|on           the phone loses or gets back its connection
//   notifications off|on     the phone's setting that lets the app show notifications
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
