// The phone stand-in (stand-in only, no Mono.Android counterpart): the typed commands a person (or
// a test, with a commands file) gives the phone, one a line. Each action command answers with the
// screen as text; see Help for the list.
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace PhoneStandIn
{
    public static class Commands
    {
        public const string Help =
@"commands (one a line; an id is a view's id name as the screen shows it after #; rows count from 1):
  screen                          show the screen
  type <id> <text>                type text into a field (replacing its text)
  tap <id or text>                tap a view (a list row's text taps the row)
  tap <id or text> @<row>         tap a view inside row <row> of a list
  tap <outer id>/<id or text>     tap a view inside the view <outer id> (for views sharing an id)
  pick <id> <row number or text>  pick a list row or a spinner item
  dialog <button>                 press a button of the dialog on top: positive, negative, neutral,
                                  the button's text, or an item's text or number
  date <yyyy-MM-dd>               set the date of the date dialog on top (then dialog OK)
  menu <id or title>              choose an item of the options menu
  back                            press Back
  scale <weight>                  put <weight> kg on the paired scale (it sends the reading)
  nfc <farmer code> [ultralight|classic|ndef]   hold a farmer's card to the NFC reader
  location <latitude> <longitude> give a location fix
  location off|on                 turn the phone's location off or on
  printer [clear]                 show what the paired printer printed (or clear it)
  wait [seconds]                  let the app run (default 1 s)
  crash                           crash the app on its main thread (as Android's am crash does)
  help                            this list
  quit                            stop
lines starting with # are comments.";

        /// <summary>
        /// Runs one command line on the phone and gives what to show: the screen after an action,
        /// the printer's text, the help; "" for a blank line or a comment. quit is for the
        /// caller. A PhoneException or AppCrashException says what went wrong, followed by the
        /// screen.
        /// </summary>
        public static string Run(Handset phone, string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                return "";
            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "help":
                        return Help + Environment.NewLine;
                    case "screen":
                        phone.Settle();
                        break;
                    case "type":
                        phone.Type(First(rest, "type <id> <text>"), AfterFirst(rest));
                        break;
                    case "tap":
                        var at = rest.LastIndexOf(" @", StringComparison.Ordinal);
                        int row;
                        if (at > 0 && int.TryParse(rest.Substring(at + 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out row))
                            phone.TapInRow(row, rest.Substring(0, at).Trim());
                        else
                            phone.Tap(Required(rest, "tap <id or text>"));
                        break;
                    case "pick":
                        var list = First(rest, "pick <id> <row number or text>");
                        var item = Required(AfterFirst(rest), "pick <id> <row number or text>");
                        int number;
                        if (int.TryParse(item, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                            phone.Pick(list, number);
                        else
                            phone.Pick(list, item);
                        break;
                    case "dialog":
                        phone.PressDialog(Required(rest, "dialog <button>"));
                        break;
                    case "date":
                        phone.PickDate(DateTime.ParseExact(Required(rest, "date <yyyy-MM-dd>"), "yyyy-MM-dd", CultureInfo.InvariantCulture));
                        break;
                    case "menu":
                        phone.ChooseMenu(Required(rest, "menu <id or title>"));
                        break;
                    case "back":
                        phone.Back();
                        break;
                    case "scale":
                        phone.ScaleReads(decimal.Parse(Required(rest, "scale <weight>"), NumberStyles.Number, CultureInfo.InvariantCulture));
                        break;
                    case "nfc":
                        var parts = Required(rest, "nfc <farmer code> [ultralight|classic|ndef]").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        var kind = NfcCardKind.Ultralight;
                        if (parts.Length > 1 && !Enum.TryParse(parts[1], true, out kind))
                            throw new PhoneException("nfc: the card kind is ultralight, classic or ndef");
                        phone.Nfc(parts[0], kind);
                        break;
                    case "location":
                        if (rest == "off" || rest == "on")
                        {
                            phone.LocationOn(rest == "on");
                            break;
                        }
                        var numbers = rest.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (numbers.Length != 2)
                            throw new PhoneException("usage: location <latitude> <longitude>, or location off|on");
                        phone.Location(double.Parse(numbers[0], CultureInfo.InvariantCulture), double.Parse(numbers[1], CultureInfo.InvariantCulture));
                        break;
                    case "printer":
                        if (phone.Printer == null)
                            throw new PhoneException("no printer is paired");
                        if (rest == "clear")
                        {
                            phone.Printer.Clear();
                            return "(the printer's paper is blank)" + Environment.NewLine;
                        }
                        return Printed(phone.Printer);
                    case "wait":
                        var seconds = rest.Length == 0 ? 1.0 : double.Parse(rest, CultureInfo.InvariantCulture);
                        phone.Wait(TimeSpan.FromSeconds(seconds));
                        break;
                    case "crash":
                        phone.Crash();
                        break;
                    default:
                        throw new PhoneException("unknown command \"" + verb + "\" (help lists them)");
                }
            }
            catch (PhoneException e)
            {
                return "?? " + e.Message + Environment.NewLine + phone.Screen();
            }
            catch (AppCrashException)
            {
                // The screen shows the crash.
            }
            catch (FormatException e)
            {
                return "?? " + e.Message + Environment.NewLine;
            }
            return phone.Screen();
        }

        private static string Printed(ReceiptPrinter printer)
        {
            var text = printer.Text;
            var output = new StringBuilder();
            output.Append("--- printer ").Append(printer.Name).Append(": ").Append(printer.Bytes.Length).AppendLine(" bytes ---");
            if (text.Length > 0)
                output.Append(text.EndsWith("\n", StringComparison.Ordinal) ? text : text + Environment.NewLine);
            output.AppendLine("--- end of paper ---");
            return output.ToString();
        }

        private static string Required(string text, string usage)
        {
            if (text.Trim().Length == 0)
                throw new PhoneException("usage: " + usage);
            return text.Trim();
        }

        private static string First(string text, string usage)
        {
            var word = Required(text, usage).Split(' ').First();
            return word;
        }

        private static string AfterFirst(string text)
        {
            var trimmed = text.Trim();
            var space = trimmed.IndexOf(' ');
            return space < 0 ? "" : trimmed.Substring(space + 1);
        }
    }
}
