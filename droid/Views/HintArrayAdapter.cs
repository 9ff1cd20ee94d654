/*
 * Adapter for a list whose first entry is a hint: position 0 cannot be selected and is drawn gray
 * in the dropdown, while every other entry is enabled and drawn black.
 */
using Android.Graphics;
using Android.Widget;
using Android.Content;
using Android.Views;

namespace pribeRel.Droid.Views
{
  
    public class HintArrayAdapter<T> : ArrayAdapter<T>
    {
        private readonly int _textViewResourceId;

        public HintArrayAdapter(Context context, int resource, int textViewResourceId, T[] options) : base(context, resource, textViewResourceId, options)
        {
            _textViewResourceId = textViewResourceId;
        }

        public override bool IsEnabled(int position)
        {
            return position > 0;
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            var view = base.GetDropDownView(position, convertView, parent);

            // Colors the text view named by textViewResourceId, so that id must exist in every
            // dropdown row.
            view.FindViewById<TextView>(_textViewResourceId).SetTextColor(
                position == 0 ? Color.Gray : Color.Black);

            return view;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
    }
}
