/*
 * Binds a link item to a row that shows its title and, when tapped, opens the item's URL with a
 * view intent in a new task. The row's content description joins the title and the description for
 * accessibility services. All the wiring happens in BindSetup.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using pribeRel.Presentation.Contract.Steps;

// ReSharper disable once CheckNamespace
namespace pribeRel.Droid.Views.ActionTable
{
    // Keep separate as it doesn't use the Binding stuff.
    public class ActionTableExternalLinkViewCell : ActionTableBaseViewCell<IStepSectionLinkItem>
    {
        public readonly ImageView TrailingIcon;

        public ActionTableExternalLinkViewCell(View view) : base(view)
        {
            TrailingIcon = view.FindViewById<ImageView>(Resource.Id.trailing_icon);
        }

        protected override void BindSetup()
        {
            Title.Text = Item.Title.Value;

            // The type test also skips the handler and the description when Item is null.
            if (Item is IStepSectionLinkItem linkItem)
            {
                OnClickHandler = (sender, e) =>
                {
                    // The context is cast to AppCompatActivity when the row is tapped, not at bind
                    // time.
                    var activity = RootView.Context as AppCompatActivity;

                    var url = Android.Net.Uri.Parse(linkItem.Url.Value);
                    var intent = new Intent(Intent.ActionView, url);
                    intent.AddFlags(ActivityFlags.NewTask);
                    activity.StartActivity(intent);
                };

                RootView.Click += OnClickHandler;
                RootView.ContentDescription = $"{linkItem.Title.Value}. {linkItem.Description}";
            }
        }
    }

}
