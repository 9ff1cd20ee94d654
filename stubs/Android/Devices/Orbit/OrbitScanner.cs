// Stand-in for the camera screen of the Galredex Orbit OCR SDKs (ID card / driver licence, passport MRZ, Medicare card): the "camera" reads what the person at the device types.
// DEVICE INPUT (the host sets it, e.g. for its command `scan TEXT`): Com.Galredex.OrbitScanner.NextScan (string) = the text the camera reads.
//   Set while a scanner is on screen (OrbitScanner.Current != null) it is read at once (on the main looper, so the host must run it); set before, it waits for the next scanner.
//   What the text may be (the scanner turns it into the SDK's result JSON, the shape the app's OCR screens parse):
//     * a JSON object ("{...}")                      -> handed back as the ResultString as it is (like the app's own mock OCR screens)
//     * passport: the two MRZ lines (TD3, 44 chars; split by a newline, '|' or blanks), e.g.
//         P<AUSCITIZEN<<JANE<MARY<<<<<<<<<<<<<<<<<<<<<|PA12345674AUS9001018F3001012<<<<<<<<<<<<<<06
//       -> {"StatusCode":"200","DocData":[DocumentType, CountryOfIssue, LastName, FirstName, MiddleName ("N/A" if none), DocumentNumber, Nationality, DateOfBirth (dd/MM/yyyy), Sex, DateOfExpiry, PersonalNumber]}
//     * driver licence / Medicare (or passport fields): "Key=Value" pairs split by ';' or newlines, e.g.
//         LicenceNumber=12345678; FirstName=JANE; MiddleName=MARY; LastName=CITIZEN; DOB=01/01/1990; State=NSW   (CardType defaults to AUS_<State>_DRIVERLICENCE)
//         MedicareId=2123 45670 1; User 1=JANE M CITIZEN; IRN=1; ValidTo=11/2029; CardColour=Green              (CardColour goes to AsfCheck; IRN goes on "User 1"; "Key.IRN=" / "Key.Accuracy=" set those of any line)
//       -> {"CardInfo":{"StatusCode":"200","StatusMessage":"Success","CardData":[{"Key","Value"[,"IRN"]}...][,"AsfCheck":[...]]}}; "StatusCode=" / "StatusMessage=" pairs override those two
//     * one word: cancel (Result.Canceled, like the back key) | close (the SDK's close button: StatusCode 220) | wrong-document (230) | unreadable (500, "failed to scan")
//       | camera-error (result code 300) | low-resolution (result code 310)
//   Text the camera cannot read (no MRZ, no pairs) leaves the scanner open, as a real camera would keep looking; OrbitScanner.LastMessage says why.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Android.App;
using Android.Content;
using Android.OS;

namespace Com.Galredex
{
    /// <summary>What the scanner is looking for.</summary>
    public enum OrbitScanKind
    {
        IdCard,
        Passport,
        Medicare
    }

    /// <summary>The device side of the Orbit scanners: the text the camera reads, and the scanner now on screen.</summary>
    public static class OrbitScanner
    {
        private static readonly object Gate = new object();
        private static string _nextScan;

        /// <summary>DEVICE INPUT: the text the camera reads next (see the top of this file). Read once, then cleared.</summary>
        public static string NextScan
        {
            get { lock (Gate) return _nextScan; }
            set
            {
                lock (Gate) _nextScan = value;
                Current?.ScheduleRead();
            }
        }

        /// <summary>The scanner activity on screen, or null.</summary>
        public static OrbitScannerActivity Current { get; internal set; }

        /// <summary>What the last read did (or why the camera could not read the text).</summary>
        public static string LastMessage { get; internal set; }

        /// <summary>Raised (on the main looper) after the scanner handed a result back: the result code and the ResultString (null if none).</summary>
        public static event Action<Result, string> Scanned;

        internal static string TakeNextScan()
        {
            lock (Gate)
            {
                var text = _nextScan;
                _nextScan = null;
                return text;
            }
        }

        internal static void RaiseScanned(Result code, string resultString) => Scanned?.Invoke(code, resultString);

