// Starts the app as a phone would and prints what its screen shows. Lines on standard input stand in for the user's
// touches on the screen on display: "set <property path> <text>" types into what the screen binds to that view-model
// property, "do <command>" taps what is bound to that command, "tap <button text>" answers the open dialog and "back"
// is the back button. After each line, and at the end, it waits until the app has been quiet for a few seconds.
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
