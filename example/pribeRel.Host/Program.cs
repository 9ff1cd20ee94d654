// The host example: it does the Android device's part for pribeRel and no more. It starts the app as Android would
// (PribeRelApplication, then the activity the manifest marks MAIN/LAUNCHER), runs the main loop, prints the screen after
// each change (the title and error lines of an input with directions under the input's id: "ID title", "ID error"; a
// change that the app makes by itself while nobody types too) and takes the person's input, one command a line, until
// the input ends:
//   tap ID              tap the view with that id (ID#2 names the second on the screen where several share an id); a tap
//                       reaches the view through the activity (or dialog) on screen, as a touch does
//   link ID TEXT        tap the link that reads TEXT inside the text with that id
//   type ID TEXT        type TEXT into the text field with that id
//   check ID            tick or untick the check box or switch with that id
//   check ID TEXT       pick the option that reads TEXT of the choice (radio buttons) with that id
//   date ID 1990-01-31  open the date field with that id and pick the date
//   choose ID TEXT      open the drop-down list with that id and pick the item that reads TEXT
//   swipe ID            swipe the pages with that id on to the next page
//   back                the back key
//   dialog TEXT         press the button labelled TEXT on the dialog on screen
//   scan TEXT           what the camera reads for the OCR scanner (MRZ lines, or Key=Value; pairs)
//   liveness pass|other|fail|error   the outcome of the face capture (other: a live face, but not the identity's)
//   finger yes|no       the fingerprint the person gives
//   network off|on      the device's network goes / comes back
//   token               Firebase issues the device a new push token
// The app's settings come from the environment, as a device passes them: PRIBEREL_ENVIRONMENT (Mock by default),
// PRIBEREL_TESTCASE (the Mock test case, "default" by default), PRIBEREL_SERVER_URL (where a named environment's server is);
// the device's own: PRIBEREL_DEVICE_TYPE=Virtual (an emulator, whose document scans open the OCR Mock screen).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Text;
using Android.Text.Style;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using pribeRel.Presentation.Contract;

