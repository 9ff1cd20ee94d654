/*
 * Holds an image as a Base64 string together with its locator and description, and requires all
 * three to be non-blank.
 */
using GalaSoft.MvvmLight;
using EnsureThat;
using System;

namespace pribeRel.Presentation.Contract.Controls
{
    public class ImageControl : ViewModelBase
    {
        public string LocatorIdentifier { get; set; }
        public string Description { get; }
        public string EncodedImage { get; }

        /// <summary>
        /// Decodes on every access and returns a new array each time; an invalid Base64 string
        /// throws FormatException here, not in the constructor.
        /// </summary>
        public byte[] EncodedImageData => Convert.FromBase64String(EncodedImage);

        public ImageControl
        (
            string locatorId,
            string description,
            string encodedImage
        )
        {
            EnsureArg.IsNotNullOrWhiteSpace(locatorId, nameof(locatorId));
            EnsureArg.IsNotNullOrWhiteSpace(description, nameof(description));
            EnsureArg.IsNotNullOrWhiteSpace(encodedImage, nameof(encodedImage));
            LocatorIdentifier = locatorId;
            Description = description;
            EncodedImage = encodedImage;
        }
    }
}
