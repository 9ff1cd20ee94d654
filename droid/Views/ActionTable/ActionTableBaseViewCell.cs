/*
 * Holds and binds the rows of an action table in a RecyclerView: a base view holder keeps one item
 * and its MVVM Light bindings, and subclasses fill in a header title or a switch. Bind stores the
 * item, copies its Enabled and Clickable flags to the root layout, detaches whatever the previous
 * item left, sets up the base bindings and then calls the subclass's BindSetup. Each binding goes
 * into BindingList so the next Bind or an Unbind call can detach it, and binding callbacks post
 * their view changes to the main thread.
 */
using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Presentation.Contract.Steps;
using Xamarin.Essentials;

namespace pribeRel.Droid.Views.ActionTable
{
    public abstract class ActionTableBaseViewCell<TItem> : RecyclerView.ViewHolder
        where TItem : IStepSection
    {
        protected TItem Item;
        protected TextView Title;
        protected LinearLayout RootView;
        protected EventHandler OnClickHandler;

        protected abstract void BindSetup();

        /// <summary>
        /// Holds the base bindings and any that a subclass adds in BindSetup; only Unbind clears
        /// it.
        /// </summary>
        protected IList<Binding> BindingList = new List<Binding>();

        protected ActionTableBaseViewCell(
           View view) : base(view)
        {
            RootView = view.FindViewById<LinearLayout>(Resource.Id.ActionTableBaseViewCell_Root);
            Title = view.FindViewById<TextView>
                (Resource.Id.ActionTableBaseViewCell_Title);
        }

        public void Bind(TItem item)
        {
            Item = item;

            RootView.Enabled = item.Enabled;
            RootView.Clickable = item.Clickable;

            // A recycled holder still has the last item's bindings attached; detaching them first
            // keeps the old item's changes from reaching this row.
            Unbind();
            SetupBindings();
            // Runs last, so a subclass sees Item already set and its bindings land in a freshly
            // cleared list.
            BindSetup();
        }

        public void Unbind()
        {
            if (OnClickHandler != null)
            {
                RootView.Click -= OnClickHandler;
            }

            foreach (var binding in BindingList)
            {
                binding.Detach();
            }

            BindingList.Clear();
        }

        private void SetupBindings()
        {
            // Each change writes both Enabled and Clickable from the one changed flag, so
            // whichever of the two flags changed last decides both.
            var enabledBind = this.SetBinding(() => Item.Enabled).WhenSourceChanges(() =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    RootView.Enabled = Item.Enabled;
                    RootView.Clickable = Item.Enabled;
                });
            });

            var clickableBind = this.SetBinding(() => Item.Clickable).WhenSourceChanges(() =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    RootView.Enabled = Item.Clickable;
                    RootView.Clickable = Item.Clickable;
                });
            });
            
            BindingList.Add(enabledBind);
            BindingList.Add(clickableBind);
        }
    }

    public class ActionTableHeaderViewCell : ActionTableBaseViewCell<StepSection>
    {
        private readonly int _defaultTopPadding;

        public ActionTableHeaderViewCell( View view) : base(view)
        {
            // Kept from the layout so that a row without a title can go back to it after a
            // recycled row set the smaller top padding.
            _defaultTopPadding = Title.PaddingTop;
        }

        protected override void BindSetup()
        {
            if (Item.Header != null)
            {
                Title.Text = Item.Header.Title.Label;
            }
            else
            {
                // A null header leaves an empty title, which then takes the default padding below.
                Title.Text = string.Empty;
            }
            
            if (!string.IsNullOrWhiteSpace(Title.Text))
            {
                Title.SetPadding(Title.PaddingLeft,
                    Title.Context.Resources.GetDimensionPixelSize(Resource.Dimension.margin_bottom_small),
                    Title.PaddingRight, Title.PaddingBottom);
            }
            else
            {
                Title.SetPadding(Title.PaddingLeft, _defaultTopPadding,
                    Title.PaddingRight, Title.PaddingBottom);
            }
        }
    }

    public class ActionTableSwitchViewCell : ActionTableBaseViewCell<IStepSectionSwitchItem>
    {
        private Switch _switch;

        public ActionTableSwitchViewCell(View view) : base(view)
        {
            this._switch = view.FindViewById<Switch>(Resource.Id.ActionTableSwitchViewCell_Switch);
        }

        protected override void BindSetup()
        {
            Title.Text = Item.Title.Value;
            _switch.Checked = Item.Selected.Value;

            var enabledBind = this.SetBinding(() => Item.Selected.Enabled).WhenSourceChanges(() =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        _switch.Enabled = Item.Selected.Enabled;
                    }
                    catch (ObjectDisposedException e)
                    {
                        // The posted action can run after the row's switch has been disposed; the
                        // exception is logged and the change is dropped.
                        System.Console.WriteLine("Object disposed. Ignoring exception.\n" + e.Message + "\n" + e.StackTrace);
                    }
                });
            });

            BindingList.Add(enabledBind);

            var switchBind = this.SetBinding(_switch,
                    () => _switch.Checked)
                .WhenSourceChanges(() =>
                {
                    // Equal values mean the change came from the item through the two-way binding
                    // below, so OnTapped runs only when the switch differs from the item.
                    if (Item.Selected.Value == _switch.Checked)
                    {
                        return;
                    }

                    Item.Selected.Value = _switch.Checked;
                    Item.Selected.OnTapped.Execute(null);
                });

            BindingList.Add(switchBind);

            var toggleBind = this.SetBinding(() => _switch.Checked, Item, () => Item.Selected.Value, BindingMode.TwoWay);
            BindingList.Add(toggleBind);
        }
    }
}
