/*
 * Coordinates a column of name inputs. The first row is always shown and carries an add button,
 * while each later row starts hidden and carries a remove button. Add reveals the next hidden row,
 * and remove hides the last revealed one. This keeps the visible additional rows as a leading run
 * in which only the last row shows its remove button. Both actions run through the navigation
 * mediator's TryScreenAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract
{
    public abstract class MedicareNameFieldRow
    {
        public MedicareCardNameInput NameInput { get; }
        public bool IsVisible { get; protected set; }
        public abstract IconButtonControl ActionButton { get; }


        protected MedicareNameFieldRow(MedicareCardNameInput nameInput)
        {
            NameInput = nameInput;
        }
    }

    public class MedicareNameFieldMediator
    {

        private INavigationMediator _navigationMediator;

        public MedicareNameFieldInitialRow InitialRow { get; }
        public IEnumerable<MedicareNameFieldAdditionalRow> AdditionalRows { get; }

        public MedicareNameFieldMediator(IEnumerable<Tuple<MedicareCardNameInput, string>> rows, INavigationMediator navigationMediator)
        {
            // Each tuple pairs an input with the locator id of its button. A null rows sequence
            // makes Any throw, and an empty one makes First throw below.
            EnsureThat.EnsureArg.IsFalse(rows.Any(r => r == null));
            EnsureThat.EnsureArg.IsFalse(rows.Any(r => r.Item1 == null || r.Item2 == null));

            InitialRow = new MedicareNameFieldInitialRow(rows.First().Item1, navigationMediator, rows.First().Item2, AddRow);
            // ToList keeps a single set of row objects. A lazy Select would build fresh, hidden
            // rows on every enumeration and lose their visibility state.
            AdditionalRows = rows.Skip(1).Select(s => new MedicareNameFieldAdditionalRow(s.Item1, navigationMediator, s.Item2, RemoveRow)).ToList();

            _navigationMediator = navigationMediator;
        }

        private void AddRow()
        {
            _navigationMediator.TryScreenAction(() =>
            {
                if (AdditionalRows.All(p => p.IsVisible))
                {
                    return;
                }
                else
                {
                    // This is true when exactly one hidden row is left, so the row about to be
                    // shown is the last. With three additional rows and two visible, 3 == 2 + 1
                    // holds, and the add button is hidden.
                    if (AdditionalRows.Count() == AdditionalRows.Count(p => p.IsVisible) + 1)
                    {
                        InitialRow.PreventAdd();
                    }

                    // Only the newest visible row keeps a remove button, which is why removal
                    // always takes the last visible row.
                    foreach (var row in AdditionalRows.Where(p => p.IsVisible))
                    {
                        row.RemovePrimary();
                    }
                    AdditionalRows.First(p => !p.IsVisible).MakePrimary();
                }
            });
        }

        private void RemoveRow()
        {
            _navigationMediator.TryScreenAction(() =>
            {
                // Last throws if no additional row is visible. However, a remove button is only
                // ever visible on a row that is itself visible.
                var lastVisibleRow = AdditionalRows.Last(p => p.IsVisible);
                lastVisibleRow.RemoveRow();

                // Hands the remove button back to the row that is now last visible, if there is
                // one. The add button reappears because a hidden row now exists.
                AdditionalRows.LastOrDefault(p => p.IsVisible)?.MakePrimary();

                InitialRow.AllowAdd();
            });
        }
    }

    public class MedicareNameFieldInitialRow : MedicareNameFieldRow
    {
        public override IconButtonControl ActionButton { get; }

        public MedicareNameFieldInitialRow(MedicareCardNameInput nameInput, INavigationMediator mediator, string buttonLocatorId, Action addRow) : base(nameInput)
        {
            ActionButton = new IconButtonControl(mediator, addRow, ButtonIconType.AddIcon, buttonLocatorId, "Add name", "Adds name text field");
            IsVisible = true;
        }

        public virtual void PreventAdd()
        {
            ActionButton.Visible = false;
        }

        public virtual void AllowAdd()
        {
            ActionButton.Visible = true;
        }
    }

    public class MedicareNameFieldAdditionalRow : MedicareNameFieldRow
    {
        public override IconButtonControl ActionButton { get; }
        protected MedicareNameFieldAdditionalRow PreviousRow { get; }

        public MedicareNameFieldAdditionalRow(MedicareCardNameInput nameInput, INavigationMediator mediator, string buttonLocatorId, Action removeRow) : base(nameInput)
        {
            ActionButton = new IconButtonControl(mediator, removeRow, ButtonIconType.RemoveIcon, buttonLocatorId, "Remove name", "Removes name text field");
            NameInput.Visible = false;
            ActionButton.Visible = false;
            IsVisible = false;
        }

        public virtual void MakePrimary()
        {
            NameInput.Visible = true;
            ActionButton.Visible = true;
            IsVisible = true;
        }

        public virtual void RemovePrimary()
        {
            ActionButton.Visible = false;
        }

        public void RemoveRow()
        {
            NameInput.Visible = false;
            // Clearing the value as well as hiding the input means the row holds no leftover name
            // when it is revealed again.
            NameInput.Value = string.Empty;
            ActionButton.Visible = false;
            IsVisible = false;
        }
    }
}