        /// <summary>Starts the scanner screen for an SDK, as the vendor SDKs do: StartActivityForResult on the caller's activity.</summary>
        internal static void Launch(Activity caller, OrbitScanKind kind, string document, string header, string subHeader, int requestCode)
        {
            if (caller == null)
                throw new ArgumentNullException(nameof(caller));
            var intent = new Intent(caller, typeof(OrbitScannerActivity));
            intent.PutExtra(OrbitScannerActivity.ExtraKind, kind.ToString());
            intent.PutExtra(OrbitScannerActivity.ExtraDocument, document ?? string.Empty);
            intent.PutExtra(OrbitScannerActivity.ExtraHeader, header ?? string.Empty);
            intent.PutExtra(OrbitScannerActivity.ExtraSubHeader, subHeader ?? string.Empty);
            caller.StartActivityForResult(intent, requestCode);
        }
    }

    /// <summary>The SDK's full-screen camera activity. Hands back its result with SetResult(code, intent with the parcelable "RESULT") and finishes.</summary>
    public class OrbitScannerActivity : Activity
    {
        internal const string ExtraKind = "com.galredex.orbit.KIND";
        internal const string ExtraDocument = "com.galredex.orbit.DOCUMENT";
        internal const string ExtraHeader = "com.galredex.orbit.HEADER";
        internal const string ExtraSubHeader = "com.galredex.orbit.SUBHEADER";

        // Result codes of the Orbit SDKs (the app's OCRStepActivity maps them).
        public const int ResultScanSuccess = 200;
        public const int ResultCameraAccessError = 300;
        public const int ResultBadResolution = 310;

        private bool _resumed;
        private bool _readScheduled;
        private bool _done;

        public OrbitScanKind Kind { get; private set; }

        /// <summary>The document the SDK was started for (e.g. "AUS_AUTO_DRIVERLICENCE", "PASSPORT_MRZ", "MEDICARE").</summary>
        public string Document { get; private set; }

        public string OverlayHeader { get; private set; }

        public string OverlaySubHeader { get; private set; }

        /// <summary>What the screen asks of the person.</summary>
        public string Prompt =>
            Kind == OrbitScanKind.Passport
                ? "Orbit passport scanner: hold the passport's MRZ to the camera (scan TEXT: the two MRZ lines, Key=Value pairs or JSON; or cancel)"
                : Kind == OrbitScanKind.Medicare
                    ? "Orbit Medicare scanner: hold the Medicare card to the camera (scan TEXT: Key=Value pairs or JSON; or cancel)"
                    : $"Orbit ID scanner ({Document}): hold the card to the camera (scan TEXT: Key=Value pairs or JSON; or cancel)";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Enum.TryParse(Intent?.GetStringExtra(ExtraKind), out OrbitScanKind kind);
            Kind = kind;
            Document = Intent?.GetStringExtra(ExtraDocument);
            OverlayHeader = Intent?.GetStringExtra(ExtraHeader);
            OverlaySubHeader = Intent?.GetStringExtra(ExtraSubHeader);
            Title = Prompt;
            OrbitScanner.Current = this;
        }

        protected override void OnResume()
        {
            base.OnResume();
            _resumed = true;
            OrbitScanner.Current = this;
            ScheduleRead();
        }

        protected override void OnPause()
        {
            _resumed = false;
            base.OnPause();
        }

        public override void OnBackPressed()
        {
            Complete(Result.Canceled, null, null);
        }

        protected override void OnDestroy()
        {
            if (ReferenceEquals(OrbitScanner.Current, this))
                OrbitScanner.Current = null;
            base.OnDestroy();
        }

        /// <summary>Reads the device input on the main looper if there is one.</summary>
        internal void ScheduleRead()
        {
            if (_done || _readScheduled || OrbitScanner.NextScan == null)
                return;
            _readScheduled = true;
            new Handler(Looper.MainLooper).Post(() =>
            {
                _readScheduled = false;
                if (_done || !_resumed)
                    return;
                var text = OrbitScanner.TakeNextScan();
                if (text != null)
                    Read(text);
            });
        }

