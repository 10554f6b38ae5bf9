// The launcher: does what Android's launcher and the user's fingers do, against the stand-in
// phone Stubs.Device. Usage: dotnet run --project example [-- API-LEVEL], then one command a line.
using Android.Graphics;
using Android.Widget;
using Stubs;
using ZendeNia;

// Drives the app from the console against the stub phone. It sets the data folder and an optional
// API level, launches MainActivity, then reads commands until end of input or quit, finding each
// target view by the name of its Resource.Id field. Print runs after every command: it writes the
// views and any dialog, writes the toasts and outgoing intents and then clears them, and writes
// the permission requests, alarms, services and notification only when that block has changed.
Device.DataDir = Path.GetFullPath("data");
Device.SdkInt = args.Length > 0 ? int.Parse(args[0]) : Device.SdkInt;
// Maps each Resource.Id value back to its field name, so a command can name a view.
var idNames = typeof(Resource.Id).GetFields().ToDictionary(f => (int)f.GetValue(null), f => f.Name);
// Empty at first, so the first Print always shows the state block, which holds at least the
// notification line.
string lastState = "";

Device.Launch(typeof(MainActivity));
Print();
for (string line; (line = Console.ReadLine()?.TrimStart()) is not null && line.Trim() != "quit"; Print())
{
    // At most three parts, so typed text keeps its spaces: "type name Hello big world" gives the
    // text "Hello big world".
    var words = line.Split(' ', 3);
    string rest = words.Length > 1 ? line[(words[0].Length + 1)..] : "";
    // Null when no view matches; the when guards below then send the command to the help line.
    var view = Device.Views.FirstOrDefault(v => idNames.GetValueOrDefault(v.Id) == words.ElementAtOrDefault(1));
    switch (words[0])
    {
        case "type" when view is EditText edit:
            edit.Text = words.ElementAtOrDefault(2) ?? "";
            break;
        case "tap" when view is not null:
            view.PerformClick();
            break;
        case "focus" when view is not null:
            view.RequestFocus();
            break;
        case "clip":
            Device.Clipboard = rest;
            break;
        case "camera":
            Device.CameraImage = Path.GetFullPath(rest);
            break;
        case "grant" or "deny" when int.TryParse(rest, out int code):
            Device.Answer(code, words[0] == "grant");
            break;
        case "yes" or "no" when Device.Dialog is not null:
            Device.Dialog.GetButton(words[0] == "yes" ? -1 : -2).PerformClick();
            break;
        case "alarm":
            Device.FireAlarms();
            break;
        case "back":
            Device.Back();
            break;
        default:
            Console.WriteLine("? type ID TEXT | tap ID | focus ID | clip TEXT | camera PNG | grant CODE | deny CODE | yes | no | alarm | back | quit");
            break;
    }
}

// The screen, then what came since the last command.
void Print()
{
    Console.WriteLine($"== {Device.Top?.GetType().Name ?? "(home screen)"}");
    foreach (TextView view in Device.Views)
    {
        Console.WriteLine($"  {idNames[view.Id]}: \"{view.Text}\"{(view.PaintFlags.HasFlag(PaintFlags.UnderlineText) ? " (underlined)" : "")}");
    }
    if (Device.Dialog is not null)
    {
        Console.WriteLine($"  dialog: {Device.Dialog}");
    }
    Device.Toasts.ForEach(t => Console.WriteLine($"toast: {t}"));
    Device.Intents.ForEach(i => Console.WriteLine($"to another app: {i}"));
    Device.Toasts.Clear();
    Device.Intents.Clear();
    string state = string.Join("\n", Device.Requests.Select(r => $"permission request {r.Code}: {string.Join(", ", r.Permissions)}")
        .Concat(Device.Alarms.Select(a => $"alarm: {a.Type} every {a.Interval} ms to {a.Operation.Intent.Component?.Name}, {a.Operation.Flags}"))
        .Concat(Device.Services.Select(s => $"service running: {s.GetType().Name}"))
        .Append(Device.Notification is null ? "no notification" : $"notification: {Device.Notification}"));
    if (state != lastState)
    {
        Console.WriteLine(lastState = state);
    }
}
