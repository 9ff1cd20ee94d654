/*
 * Maps each BiometricType to one shared, immutable description holding the display name, image
 * resource name and disclaimer text for that type. Each description is created lazily, through
 * Lazy<T>, the first time it is read. The constructor is private, so the five static instances are
 * the only ones. As a result, callers can compare results by reference.
 */
using System;

namespace pribeRel.Presentation.Contract
{
    public static class BiometricTypeExtensions
    {
        /// <summary>
        /// Returns the same instance on every call for a given type. A value outside the five
        /// listed members, such as an unchecked cast integer, throws InvalidOperationException.
        /// </summary>
        public static BiometricTypeDescription Description(this BiometricType type)
        {
            switch (type)
            {
                case BiometricType.Touch:
                    return BiometricTypeDescription.TouchIDBiometricTypeDetails;
                case BiometricType.Face:
                    return BiometricTypeDescription.FaceIDBiometricTypeDetails;
                case BiometricType.FingerPrint:
                    return BiometricTypeDescription.FingerprintBiometricTypeDetails;
                case BiometricType.Generic:
                    return BiometricTypeDescription.GenericBiometricTypeDetails;
                case BiometricType.None:
                    return BiometricTypeDescription.NoBiometricTypeDetails;
                default:
                    throw new InvalidOperationException("Unable to get description for biometric type");
            }
        }
    }

    public sealed class BiometricTypeDescription
    {
        public static BiometricTypeDescription TouchIDBiometricTypeDetails => _touchIDBiometricTypeDetails.Value;

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the value once, even if several threads read
        /// the property at the same time.
        /// </summary>
        private static readonly Lazy<BiometricTypeDescription> _touchIDBiometricTypeDetails = new Lazy<BiometricTypeDescription>(() => new BiometricTypeDescription(
            displayName: "Touch ID",
            image: "TouchID",
            disclaimer: "If you turn on Touch ID you accept that others can use your pribeRel if you store their fingerprint."
        ));

        public static BiometricTypeDescription FaceIDBiometricTypeDetails => _faceIDBiometricTypeDetails.Value;

        private static readonly Lazy<BiometricTypeDescription> _faceIDBiometricTypeDetails = new Lazy<BiometricTypeDescription>(() => new BiometricTypeDescription(
            displayName: "Face ID",
            image: "FaceID",
            disclaimer: ""
        ));
        
        public static BiometricTypeDescription FingerprintBiometricTypeDetails => _fingerprintBiometricTypeDetails.Value;

        private static readonly Lazy<BiometricTypeDescription> _fingerprintBiometricTypeDetails = new Lazy<BiometricTypeDescription>(() => new BiometricTypeDescription(
            displayName: "Fingerprint",
            image: "Fingerprint",
            disclaimer: "If you turn on your fingerprint you accept that others can use your pribeRel if you store their fingerprint."
        ));

        public static BiometricTypeDescription GenericBiometricTypeDetails => _genericBiometricTypeDetails.Value;

        /// <summary>
        /// Reuses the fingerprint image name, so the generic case points at the same image resource
        /// as fingerprint.
        /// </summary>
        private static readonly Lazy<BiometricTypeDescription> _genericBiometricTypeDetails = new Lazy<BiometricTypeDescription>(() => new BiometricTypeDescription(
            displayName: "Biometric",
            image: "Fingerprint",
            disclaimer: "If you enable your biometric, you accept that others can use your pribeRel if you store their biometric."
        ));

        public static BiometricTypeDescription NoBiometricTypeDetails => _noBiometricTypeDetails.Value;

        /// <summary>
        /// Returned for the None type, so Description gives back a description object rather than
        /// null for every listed member.
        /// </summary>
        private static readonly Lazy<BiometricTypeDescription> _noBiometricTypeDetails = new Lazy<BiometricTypeDescription>(() => new BiometricTypeDescription(
            displayName: "",
            image: "",
            disclaimer: ""
        ));

        /// <summary>
        /// These are public readonly fields rather than properties, and they are fixed once the
        /// constructor runs.
        /// </summary>
        public readonly string DisplayName;
        public readonly string Image;
        public readonly string Disclaimer;
        /// <summary>
        /// Set from the display name in the constructor, so it always holds the same text as
        /// DisplayName.
        /// </summary>
        public readonly string EnableText;

        private BiometricTypeDescription(string displayName, string image, string disclaimer)
        {
            DisplayName = displayName;
            Image = image;
            Disclaimer = disclaimer;
            EnableText = $"{displayName}";
        }
    }
}