namespace pribeRel.Host
{
    public static class Program
    {
        public static int Main()
        {
            Start();
            var shown = Screen();
            Console.Write(shown);
            // the person's lines arrive on a thread of their own: the device goes on while nobody types, as a phone does
            var input = new BlockingCollection<string>();
            new Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null)
                    input.Add(read);
                input.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!input.IsCompleted)
            {
                if (!input.TryTake(out var line))
                {
                    // nothing typed: the app's own work (timers, server events) runs, and what it changes is shown
                    if (Looper.MainLooper.WaitForWork(TimeSpan.FromMilliseconds(200)))
                    {
                        Settle();
                        var screen = Screen();
                        if (screen != shown)
                            Console.Write(shown = screen);
                    }
                    continue;
                }
                if (string.IsNullOrWhiteSpace(line) || line.TrimStart().StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                try
                {
                    Act(line.Trim());
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.Message);
                }
                Settle();
                Console.Write(shown = Screen());
            }
            return 0;
        }

        /// <summary>Creates the app as Android does and runs it until its first screen is up.</summary>
        public static void Start()
        {
            // the app keeps a few pool threads waiting for its event queues, which a phone runs on threads of their own
            ThreadPool.GetMinThreads(out var workers, out var completions);
            ThreadPool.SetMinThreads(Math.Max(workers, 32), completions);
            StandInDevice.Start(typeof(Droid.PribeRelApplication).Assembly);
            Settle();
        }

        /// <summary>
        /// Runs the main loop until the app has nothing left to do for a moment: no work queued and no navigation under way
        /// (a navigation's server calls run off the loop).
        /// </summary>
        public static void Settle()
        {
            var navigation = (StandInDevice.Application as Droid.BaseApplication)?.DependencyService?.Resolve<INavigationMediator>();
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (DateTime.UtcNow < deadline)
            {
                StandInDevice.RunPending();
                if (!Looper.MainLooper.WaitForWork(TimeSpan.FromMilliseconds(400)) && (navigation == null || navigation.CanNavigate.Value))
                    break;
            }
        }

        /// <summary>Does what one input line says, as the person at the device.</summary>
        public static void Act(string line)
        {
            var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var argument = parts.Length > 1 ? parts[1] : null;
            var rest = parts.Length > 2 ? parts[2] : null;
            switch (parts[0])
            {
                case "tap":
                    Find<View>(argument).Tap();
                    break;
                case "type":
                    Find<EditText>(argument).Text = rest ?? "";
                    break;
                case "check" when rest != null:
                    var option = ((ViewGroup)Find<View>(argument)).Children.OfType<CompoundButton>().FirstOrDefault(b => b.Text == rest)
                        ?? throw new InvalidOperationException($"{argument} has no option {rest}");
                    option.Tap();
                    break;
                case "check":
                    var box = Find<CompoundButton>(argument);
                    box.Checked = !box.Checked;
                    break;
                case "date":
                    var date = DateTime.Parse(rest);
                    Find<View>(argument).Tap();
                    Settle();
                    var picker = StandInDevice.ShowingDialogs.OfType<DatePickerDialog>().LastOrDefault()
                        ?? throw new InvalidOperationException("no date picker opened");
                    picker.UpdateDate(date.Year, date.Month - 1, date.Day);
                    picker.PressButton(DialogButtonType.Positive);
                    InputMethodManager.DismissSoftInput(); // a date field takes its date from the picker, not the keyboard
                    break;
                case "choose":
                    var spinner = Find<Spinner>(argument);
                    spinner.PerformClick();
                    var items = spinner.GetDropDownViews().Select(v => string.Join(" ", Texts(v))).ToList();
                    if (!spinner.ChooseItem(items.FindIndex(t => string.Equals(t.Trim(), rest?.Trim(), StringComparison.OrdinalIgnoreCase))))
                        throw new InvalidOperationException($"{argument} has no item {rest} to pick: {string.Join(" | ", items)}");
                    break;
                case "link":
                    var label = Find<TextView>(argument);
                    var spanned = label.TextFormatted as ISpanned;
                    var link = spanned?.GetSpans(0, spanned.Length(), Java.Lang.Class.FromType(typeof(ClickableSpan)))
                        .FirstOrDefault(s => string.Equals(label.Text.Substring(spanned.GetSpanStart(s), spanned.GetSpanEnd(s) - spanned.GetSpanStart(s)).Trim(), rest?.Trim(), StringComparison.OrdinalIgnoreCase))
                        ?? throw new InvalidOperationException($"{argument} has no link {rest}: {string.Join(" | ", label.Links.Select(l => l.Text))}");
                    // the finger on the link's first character
                    var layout = label.Layout;
                    var start = spanned.GetSpanStart(link);
                    var row = layout.GetLineForOffset(start);
                    label.Tap(layout.GetPrimaryHorizontal(start) + label.TextSize / 4 + label.TotalPaddingLeft - label.ScrollX,
                        (layout.GetLineTop(row) + layout.GetLineBottom(row)) / 2f + label.TotalPaddingTop - label.ScrollY);
                    break;
                case "swipe":
                    var pager = Find<ViewPager>(argument);
                    pager.SetCurrentItem(pager.CurrentItem + 1, true);
                    break;
                case "back":
                    if (InputMethodManager.IsSoftInputShown)
                        InputMethodManager.DismissSoftInput(); // the back key puts the keyboard down first
                    else
                        StandInDevice.PressBack();
                    break;
                case "dialog":
                    var text = line.Substring("dialog".Length).Trim();
                    var dialog = StandInDevice.ShowingDialogs.OfType<AlertDialog>().LastOrDefault()
                        ?? throw new InvalidOperationException("no dialog on screen");
                    var button = dialog.Buttons.FirstOrDefault(b => string.Equals(b.Value, text, StringComparison.OrdinalIgnoreCase));
                    if (button.Value == null)
                        throw new InvalidOperationException("the dialog has no button " + text);
                    dialog.PressButton(button.Key);
                    break;
                case "scan":
                    Com.Galredex.OrbitScanner.NextScan = line.Substring("scan".Length).Trim();
                    break;
                case "liveness":
                    iProov.Android.IProovDevice.Outcome = argument;
                    break;
                case "finger":
                    AndroidX.Biometric.BiometricDevice.Fingerprint = argument;
                    break;
                case "network":
                    Xamarin.Essentials.Connectivity.SetNetworkAccess(argument == "off" ? Xamarin.Essentials.NetworkAccess.None
                        : argument == "on" ? Xamarin.Essentials.NetworkAccess.Internet : throw new InvalidOperationException("network off|on"));
                    break;
                case "token":
                    Firebase.Iid.FirebaseDevice.RefreshToken();
                    break;
                default:
                    throw new InvalidOperationException("unknown command " + parts[0]);
            }
        }

        /// <summary>The shown view with that id name (ID#N: the Nth of them), on the dialog on top or else on the screen.</summary>
        private static T Find<T>(string id) where T : View
        {
            var name = id.Split('#')[0];
            var nth = id.Contains('#') ? int.Parse(id.Split('#')[1]) : 1;
            var roots = StandInDevice.ShowingDialogs.Select(d => d.Window?.DecorView).Where(v => v != null).Reverse().ToList();
            roots.Add(StandInDevice.ResumedActivity?.Window?.DecorView);
            foreach (var root in roots.Where(r => r != null))
            {
                var matches = Shown(root).OfType<T>().Where(v => Name(v) == name).ToList();
                if (matches.Any())
                    return matches[Math.Min(matches.Count, nth) - 1];
            }
            throw new InvalidOperationException($"no {typeof(T).Name} {name} on the screen");
        }

        private static IEnumerable<string> Texts(View view) => view is TextView text ? new[] { text.DisplayedText }
            : view is ViewGroup group ? group.Children.SelectMany(Texts) : Enumerable.Empty<string>();

        private static IEnumerable<View> Shown(View view)
        {
            if (!view.IsShown)
                yield break;
            yield return view;
            if (view is ViewGroup group)
                foreach (var child in group.Children.SelectMany(Shown))
                    yield return child;
        }

        private static string Name(View view)
        {
            try
            {
                return view.Id > 0 ? view.Resources.GetResourceEntryName(view.Id) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The screen as text: the activity, each shown view with an id and its text or state, list items, dialogs.</summary>
        public static string Screen()
        {
            var screen = new StringBuilder();
            var activity = StandInDevice.ResumedActivity;
            screen.AppendLine("== " + (activity == null ? "(no screen)" : activity.GetType().Name));
            if (activity?.Window?.DecorView != null)
                PrintTree(screen, activity.Window.DecorView, "  ");
            foreach (var dialog in StandInDevice.ShowingDialogs)
            {
                screen.AppendLine("-- dialog: " + dialog.Title);
                if (dialog is AlertDialog alert)
                {
                    if (!string.IsNullOrEmpty(alert.Message))
                        screen.AppendLine("   " + alert.Message);
                    screen.AppendLine("   buttons: " + string.Join(" | ", alert.Buttons.Values.Where(b => !string.IsNullOrEmpty(b))));
                }
                if (dialog.Window?.DecorView != null)
                    PrintTree(screen, dialog.Window.DecorView, "   ");
            }
            foreach (var intent in StandInDevice.SentIntents)
                screen.AppendLine("-> sent to another app: " + intent.Action + " " + intent.Data);
            return screen.AppendLine().ToString();
        }

        private static void PrintTree(StringBuilder screen, View view, string indent)
        {
            if (!view.IsShown)
                return;
            var name = Name(view) ?? LabelName(view);
            var state = Describe(view);
            if (name != null && state != null)
                screen.AppendLine(indent + name + " " + state);
            if (view is ViewPager pages)
            {
                if (pages.CurrentPageView != null)
                    PrintTree(screen, pages.CurrentPageView, indent);
                return;
            }
            if (view is RecyclerView list)
            {
                var item = 0;
                foreach (var child in list.Children)
                {
                    screen.AppendLine(indent + "  item " + ++item);
                    PrintTree(screen, child, indent + "    ");
                }
                return;
            }
            if (view is ViewGroup group)
                foreach (var child in group.Children)
                    PrintTree(screen, child, indent);
        }

        /// <summary>The title and error lines of an input with directions have no id of their own: they go under the input's.</summary>
        private static string LabelName(View view) =>
            view.Parent is Droid.Views.DirectionalView input && Name(input) is string owner
                ? view == input.TitleLabel ? owner + " title" : view == input.ErrorLabel ? owner + " error" : null
                : null;

        private static string Describe(View view)
        {
            var disabled = view.Enabled ? "" : " (disabled)";
            switch (view)
            {
                case CompoundButton box:
                    return $"[{(box.Checked ? "x" : " ")}] \"{box.Text}\"{disabled}";
                case RadioGroup options:
                    return string.Join(" ", options.Children.OfType<CompoundButton>().Select(b => $"[{(b.Checked ? "x" : " ")}] \"{b.Text}\"")) + disabled;
                case EditText edit:
                    return $"[field] \"{edit.DisplayedText}\"" + (string.IsNullOrEmpty(edit.Hint) ? "" : $" hint \"{edit.Hint}\"") + (edit.Error == null ? "" : $" error \"{edit.Error}\"") + disabled;
                case Button button:
                    return $"[button] \"{button.Text}\"{disabled}";
                case TextView text:
                    return string.IsNullOrEmpty(text.DisplayedText) ? null : $"\"{text.DisplayedText}\"";
                case ImageButton _:
                    return $"[button] {view.ContentDescription}{disabled}";
                default:
                    return view.Clickable ? $"[tap] {view.ContentDescription}{disabled}" : null;
            }
        }
    }
}