        private void Read(string text)
        {
            var outcome = OrbitResultBuilder.Build(Kind, text);
            if (outcome.Unreadable != null)
            {
                OrbitScanner.LastMessage = outcome.Unreadable;
                return;
            }

            Java.Lang.Object parcel = null;
            if (outcome.ResultJson != null)
                parcel = CreateResultParcel(outcome.ResultJson, outcome.StatusCode, outcome.StatusMessage);
            Complete(outcome.Code, parcel, outcome.ResultJson);
        }

        private void Complete(Result code, Java.Lang.Object parcel, string resultJson)
        {
            if (_done)
                return;
            _done = true;
            Intent data = null;
            if (parcel != null)
            {
                data = new Intent();
                data.PutExtra("RESULT", (IParcelable)parcel);
            }
            SetResult(code, data);
            OrbitScanner.LastMessage = $"scanner returned {(int)code}" + (resultJson == null ? string.Empty : ": " + resultJson);
            OrbitScanner.RaiseScanned(code, resultJson);
            Finish();
        }

        private Java.Lang.Object CreateResultParcel(string json, string statusCode, string statusMessage)
        {
            switch (Kind)
            {
                case OrbitScanKind.Medicare:
                    return new Orbitmedicare.MedicareOCRResult(json);
                case OrbitScanKind.Passport:
                    return CreateMrzResult(json, statusCode, statusMessage);
                default:
                    return new Orbitsdk.ScanIDOCRResult(json);
            }
        }

