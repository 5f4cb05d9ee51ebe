// The phone stand-in (stand-in only, no Mono.Android counterpart): the screen as text, and finding
// what a user can touch on it. One line per visible view, indented by depth: its class, "#" and
// its id's name, then what it shows ("text", [button], [x] checked, the hint of an empty field,
// the selected item of a spinner and its items, the rows of a list numbered from 1 as the user
// picks them). Views without an id that show nothing (plain layouts) are left out, their children
// shown in their place. Dialogs are shown after the activity: title, message, items, own views,
// buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.App;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace PhoneStandIn
{
    /// <summary>
    /// A view found on screen; for a view in a list's row, the list and the row's position.
    /// </summary>
    public sealed class Hit
    {
        public Hit(View view, AdapterView list, int position, View row)
        {
            View = view;
            List = list;
            Position = position;
            Row = row;
        }

        public View View { get; private set; }

        public AdapterView List { get; private set; }

        public int Position { get; private set; }

        public View Row { get; private set; }
    }

    public sealed class Screen
    {
        private const int MaxSpinnerItems = 30;

        private readonly AppResources _resources;

        public Screen(AppResources resources)
        {
            _resources = resources;
        }

        /// <summary>
        /// The name of a view's id ("" for none).
        /// </summary>
        public string IdName(View view)
        {
            if (view.Id == View.NoId || view.Id == 0)
                return "";
            return _resources.NameOf("id", view.Id) ?? view.Id.ToString(CultureInfo.InvariantCulture);
        }

        // --- reading ---------------------------------------------------------------------------

        public void Activity(Activity activity, StringBuilder text)
        {
            text.Append("=== ").Append(activity.GetType().Name);
            if (!string.IsNullOrEmpty(activity.Title))
                text.Append(" \"").Append(activity.Title).Append('"');
            text.AppendLine(" ===");
            var fragments = activity is FragmentActivity ? Fragments(((FragmentActivity)activity).SupportFragmentManager) : "";
            if (fragments.Length > 0)
                text.Append("fragments: ").AppendLine(fragments);
            Tree(activity.Window.DecorView, 0, text, null);
        }

        public void Dialog(Dialog dialog, StringBuilder text)
        {
            var title = dialog.FindViewById(Android.Resource.Id.Title) as TextView;
            text.Append("--- ").Append(dialog.GetType().Name);
            if (title != null && title.Visibility == ViewStates.Visible && title.Text.Length > 0)
                text.Append(" \"").Append(title.Text).Append('"');
            text.AppendLine(" ---");
            var buttons = new List<string>();
            Tree(dialog.Window.DecorView, 0, text, buttons);
            if (buttons.Count > 0)
                text.Append("  buttons: ").AppendLine(string.Join(" ", buttons));
        }

        public static void Menu(PhoneMenu menu, AppResources resources, StringBuilder text)
        {
            var items = menu.Items.Where(i => i.IsVisible).ToList();
            if (items.Count == 0)
                return;
            text.Append("menu: ").AppendLine(string.Join(" | ", items.Select(i =>
            {
                var name = resources.NameOf("id", i.ItemId);
                return name == null ? i.Title : i.Title + " #" + name;
            })));
        }

        private static string Fragments(FragmentManager manager)
        {
            if (manager == null)
                return "";
            return string.Join(", ", manager.Fragments.Select(f =>
            {
                var children = Fragments(f.ChildManagerIfAny);
                return children.Length == 0 ? f.GetType().Name : f.GetType().Name + " [" + children + "]";
            }));
        }

        private void Tree(View view, int depth, StringBuilder text, List<string> buttons)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var id = view.Id;
            if (id == Android.Resource.Id.Title)
                return;
            if (buttons != null && (id == Android.Resource.Id.Button1 || id == Android.Resource.Id.Button2 || id == Android.Resource.Id.Button3))
            {
                var button = (TextView)view;
                buttons.Add("[" + button.Text + "]" + (view.Enabled ? "" : "(disabled)"));
                return;
            }
            var platformFrame = id == Android.Resource.Id.Content || id == Android.Resource.Id.Custom || id == Android.Resource.Id.List;
            var line = platformFrame ? null : Describe(view);
            if (id == Android.Resource.Id.Message && view is TextView)
                line = Quote(((TextView)view).Text);
            if (line != null)
            {
                text.Append(' ', 2 + 2 * depth).AppendLine(line);
                depth++;
            }

            var list = view as ListView;
            if (list != null)
            {
                for (var i = 0; i < list.ChildCount; i++)
                {
                    var row = list.GetChildAt(i);
                    var mark = list.IsItemChecked(i) ? " (checked)" : "";
                    text.Append(' ', 2 + 2 * depth).Append(i + 1).Append(". ").Append(RowText(row)).AppendLine(mark);
                }
                return;
            }
            if (view is AdapterView)
                return;
            var group = view as ViewGroup;
            if (group == null)
                return;
            for (var i = 0; i < group.ChildCount; i++)
                Tree(group.GetChildAt(i), depth, text, buttons);
        }

        /// <summary>
        /// A view's line, or null for a view that shows nothing and has no id.
        /// </summary>
        private string Describe(View view)
        {
            var id = IdName(view);
            var head = view.GetType().Name + (id.Length > 0 ? " #" + id : "");
            var tail = view.Enabled ? "" : " (disabled)";
            var compound = view as CompoundButton;
            var edit = view as EditText;
            var textView = view as TextView;
            if (textView != null && !string.IsNullOrEmpty(textView.Error))
                tail += " (error: " + textView.Error + ")";
            if (compound != null)
                return head + " " + (compound.Checked ? "[x] " : "[ ] ") + Quote(compound.Text) + tail;
            if (view is Button)
                return head + " [" + ((Button)view).Text + "]" + tail;
            if (edit != null)
            {
                var hint = edit.Text.Length == 0 && !string.IsNullOrEmpty(edit.Hint) ? " (hint: " + edit.Hint + ")" : "";
                var password = (edit.InputType & InputTypes.TextVariationPassword) != 0 ? " (password)" : "";
                return head + ": " + Quote(edit.Text) + hint + password + tail;
            }
            if (textView != null)
                return textView.Text.Length == 0 && id.Length == 0 ? null : head + ": " + Quote(textView.Text) + tail;
            var spinner = view as Spinner;
            if (spinner != null)
                return head + ": " + SpinnerText(spinner) + tail;
            var listView = view as ListView;
            if (listView != null)
                return head + " (" + listView.Count + " rows)" + tail;
            var image = view as ImageView;
            if (image != null)
            {
                var drawable = image.ImageResource == 0 ? null : _resources.NameOf("drawable", image.ImageResource) ?? _resources.NameOf("mipmap", image.ImageResource);
                return id.Length == 0 && drawable == null && !view.Clickable ? null : head + (drawable == null ? "" : " (image " + drawable + ")") + tail;
            }
            return id.Length == 0 ? null : head + tail;
        }

        private string SpinnerText(Spinner spinner)
        {
            var items = SpinnerItems(spinner);
            var selected = spinner.SelectedItemPosition;
            var text = new StringBuilder();
            text.Append(selected >= 0 && selected < items.Count ? Quote(items[selected]) : "(nothing selected)");
            if (items.Count > 0)
            {
                text.Append("  items: ");
                text.Append(string.Join(" ", items.Take(MaxSpinnerItems).Select((item, i) => (i + 1) + "." + Quote(item))));
                if (items.Count > MaxSpinnerItems)
                    text.Append(" ... (").Append(items.Count).Append(" in all)");
            }
            return text.ToString();
        }

        /// <summary>
        /// The texts a spinner offers when opened, from its adapter's drop-down views.
        /// </summary>
        public static List<string> SpinnerItems(Spinner spinner)
        {
            var items = new List<string>();
            var adapter = spinner.Adapter;
            if (adapter == null)
                return items;
            for (var i = 0; i < adapter.Count; i++)
                items.Add(RowText(adapter.GetDropDownView(i, null, spinner)));
            return items;
        }

        /// <summary>
        /// A row's visible texts joined with " | " (line ends as spaces, buttons in brackets, check
        /// boxes as [x]/[ ]).
        /// </summary>
        public static string RowText(View row)
        {
            var parts = new List<string>();
            RowParts(row, parts);
            return string.Join(" | ", parts);
        }

        private static void RowParts(View view, List<string> parts)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                return;
            var compound = view as CompoundButton;
            if (compound != null)
            {
                parts.Add((compound.Checked ? "[x] " : "[ ] ") + compound.Text);
                return;
            }
            if (view is Button)
            {
                parts.Add("[" + ((Button)view).Text + "]");
                return;
            }
            var textView = view as TextView;
            if (textView != null)
            {
                if (textView.Text.Length > 0)
                    parts.Add(textView.Text.Replace("\r", "").Replace("\n", " "));
                return;
            }
            var group = view as ViewGroup;
            if (group == null || view is AdapterView)
                return;
            for (var i = 0; i < group.ChildCount; i++)
                RowParts(group.GetChildAt(i), parts);
        }

        private static string Quote(string text)
        {
            return "\"" + (text ?? "").Replace("\n", "\\n") + "\"";
        }

        // --- finding ---------------------------------------------------------------------------

        /// <summary>
        /// Every visible view under root, depth first, rows of lists included (with their list
        /// and position).
        /// </summary>
        public static IEnumerable<Hit> Visible(View root)
        {
            return Visible(root, null, -1, null);
        }

        private static IEnumerable<Hit> Visible(View view, AdapterView list, int position, View row)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                yield break;
            yield return new Hit(view, list, position, row);
            var listView = view as ListView;
            if (listView != null)
            {
                for (var i = 0; i < listView.ChildCount; i++)
                {
                    var child = listView.GetChildAt(i);
                    foreach (var hit in Visible(child, listView, i, child))
                        yield return hit;
                }
                yield break;
            }
            var group = view as ViewGroup;
            if (group == null || view is AdapterView)
                yield break;
            for (var i = 0; i < group.ChildCount; i++)
            {
                foreach (var hit in Visible(group.GetChildAt(i), list, position, row))
                    yield return hit;
            }
        }

        /// <summary>
        /// The first visible view whose id's name is key (exactly, then ignoring case), else whose
        /// text, hint or content description is key (ignoring case and surrounding spaces); only
        /// in the given row when row is not null (numbered from 1). A key "outer/inner" is the
        /// view inner inside the view outer, for views that share an id.
        /// </summary>
        public Hit Find(View root, string key, int? row, Func<View, bool> wanted)
        {
            var slash = key.IndexOf('/');
            if (slash > 0)
            {
                var outer = Find(root, key.Substring(0, slash), null, v => v is ViewGroup);
                return outer == null ? null : Find(outer.View, key.Substring(slash + 1), row, wanted);
            }
            var hits = Visible(root).Where(h => row == null || (h.List != null && h.Position == row.Value - 1)).Where(h => wanted(h.View)).ToList();
            var trimmed = key.Trim();
            return hits.FirstOrDefault(h => IdName(h.View) == key)
                ?? hits.FirstOrDefault(h => string.Equals(IdName(h.View), key, StringComparison.OrdinalIgnoreCase))
                ?? hits.FirstOrDefault(h => h.View is TextView && string.Equals(((TextView)h.View).Text.Trim(), trimmed, StringComparison.OrdinalIgnoreCase))
                ?? hits.FirstOrDefault(h => h.View is TextView && string.Equals((((TextView)h.View).Hint ?? "").Trim(), trimmed, StringComparison.OrdinalIgnoreCase))
                ?? hits.FirstOrDefault(h => string.Equals((h.View.ContentDescription ?? "").Trim(), trimmed, StringComparison.OrdinalIgnoreCase));
        }
    }
}
