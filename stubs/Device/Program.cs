// Starts the app as a phone would and prints what its screen shows, until the app has been quiet for a few seconds.
var phone = new Device.Phone(typeof(CustomerMobile.Droid.Setup).Assembly, Console.Out);
phone.Launch();
phone.WaitUntilQuiet(TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(60));
return phone.Errors.Count == 0 ? 0 : 1;