        /// <summary>
        /// The passport result type, com.galredex.orbit.mrz.MRZOCRResult, is a binding class of the app (droid/Com/Galredex/Orbit/Mrz), so it is made the way the
        /// Java side makes one: through its (Parcel) constructor, then its fields are set through the binding's own setters.
        /// </summary>
        private static Java.Lang.Object CreateMrzResult(string json, string statusCode, string statusMessage)
        {
            const string typeName = "Com.Galredex.Orbit.Mrz.MRZOCRResult";
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(typeName, false))
                .FirstOrDefault(t => t != null);
            if (type == null)
                throw new InvalidOperationException($"{typeName} (the app's binding of the Orbit MRZ result) is not loaded.");

            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Parcel) }, null);
            if (ctor == null)
                throw new InvalidOperationException($"{typeName} has no (Parcel) constructor.");
            var result = (Java.Lang.Object)ctor.Invoke(new object[] { null });
            type.GetProperty("ResultString")?.SetValue(result, json);
            type.GetProperty("StatusCode")?.SetValue(result, statusCode);
            type.GetProperty("StatusMessage")?.SetValue(result, statusMessage);
            return result;
        }
    }

    /// <summary>Turns what the camera read into the SDK's result (code + ResultString JSON).</summary>
    internal static class OrbitResultBuilder
    {
        internal sealed class Outcome
        {
            public Result Code = (Result)OrbitScannerActivity.ResultScanSuccess;
            public string ResultJson;
            public string StatusCode;
            public string StatusMessage;
            public string Unreadable;
        }

        public static Outcome Build(OrbitScanKind kind, string text)
        {
            text = (text ?? string.Empty).Trim();
            switch (text.ToLowerInvariant())
            {
                case "cancel":
                    return new Outcome { Code = Result.Canceled };
                case "camera-error":
                    return new Outcome { Code = (Result)OrbitScannerActivity.ResultCameraAccessError };
                case "low-resolution":
                    return new Outcome { Code = (Result)OrbitScannerActivity.ResultBadResolution };
                case "close":
                    return Status(kind, "220", "User cancelled");
                case "wrong-document":
                    return Status(kind, "230", "Incorrect document");
                case "unreadable":
                    return Status(kind, "500", "Failed to scan");
            }

            if (text.StartsWith("{", StringComparison.Ordinal))
            {
                string code = null, message = null;
                try
                {
                    var node = JsonNode.Parse(text);
                    var info = node?["CardInfo"] ?? node;
                    code = info?["StatusCode"]?.ToString();
                    message = info?["StatusMessage"]?.ToString();
                }
                catch (System.Text.Json.JsonException)
                {
                    // Handed back as it is: the app's own parsing decides.
                }
                return new Outcome { ResultJson = text, StatusCode = code, StatusMessage = message };
            }

            if (kind == OrbitScanKind.Passport)
            {
                var mrz = ParseMrz(text);
                if (mrz != null)
                    return MakeResult(kind, "200", "Success", mrz, null);
            }

            var pairs = ParsePairs(text);
            if (pairs == null)
            {
                return new Outcome
                {
                    Unreadable = kind == OrbitScanKind.Passport
                        ? "the camera could not read an MRZ (two lines of 44 characters) or Key=Value pairs in: " + text
                        : "the camera could not read Key=Value pairs in: " + text
                };
            }

            string statusCode = "200", statusMessage = "Success";
            var data = new List<JsonObject>();
            var asf = new List<JsonObject>();
            var extras = new List<KeyValuePair<string, string>>();
            foreach (var pair in pairs)
            {
                if (pair.Key.Equals("StatusCode", StringComparison.OrdinalIgnoreCase))
                    statusCode = pair.Value;
                else if (pair.Key.Equals("StatusMessage", StringComparison.OrdinalIgnoreCase))
                    statusMessage = pair.Value;
                else if (pair.Key.StartsWith("AsfCheck.", StringComparison.OrdinalIgnoreCase))
                    asf.Add(Item(pair.Key.Substring("AsfCheck.".Length), pair.Value));
                else if (kind == OrbitScanKind.Medicare && pair.Key.Equals("CardColour", StringComparison.OrdinalIgnoreCase))
                    asf.Add(Item("CardColour", pair.Value));
                else if (pair.Key.EndsWith(".IRN", StringComparison.OrdinalIgnoreCase) || pair.Key.EndsWith(".Accuracy", StringComparison.OrdinalIgnoreCase)
                         || (kind == OrbitScanKind.Medicare && pair.Key.Equals("IRN", StringComparison.OrdinalIgnoreCase)))
                    extras.Add(pair);
                else
                    data.Add(Item(pair.Key, pair.Value));
            }

            foreach (var extra in extras)
            {
                var dot = extra.Key.LastIndexOf('.');
                var owner = dot < 0 ? "User 1" : extra.Key.Substring(0, dot);
                var property = dot < 0 ? "IRN" : extra.Key.Substring(dot + 1);
                property = property.Equals("IRN", StringComparison.OrdinalIgnoreCase) ? "IRN" : "Accuracy";
                var item = data.FirstOrDefault(d => string.Equals((string)d["Key"], owner, StringComparison.OrdinalIgnoreCase));
                if (item == null)
                {
                    item = Item(owner, null);
                    data.Add(item);
                }
                item[property] = extra.Value;
            }

            if (kind == OrbitScanKind.IdCard
                && !data.Any(d => string.Equals((string)d["Key"], "CardType", StringComparison.OrdinalIgnoreCase)))
            {
                var state = data.FirstOrDefault(d => string.Equals((string)d["Key"], "State", StringComparison.OrdinalIgnoreCase))?["Value"]?.ToString();
                if (!string.IsNullOrWhiteSpace(state))
                    data.Add(Item("CardType", $"AUS_{state.Trim().ToUpperInvariant()}_DRIVERLICENCE"));
            }

            return MakeResult(kind, statusCode, statusMessage, data, asf);
        }

        private static Outcome Status(OrbitScanKind kind, string code, string message) => MakeResult(kind, code, message, null, null);

        private static Outcome MakeResult(OrbitScanKind kind, string code, string message, List<JsonObject> data, List<JsonObject> asf)
        {
            var body = new JsonObject
            {
                ["StatusCode"] = code,
                ["StatusMessage"] = message
            };
            if (data != null)
                body[kind == OrbitScanKind.Passport ? "DocData" : "CardData"] = new JsonArray(data.Cast<JsonNode>().ToArray());
            if (asf != null && asf.Count > 0)
                body["AsfCheck"] = new JsonArray(asf.Cast<JsonNode>().ToArray());
            JsonNode root = kind == OrbitScanKind.Passport ? body : new JsonObject { ["CardInfo"] = body };
            return new Outcome { ResultJson = root.ToJsonString(), StatusCode = code, StatusMessage = message };
        }

        private static JsonObject Item(string key, string value) => new JsonObject { ["Key"] = key, ["Value"] = value };

        private static List<KeyValuePair<string, string>> ParsePairs(string text)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            foreach (var part in text.Split(new[] { ';', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var equals = part.IndexOf('=');
                if (equals <= 0)
                    continue;
                var key = part.Substring(0, equals).Trim();
                if (key.Length > 0)
                    pairs.Add(new KeyValuePair<string, string>(key, part.Substring(equals + 1).Trim()));
            }
            return pairs.Count == 0 ? null : pairs;
        }

        /// <summary>Reads a passport MRZ (ICAO 9303 TD3: two lines of 44 characters). Returns null if the text is not one.</summary>
        private static List<JsonObject> ParseMrz(string text)
        {
            var lines = text.ToUpperInvariant()
                .Split(new[] { '\n', '\r', '|', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Length > 44 && line.Substring(44).All(c => c == '<') ? line.Substring(0, 44) : line)
                .ToArray();
            if (lines.Length != 2 || lines[0].Length < 30 || lines[1].Length < 28 || lines[0][0] != 'P'
                || lines.Any(l => l.Length > 44 || l.Any(c => !(char.IsLetterOrDigit(c) || c == '<'))))
                return null;

            var line1 = lines[0].PadRight(44, '<');
            var line2 = lines[1].PadRight(44, '<');

            string Field(string line, int start, int length) => line.Substring(start, length).Replace('<', ' ').Trim();

            var names = line1.Substring(5).Split(new[] { "<<" }, 2, StringSplitOptions.None);
            var lastName = names[0].Replace('<', ' ').Trim();
            var givenNames = names.Length > 1
                ? names[1].Split(new[] { '<' }, StringSplitOptions.RemoveEmptyEntries)
                : Array.Empty<string>();
            var firstName = givenNames.Length > 0 ? givenNames[0] : string.Empty;
            var middleName = givenNames.Length > 1 ? string.Join(" ", givenNames.Skip(1)) : "N/A";

            var dateOfBirth = MrzDate(line2.Substring(13, 6), past: true);
            var expiry = MrzDate(line2.Substring(21, 6), past: false);
            if (dateOfBirth == null)
                return null;

            var sex = line2[20] == 'M' || line2[20] == 'F' ? line2[20].ToString() : "X";

            return new List<JsonObject>
            {
                Item("DocumentType", Field(line1, 0, 2)),
                Item("CountryOfIssue", Field(line1, 2, 3)),
                Item("LastName", lastName),
                Item("FirstName", firstName),
                Item("MiddleName", middleName),
                Item("DocumentNumber", Field(line2, 0, 9)),
                Item("Nationality", Field(line2, 10, 3)),
                Item("DateOfBirth", dateOfBirth),
                Item("Sex", sex),
                Item("DateOfExpiry", expiry ?? string.Empty),
                Item("PersonalNumber", Field(line2, 28, 14))
            };
        }

        /// <summary>YYMMDD to dd/MM/yyyy; a birth date is in the past, an expiry date in this century.</summary>
        private static string MrzDate(string yymmdd, bool past)
        {
            if (!DateTime.TryParseExact(yymmdd, "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                return null;
            var yy = int.Parse(yymmdd.Substring(0, 2), CultureInfo.InvariantCulture);
            var year = past ? (yy > DateTime.Today.Year % 100 ? 1900 + yy : 2000 + yy) : 2000 + yy;
            var month = int.Parse(yymmdd.Substring(2, 2), CultureInfo.InvariantCulture);
            var day = int.Parse(yymmdd.Substring(4, 2), CultureInfo.InvariantCulture);
            if (day > DateTime.DaysInMonth(year, month))
                return null;
            return new DateTime(year, month, day).ToString("dd'/'MM'/'yyyy", CultureInfo.InvariantCulture);
        }
    }
}
