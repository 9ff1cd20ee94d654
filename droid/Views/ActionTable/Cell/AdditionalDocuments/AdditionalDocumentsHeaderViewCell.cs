/*
 * Creates the additional documents header cell by inflating its layout against the parent, without
 * attaching it to the parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.AdditionalDocuments
{
    public class AdditionalDocumentsHeaderViewCell : ActionTableHeaderViewCell
    {
        public AdditionalDocumentsHeaderViewCell(ViewGroup parent)
        :base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_AdditionalDocumentsHeader, parent, false))
        {
        }
    }
}
