/*
 * Turns an EditText into a row of code boxes that it paints itself. The real text, cursor and
 * background are made transparent. Once CodeInput is assigned, Draw asks it for one rectangle per
 * box and paints the box drawable with the character at that index centered inside. Focus and
 * touch keep the caret at the end of the text, and the soft keyboard is hidden when the text
 * reaches the XML maxLength. Without the box drawable or CodeInput, plain EditText drawing is
 * used.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid.Views
{
  
    public class VerificationCode : EditText
    {
        private const string XML_NAMESPACE_ANDROID = "http://schemas.android.com/apk/res/android";
        private const float DefaultHeightScale = 4f / 3f;

        private Drawable _boxBackground;
        private readonly int _numberOfBoxes;
        private float _heightScale;
        public CodeInput CodeInput { get; internal set; }

        public VerificationCode(Context context)
            : this(context, null)
        {
        }

        public VerificationCode(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }
        
        public VerificationCode(Context context, IAttributeSet attrs, int defStyle) 
            : base(context, attrs, defStyle)
        {
            // The box count comes from android:maxLength in the layout XML and is 0 when that
            // attribute, or the attribute set itself, is missing.
            _numberOfBoxes = attrs?.GetAttributeIntValue(XML_NAMESPACE_ANDROID, "maxLength", 0) ?? 0;
            _heightScale = attrs == null ? DefaultHeightScale : GetHeightScaleFromAttrs(attrs);
            Initialize();
        }

        private float GetHeightScaleFromAttrs(IAttributeSet attrs)
        {
            float heightScale = DefaultHeightScale;
            var typedArray = Context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.VerificationCode, 0, 0);
            try
            {
                var heightScaleFromParams = typedArray.GetString(Resource.Styleable.VerificationCode_BoxHeightScale);
                if (!string.IsNullOrWhiteSpace(heightScaleFromParams))
                    heightScale = (float) Convert.ToDouble(heightScaleFromParams, System.Globalization.CultureInfo.InvariantCulture);
            }
            finally
            {
                typedArray.Recycle();
            }

            return heightScale;
        }

        private void Initialize()
        {
#pragma warning disable 618
            // When the drawable is null, no handlers are attached and Draw falls back to the base
            // drawing.
            _boxBackground = Context.Resources.GetDrawable(Resource.Drawable.verification_code_box);
            if (_boxBackground != null)
            {
                MovementMethod = null;
                SetCursorVisible(false);
                SetBackgroundColor(Color.Transparent);
                SetTextColor(Color.Transparent);

                FocusChange += (sender, e) =>
                {
                    if (e.HasFocus)
                    {
                        SetSelection(Text.Length, Text.Length);
                    }
                };

                Touch += (sender, e) =>
                {
                    // Runs the normal touch handling itself, then moves the caret to the end and
                    // marks the event handled.
                    OnTouchEvent(e.Event);
                    SetSelection(Text.Length, Text.Length);
                    e.Handled = true;
                };
                TextChanged += (sender, e) =>
                {
                    var inputMethodManager = (InputMethodManager) Context.GetSystemService(Context.InputMethodService);
                    // Hides the keyboard when the text length equals the box count; with a count
                    // of 0, this matches whenever the text is emptied.
                    if (e.Text.Count() == _numberOfBoxes)
                    {
                        inputMethodManager.HideSoftInputFromWindow(this.WindowToken, 0);
                    }
                };
            }
#pragma warning restore 618
        }

        public override void Draw(Canvas canvas)
        {
            if (_boxBackground == null || CodeInput == null)
            {
                base.Draw(canvas);
                return;
            }

            int charIndex = 0;
            var boxes = CodeInput.GenerateBoxRectangles(MeasuredWidth, _heightScale).ToList();
            foreach (var box in boxes)
            {
                // Only the first box's height is compared; assigning LayoutParameters requests a
                // new layout, so this check keeps later draws from doing it again.
                if (charIndex == 0 && LayoutParameters.Height != box.Height)
                {
                    var layoutParameters = LayoutParameters;
                    layoutParameters.Height = box.Height;
                    LayoutParameters = layoutParameters;
                }

                var rect = new Rect(box.X, box.Y, box.X + box.Width, box.Y + box.Height);
                DrawRect(canvas, rect);
                // Boxes past the end of the text are drawn empty; text "12" in four boxes, for
                // example, fills only the first two.
                if (charIndex < Text.Length) DrawText(canvas, rect, $"{Text[charIndex]}");
                charIndex++;
            }
        }

        private void DrawRect(Canvas canvas, Rect rect)
        {
            _boxBackground.SetBounds(rect.Left, rect.Top, rect.Right, rect.Bottom);
            _boxBackground.Draw(canvas);
        }

        private void DrawText(Canvas canvas, Rect rect, string text)
        {
            var textPaint = new Paint
            {
                Color = Color.Gray,
                TextSize = Resources.GetDimensionPixelSize(Resource.Dimension.verification_code_text_size),
                AntiAlias = true,
            };

            textPaint.SetTypeface(Typeface);
            var bounds = new Rect();
            textPaint.GetTextBounds(text, 0, 1, bounds);

            // Centers the glyph: with rect (0,0,100,40) and bounds of 20 by 30, x = 50 - 10 = 40,
            // and the baseline y = 20 + 15 = 35.
            canvas.DrawText(text,
                    rect.Left + rect.Width() / 2f - bounds.Width() / 2f,
                    rect.Top + rect.Height() / 2 + bounds.Height() / 2f,
                    textPaint);
        }
    }
}
