using System;
using AndroidX.AppCompat.App;
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps;
using HelpersMvvm = GalaSoft.MvvmLight.Helpers;
using Xamarin.Essentials;

// ReSharper disable once CheckNamespace
namespace pribeRel.Droid.Views.ActionTable
{
    /// <summary>
    /// Default cell for step items. It shows a title and an optional trailing icon, and wires a tap
    /// to either a command or a link. Action items also get a binding that keeps the row's enabled
    /// and clickable state in step with their title's Enabled flag, applied on the main thread.
    /// </summary>
    public class ActionTableViewCell : ActionTableBaseViewCell<IStepSectionItem>
    {
        public readonly ImageView TrailingIcon;

        public ActionTableViewCell(View view) : base(view)
        {
            TrailingIcon = view.FindViewById<ImageView>(Resource.Id.trailing_icon);
        }

        protected override void BindSetup()
        {
            // An action item shows its ActionTitle text, and every other item shows its Title
            // text.
            if (Item is IStepSectionActionItem actionItem)
            {
                Title.Text = actionItem.ActionTitle.Value;
            }
            else
            {
                Title.Text = Item.Title.Value;
            }

            // The icon shows unless the item is a StepSectionItem with ShowIndicator false.
            // Invisible keeps its space in the layout, where Gone would not.
            var showTrailingIcon = (Item as StepSectionItem)?.ShowIndicator ?? true;
            TrailingIcon.Visibility = showTrailingIcon ? ViewStates.Visible : ViewStates.Invisible;

            // Detaching the handler from the item bound before means a recycled row no longer
            // fires that item's action.
            if (OnClickHandler != null)
            {
                RootView.Click -= OnClickHandler;
            }

            if (Item is IStepSectionActionItem item)
            {
                OnClickHandler = (sender, e) => item.ActionTitle.OnTapped.Execute(null);
                RootView.Click += OnClickHandler;
                // When ActionTitle.Enabled changes, the row's Enabled and Clickable values are set
                // on the main thread, because the change may be raised from another thread.
                var binding = new Binding<bool, bool>(
                        item.ActionTitle, () => item.ActionTitle.Enabled)
                    .WhenSourceChanges(() =>
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                RootView.Enabled = item.ActionTitle.Enabled;
                                RootView.Clickable = item.ActionTitle.Enabled;
                            }
                            catch (ObjectDisposedException e)
                            {
                                //Stop the app crashing, It is a known issue with Fody Changed - https://github.com/Fody/Changed/issues/46
                                Console.WriteLine($"Object disposed. Ignoring exception.\n{e.Message}\n{e.StackTrace}");
                            }
                        });
                    });
                // The binding is kept in the base cell's BindingList together with any other
                // bindings of this cell.
                BindingList.Add(binding);
                RootView.ContentDescription = $"{item.ActionTitle.Value}. {item.Description}";
            }
            else if (Item is IStepSectionLinkItem linkItem)
            {
                // Link items get no content description, unlike action items.
                OnClickHandler = (s, e) =>
                {
                    var activity = RootView.Context as AppCompatActivity;

                    // A title of exactly "Notifications" opens the system notification settings
                    // for this app's package, with request code 100, in place of a URL.
                    if (linkItem.Title.Value == "Notifications")
                    {
                        var intent = new Intent();
                        intent.SetAction("android.settings.APP_NOTIFICATION_SETTINGS");
                        intent.PutExtra("android.provider.extra.APP_PACKAGE", activity.PackageName);
                        activity.StartActivityForResult(intent, 100);

                        return;
                    }

                    var url = Android.Net.Uri.Parse(linkItem.Url.Value);
                    var intent2 = new Intent(Intent.ActionView, url);
                    intent2.AddFlags(ActivityFlags.NewTask);
                    activity.StartActivity(intent2);
                };
                RootView.Click += OnClickHandler;
            }
        }
    }
}
