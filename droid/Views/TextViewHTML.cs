/*
 * A TextView that renders its text as HTML through a ThemedHtmlParser. The XML constructor reads
 * styling attributes into fields in CommonInit. Initialize then builds the parser from the current
 * Text, pushes every setting into it and applies the result. The HasBoldText and HtmlOption
 * setters, and UpdateText, change the parser and rebuild the displayed spans. The LinkClicked
 * event forwards to the parser. A handler subscribed after text was applied takes effect only at
 * the next apply, for example through UpdateText.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    public class TextViewHTML : TextView
    {
        private ThemedHtmlParser _themedHtmlParser;
        private Color _highlightColor = Color.Transparent;
        /// <summary>
        /// Default link colour, replaced by the linkColor attribute when it is present.
        /// </summary>
        private Color _linkColor = Color.ParseColor("#3478F6");
        private bool _boldLinks;
        private GravityFlags _textAlignment = GravityFlags.Center;
        private Typeface _boldFont;
        private Typeface _normalFont;
        private bool _underlineLinks = true;
        private FromHtmlOptions _htmlOption;

        public event LinkClickEventHandler LinkClicked
        {
            add => _themedHtmlParser.LinkClicked += value;
            remove => _themedHtmlParser.LinkClicked -= value;
        }

        public bool HasBoldText
        {
            get => _boldLinks;
            set
            {
                _boldLinks = value;
                if (_themedHtmlParser != null)
                {
                    _themedHtmlParser.BoldLinks(value);
                    _themedHtmlParser.ApplyToTextView(this);
                }
            }
        }

        /// <summary>
        /// Initialize does not pass _htmlOption on, so the parser keeps its own compact mode until
        /// this setter runs.
        /// </summary>
        public FromHtmlOptions HtmlOption
        {
            get => _htmlOption;
            set
            {
                _htmlOption = value;
                if (_themedHtmlParser != null)
                {
                    _themedHtmlParser.HtmlOption(value);
                    _themedHtmlParser.ApplyToTextView(this);
                }
            }
        }

        public TextViewHTML(Context context) : this(context, null)
        {
        }

        public TextViewHTML(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
        {
            CommonInit(context, attributeSet);
            Initialize();
        }

        /// <summary>
        /// Fonts are given as font resource names. An unknown name gives identifier 0, GetFont then
        /// throws, and the catch leaves that font null.
        /// </summary>
        private void CommonInit(Context context, IAttributeSet attributeSet = null)
        {
            if (attributeSet != null)
            {
                var attributes = context.Theme.ObtainStyledAttributes(attributeSet, Resource.Styleable.TextViewHTML, 0, 0);
                var boldFontTtfFileName = attributes.GetString(Resource.Styleable.TextViewHTML_linkBoldFont);
                var normalFontTtfFileName = attributes.GetString(Resource.Styleable.TextViewHTML_hrefFont);
                _boldLinks = attributes.GetBoolean(Resource.Styleable.TextViewHTML_boldLinks, _boldLinks);
                _highlightColor = attributes.GetColor(Resource.Styleable.TextViewHTML_highlightColor, (int)_highlightColor);
                _linkColor = attributes.GetColor(Resource.Styleable.TextViewHTML_linkColor, (int)_linkColor);
                // Stored as gravity flags read from an int. When the attribute is absent the
                // default is Center.
                _textAlignment = (GravityFlags)attributes.GetInt(Resource.Styleable.TextViewHTML_textAlignment, (int)_textAlignment);
                _underlineLinks = attributes.GetBoolean(Resource.Styleable.TextViewHTML_underlineLinks, _underlineLinks);

                try
                {
                    if (boldFontTtfFileName != null)
                        _boldFont = Resources.GetFont(Resources.GetIdentifier(boldFontTtfFileName, "font",
                            context.PackageName));
                    if (normalFontTtfFileName != null)
                        _normalFont = Resources.GetFont(Resources.GetIdentifier(normalFontTtfFileName, "font",
                            context.PackageName));
                }

                catch (Exception)
                {
                    /* Ignored, just don't modify any fonts */
                }

                // Recycled only after every value has been read.
                attributes.Recycle();
            }
        }

        public void Initialize()
        {
            // On the first call the current Text, such as android:text from XML, becomes the raw
            // HTML. Later calls keep the existing parser and its HTML and only reapply the
            // settings.
            if (_themedHtmlParser == null)
                _themedHtmlParser = new ThemedHtmlParser(Text);

            _themedHtmlParser
                .BoldLinks(_boldLinks)
                .HighlightColor(_highlightColor)
                .LinkColor(_linkColor)
                .TextAlignment(_textAlignment)
                .UnderlineLinks(_underlineLinks)
                .BoldFont(_boldFont)
                .NormalFont(_normalFont)
                .ApplyToTextView(this);
        }

        public void UpdateText(string rawHtml)
        {
            // Replaces the HTML and rebuilds all spans using the current settings.
            _themedHtmlParser
                .UpdateText(rawHtml)
                .ApplyToTextView(this);
        }
    }
}
