/*
 * Drives the manual Medicare card entry form: card number, four name lines, individual reference
 * number, colour, expiry, date of birth and consent. Two constructors build the same inputs in the
 * same order, one from literal labels and one from another instance's inputs, and both end by
 * subscribing two listeners. Choosing a colour switches the expiry date format, enables or
 * disables the expiry field, and clears an expiry that no longer parses. A format change then
 * refreshes the expiry placeholder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.Medicare
{
    public abstract class MedicareDocumentViewModel : DocumentViewModel
    {
        private const string CardNameFieldPlaceholder = "Enter name as it appears on card";

        public MessageBoxControl PageBanner { get; }

        public override string Title => "Medicare card";

        protected override string StepName => "document.medicare";

        public override string ScreenName => "Medicare Card Input form screen";

        public MedicareNameFieldRow NameLine1 { get; }

        public MedicareNameFieldRow NameLine2 { get; }

        public MedicareNameFieldRow NameLine3 { get; }

        public MedicareNameFieldRow NameLine4 { get; }

        /// <summary>
        /// Looked up through GetInput on every access, so it resolves only after Inputs has been
        /// assigned. Both constructors read it only after that point.
        /// </summary>
        public MedicareCardExpiryDateInput Expiry => GetInput<MedicareCardExpiryDateInput>(InputMetaData.MedicareCardExpiryDate);

        /// <summary>
        /// Held as a property rather than looked up. The same instance goes into Inputs and is read
        /// by the expiry input's delegate and by the colour listener.
        /// </summary>
        public MedicareCardTypeInput CardType { get; }

        public MedicareCardIrnInput Irn => GetInput<MedicareCardIrnInput>(InputMetaData.MedicareCardIrn);

        public MedicareCardNumberInput CardNumber => GetInput<MedicareCardNumberInput>(InputMetaData.MedicareCardNumber);

        public ConsentInput ConsentProvided => GetInput<ConsentInput>(InputMetaData.Consent);

        public BirthDateInput DateOfBirth => GetInput<BirthDateInput>(InputMetaData.DateOfBirth);

        public LabelControl ScreenBar { get; }

        protected MedicareDocumentViewModel(INavigationMediator navigationMediator)
            : base(navigationMediator)
        {
            ScreenBar = new LabelControl(Title, CreateLocatorIdentifier("title"));
            CardType = new MedicareCardTypeInput("Colour", "Select colour", CreateLocatorIdentifier("colour"), InputMetaData.MedicareCardType);

            // Row one is paired with an "add" locator and rows two to four with "remove" locators.
            // The mediator takes all four inputs plus the navigation mediator and returns an
            // initial row and the additional rows read below.
            var medicareNameFieldMediator = new MedicareNameFieldMediator(new[]
            {
                Tuple.Create(
                    (MedicareCardNameInput)new MedicareCardNameLine1Input("Name", CardNameFieldPlaceholder, CreateLocatorIdentifier("name1")),
                    CreateLocatorIdentifier("name1.add")),
                Tuple.Create((MedicareCardNameInput)new MedicareCardNameLine2Input(string.Empty,
                    CardNameFieldPlaceholder,
                    CreateLocatorIdentifier("name2")), CreateLocatorIdentifier("name2.remove")),
                Tuple.Create((MedicareCardNameInput)new MedicareCardNameLine3Input(string.Empty,
                    CardNameFieldPlaceholder,
                    CreateLocatorIdentifier("name3")), CreateLocatorIdentifier("name3.remove")),
                Tuple.Create((MedicareCardNameInput)new MedicareCardNameLine4Input(string.Empty,
                    CardNameFieldPlaceholder,
                    CreateLocatorIdentifier("name4")), CreateLocatorIdentifier("name4.remove"))
            }, NavigationMediator);

            NameLine1 = medicareNameFieldMediator.InitialRow;
            // AdditionalRows needs at least three entries. With fewer, First throws
            // InvalidOperationException during construction.
            NameLine2 = medicareNameFieldMediator.AdditionalRows.First();
            NameLine3 = medicareNameFieldMediator.AdditionalRows.Skip(1).First();
            NameLine4 = medicareNameFieldMediator.AdditionalRows.Skip(2).First();

            // The name inputs listed here are the same objects the rows hold, so the rows and
            // Inputs share state. The expiry input gets a delegate instead of a colour value, so
            // it reads CardType.Value each time it asks. Card number, IRN, expiry, date of birth
            // and consent must carry the metadata keys that their properties look up.
            Inputs = new List<IInput>
            {
                new MedicareCardNumberInput(
                    "Card number",
                    "Enter card number",
                    CreateLocatorIdentifier("cardnumber"),
                    InputMetaData.MedicareCardNumber),

                NameLine1.NameInput,
                NameLine2.NameInput,
                NameLine3.NameInput,
                NameLine4.NameInput,

                new MedicareCardIrnInput(
                    "Individual reference number",
                    "Select individual reference number",
                    CreateLocatorIdentifier("individualreferencenumber"),
                    InputMetaData.MedicareCardIrn
                ),
                CardType,

                new MedicareCardExpiryDateInput(
                    "Expiry date",
                    "Expiry date",
                    CreateLocatorIdentifier("expirydate"),
                    () => CardType.Value,
                    InputMetaData.MedicareCardExpiryDate
                ),
                new BirthDateInput(
                    "Date of birth",
                    "Select date of birth",
                    CreateLocatorIdentifier("dateofbirth"),
                    InputMetaData.DateOfBirth,
                    13,
                    100),
                new ConsentInput(
                    "I consent to have my Medicare card verified with Medicare.",
                    CreateLocatorIdentifier("consent"),
                    false, InputMetaData.Consent)
            };
            PageBanner = new MessageBoxControl("<b>Review & submit</b><br/>Ensure your details are correct",
                CreateLocatorIdentifier("infotext"), "Alert message", "Info alert");
            // Starts with the green-card placeholder, which matches the listener's default branch.
            // This line reads Expiry through GetInput, so it must come after Inputs is set.
            Expiry.Placeholder = DateFormat.GreenMedicareCardExpiry.GetFormatPlaceholder().ToLowerInvariant();

            // Subscribed only after every input exists, so the construction steps above don't
            // trigger either listener.
            CardType.PropertyChanged += CardTypePropertyChangeListener;
            Expiry.PropertyChanged += ExpiryPropertyChangeListener;
        }

        /// <summary>
        /// Copy constructor that builds new input objects from the other view model's inputs,
        /// generates this instance's own locators, and adds its messages. Consent is not taken from
        /// the copy: only its label is reused, and the remaining arguments match the first
        /// constructor.
        /// </summary>
        protected MedicareDocumentViewModel(MedicareDocumentViewModel copy)
            : base(copy.NavigationMediator)
        {
            ScreenBar = new LabelControl(Title, CreateLocatorIdentifier("title"));
            CardType = new MedicareCardTypeInput(copy.CardType, CreateLocatorIdentifier("colour"));

            // Each name row is built as a plain MedicareCardNameInput from the copy's row input,
            // using the same add and remove locator pattern as the first constructor.
            var medicareNameFieldMediator = new MedicareNameFieldMediator(new[]
            {
                Tuple.Create(new MedicareCardNameInput(copy.NameLine1.NameInput, CreateLocatorIdentifier("name1")),
                    CreateLocatorIdentifier("name1.add")),
                Tuple.Create(new MedicareCardNameInput(copy.NameLine2.NameInput, CreateLocatorIdentifier("name2")), CreateLocatorIdentifier("name2.remove")),
                Tuple.Create(new MedicareCardNameInput(copy.NameLine3.NameInput, CreateLocatorIdentifier("name3")), CreateLocatorIdentifier("name3.remove")),
                Tuple.Create(new MedicareCardNameInput(copy.NameLine4.NameInput, CreateLocatorIdentifier("name4")), CreateLocatorIdentifier("name4.remove"))
            }, NavigationMediator);

            NameLine1 = medicareNameFieldMediator.InitialRow;
            NameLine2 = medicareNameFieldMediator.AdditionalRows.First();
            NameLine3 = medicareNameFieldMediator.AdditionalRows.Skip(1).First();
            NameLine4 = medicareNameFieldMediator.AdditionalRows.Skip(2).First();

            // The expiry input again gets a delegate over this instance's CardType, not the
            // copy's.
            Inputs = new List<IInput>
            {
                new MedicareCardNumberInput(copy.CardNumber, CreateLocatorIdentifier("cardnumber")),

                NameLine1.NameInput,
                NameLine2.NameInput,
                NameLine3.NameInput,
                NameLine4.NameInput,


                new MedicareCardIrnInput(copy.Irn, CreateLocatorIdentifier("individualreferencenumber")),
                CardType,
                new MedicareCardExpiryDateInput(copy.Expiry, () => CardType.Value, CreateLocatorIdentifier("expirydate")),
                new BirthDateInput(copy.DateOfBirth, CreateLocatorIdentifier("dateofbirth")),
                new ConsentInput(copy.ConsentProvided.Label,
                    CreateLocatorIdentifier("consent"),
                    false, InputMetaData.Consent)
            };
            // Adds the copy's messages one by one, in their existing order.
            foreach (var copyMessage in copy.Messages)
            {
                Messages.Add(copyMessage);
            }
            PageBanner = new MessageBoxControl("<b>Review & submit</b><br/>Ensure your details are correct",
                CreateLocatorIdentifier("infotext"), "Alert message", "Info alert");

            // The listeners attach to this instance's own colour and expiry inputs.
            CardType.PropertyChanged += CardTypePropertyChangeListener;
            Expiry.PropertyChanged += ExpiryPropertyChangeListener;
        }

        /// <summary>
        /// Handles only Value changes of the colour input and ignores its other notifications. The
        /// format is set before the parse check below uses it.
        /// </summary>
        private void CardTypePropertyChangeListener(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CardType.Value))
            {
                switch (CardType.Value)
                {
                    case "Blue":
                        Expiry.DateFormat = DateFormat.BlueMedicareCardExpiry;
                        break;
                    case "Yellow":
                        Expiry.DateFormat = DateFormat.YellowMedicareCardExpiry;
                        break;
                    // Any other colour, including empty, null or an unlisted value, falls back to
                    // the green format.
                    default:
                        Expiry.DateFormat = DateFormat.GreenMedicareCardExpiry;
                        break;
                }
                // The format has already been switched, so even a disabled field holds the green
                // format. MedicareCardType.All decides which colours allow an expiry entry.
                Expiry.Enabled = MedicareCardType.All.Contains(CardType.Value);
                // Re-checks the current expiry against the newly chosen format, using the
                // invariant culture and no style flags. A value that does not match exactly, or a
                // null value, is replaced with an empty string.
                if (!DateTime.TryParseExact(Expiry.Value, Expiry.DateFormat.GetFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None,
                    out var _))
                {
                    Expiry.Value = string.Empty;
                }
            }
        }
        
        /// <summary>
        /// Keeps the placeholder in step with the format: whenever the expiry input reports a
        /// DateFormat change, the placeholder is rewritten in lower case.
        /// </summary>
        private void ExpiryPropertyChangeListener(object sender, PropertyChangedEventArgs e)
        {
            if ( e.PropertyName == nameof(Expiry.DateFormat))
            {
                Expiry.Placeholder = Expiry.DateFormat.GetFormatPlaceholder().ToLowerInvariant();
            }
        }
        
        private string GetCurrentCardType() => CardType.Value;

        /// <summary>
        /// After a failed submission, only the consent answer is reset here. Every other field
        /// keeps its value.
        /// </summary>
        public override void OnFailedSubmissionAttempt()
        {
            ConsentProvided.ResetValue();
        }
    }
}
