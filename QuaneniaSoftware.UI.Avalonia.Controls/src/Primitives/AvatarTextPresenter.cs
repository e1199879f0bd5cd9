namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives
{
    using QuaneniaSoftware.Extensions;
    using global::Avalonia;
    using global::Avalonia.Controls;
    using global::Avalonia.Controls.Documents;
    using global::Avalonia.Media;
    using System;
    using System.Globalization;

    /// <summary>
    /// Renders the rounded Text property of an <see cref="Avatar"/> control.
    /// </summary>
    public class AvatarTextPresenter : Control
    {
        /// <summary>
        /// Identifies the <see cref="FontFamily"/> property.
        /// </summary>
        public static readonly StyledProperty<FontFamily> FontFamilyProperty;

        /// <summary>
        /// Identifies the <see cref="FontWeight"/> property.
        /// </summary>
        public static readonly StyledProperty<FontWeight> FontWeightProperty;

        /// <summary>
        /// Identifies the <see cref="Foreground"/> property.
        /// </summary>
        public static readonly StyledProperty<IBrush?> ForegroundProperty;

        /// <summary>
        /// Identifies the <see cref="Text"/> property.
        /// </summary>
        public static readonly StyledProperty<string?> TextProperty;

        /// <summary>
        /// Initializes the <see cref="AvatarTextPresenter"/> class.
        /// </summary>
        static AvatarTextPresenter()
        {
            FontFamilyProperty = TextElement.FontFamilyProperty.AddOwner<AvatarTextPresenter>();
            ForegroundProperty = TextElement.ForegroundProperty.AddOwner<AvatarTextPresenter>();
            FontWeightProperty = TextElement.FontWeightProperty.AddOwner<AvatarTextPresenter>();
            // One-way by default, since the presenter only displays text and never writes it back.
            TextProperty = AvaloniaProperty.Register<AvatarTextPresenter, string?>(nameof(Text), default(string), defaultBindingMode: global::Avalonia.Data.BindingMode.OneWay);
            // Every property that changes the drawn text forces a re-render; there is no custom
            // measure, so size does not depend on the text.
            Visual.AffectsRender<AvatarTextPresenter>(FontFamilyProperty, FontWeightProperty, ForegroundProperty, TextProperty);
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        /// <value>The font family.</value>
        public FontFamily FontFamily
        {
            get => GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        /// <summary>
        /// Gets or sets the font weight.
        /// </summary>
        /// <value>The font weight.</value>
        public FontWeight FontWeight
        {
            get => GetValue(FontWeightProperty);
            set => SetValue(FontWeightProperty, value);
        }

        /// <summary>
        /// Gets or sets the foreground color.
        /// </summary>
        /// <value>The foreground color.</value>
        public IBrush? Foreground
        {
            get => GetValue(ForegroundProperty);
            set => SetValue(ForegroundProperty, value);
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string? Text
        {
            get => GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// Renders the specified text.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Render(DrawingContext context)
        {
            base.Render(context);

            var text = Text;
            // Null or empty text draws nothing beyond the base rendering.
            if (string.IsNullOrEmpty(text)) return;

            // Starts at half the height, never under 8; a 40 pixel badge begins at size 20.
            var fontSize = Math.Max(8, (0.5d * Bounds.Height).Round());

            var typeface = new Typeface(FontFamily, weight: FontWeight, stretch: FontStretch.Normal);

            FormattedText formattedText;
            double fontHypotenuse;
            double captionHypotenuse;
            do
            {
                formattedText = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, fontSize, Foreground);

                // The larger of width and height is used so both wide and tall text are bounded by
                // the same test.
                fontHypotenuse = Math.Max(formattedText.Width, formattedText.Height);

                // Reserves 35 percent of the height as padding; for a 40 pixel badge the text's
                // larger side must be at most 26 before the loop stops.
                captionHypotenuse = fontHypotenuse + (0.35 * Bounds.Height).Round();
                // Shrinks one point per pass and stops at 8, so long text may still overflow the
                // bounds at the minimum size.
                if (captionHypotenuse > Bounds.Height && fontSize > 8) fontSize = (fontSize - 1).Round();
                else break;
            }
            while (true);

            // Centred within the bounds; when the text is larger than the bounds the origin goes
            // negative and the text spills evenly on both sides.
            var origin = new Point((Bounds.Width - formattedText.Width) / 2, (Bounds.Height - formattedText.Height) / 2);
            context.DrawText(formattedText, origin);
        }
    }
}
