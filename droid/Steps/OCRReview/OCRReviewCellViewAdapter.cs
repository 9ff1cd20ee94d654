/*
 * Feeds a RecyclerView with one cell per input of the OCR review list and picks a layout by input
 * type. Consent inputs get a checkbox cell, birth date inputs get an editable date cell when
 * editing is allowed, and every other input gets a read-only text cell. Each holder binds to its
 * input through IOCRReviewViewHolder. Bindings are attached on bind, removed when a cell leaves
 * the window or is recycled, and rebuilt when it comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid.Steps.OCRReview
{
    public class OCRReviewCellViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type 0, the default, stands for the read-only input cell.
        /// </summary>
        private const int ConsentViewType = 1;
        private const int EditableDobViewType = 2;

        private readonly bool _dobEditable;

        protected IEnumerable<IInput> Inputs { get; }

        protected Context Context { get; }

        public OCRReviewCellViewAdapter(Context context, IEnumerable<IInput> inputs, bool dobEditable)
        {
            Inputs = inputs;
            _dobEditable = dobEditable;
            Context = context;
        }

        /// <summary>
        /// Inputs is an IEnumerable, so Count and ElementAt may walk the sequence on each call. The
        /// sequence must keep the same order between calls, or positions would map to the wrong
        /// inputs.
        /// </summary>
        public override int ItemCount => Inputs.Count();

        public override int GetItemViewType(int position)
        {
            var input = Inputs.ElementAt(position);

            switch (input)
            {
                case ConsentInput _:
                    return ConsentViewType;

                // A BirthDateInput gets the editable cell only when the adapter was built with
                // dobEditable true. Otherwise it falls through to 0; for example, with dobEditable
                // false, a birth date at any position shows as plain text.
                case BirthDateInput _ when _dobEditable:
                    return EditableDobViewType;
            }

            return 0;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var input = Inputs.ElementAt(position);

            if (holder is IOCRReviewViewHolder viewHolder)
            {
                viewHolder.AttachBindings(input);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);

            View itemView;

            switch (viewType)
            {
                case ConsentViewType:
                    itemView = inflater.Inflate(Resource.Layout.OCRReview_ConsentCell, parent, false);
                    // Context must be an IStepActivity, because the cast throws otherwise. For the
                    // date cell it is also read as IDatePickerActivity, which yields null if the
                    // activity does not implement that interface.
                    return new OCRReviewConsentViewHolder((IStepActivity) Context, itemView);

                case EditableDobViewType:
                    itemView = inflater.Inflate(Resource.Layout.OCRReview_DateOfBirthCell, parent, false);
                    return new OCRReviewDateOfBirthViewHolder((IStepActivity) Context, itemView, Context as IDatePickerActivity);

                default:
                    itemView = inflater.Inflate(Resource.Layout.OCRReview_InputCell, parent, false);
                    return new OCRReviewInputViewHolder((IStepActivity) Context, itemView);
            }
        }

        public override void OnViewAttachedToWindow(Java.Lang.Object holder)
        {
            base.OnViewAttachedToWindow(holder);

            if (holder is IOCRReviewViewHolder viewHolder && holder is RecyclerView.ViewHolder recyclerHolder)
            {
                var position = recyclerHolder.AdapterPosition;

                // NoPosition means the holder has no current adapter item, so nothing is bound.
                // Otherwise the old bindings are dropped before attaching, so a holder already
                // bound in OnBindViewHolder is not bound twice.
                if (position != RecyclerView.NoPosition)
                {
                    viewHolder.DetachBindings();
                    viewHolder.AttachBindings(Inputs.ElementAt(position));
                }
            }
        }

        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            // Bindings are removed whenever a cell leaves the window, so off-screen cells stop
            // reacting to their inputs until they are attached again.
            if (holder is IOCRReviewViewHolder viewHolder)
            {
                viewHolder.DetachBindings();
            }

            base.OnViewDetachedFromWindow(holder);
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            if (holder is IOCRReviewViewHolder viewHolder)
            {
                viewHolder.DetachBindings();
            }

            base.OnViewRecycled(holder);
        }
    }
}
