/*
 * Creates the terms and conditions row by inflating its layout against the parent, without
 * attaching it to the parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Information
{
    public class TermsAndConditionsViewCell : ActionTableViewCell
    {
        public TermsAndConditionsViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_TermsAndConditions, parent, false))
        {
        }
    }
}
