/*
 * Manual-entry Medicare card screen that reuses the shared card form and keeps only the back, next
 * and help actions.
 */
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.Content.PM;
using Android.Views;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Medicare;
using GalaSoft.MvvmLight.Helpers;

namespace pribeRel.Droid.Steps.Medicare
{
	[Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", WindowSoftInputMode = SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait)]
	public class CaptureMedicareCardDetailsActivity : MedicareCardDetailsActivity<MedicareDocumentManualViewModel>
	{
		protected override void AttachBindings()
		{
			// Base bindings run first so the shared form is wired before these buttons are hidden
			// and bound.
			base.AttachBindings();
			// Rescan, cancel and the gap between them are set to Gone, so they leave no empty
			// space.
			RescanButton.Visibility = ViewStates.Gone;
            CancelButton.Visibility = ViewStates.Gone;
            ButtonHorizontalGapView.Visibility = ViewStates.Gone;

			Bind(ViewModel.Back, BackButton);
			Bind(ViewModel.Submit, NextButton, true);
			Bind(ViewModel.Help, HelpButton);
		}

	}
}
