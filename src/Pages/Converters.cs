/*
 * Value converters for the pages' bindings: one negates a bool in both directions, one tests a
 * string for content, one dims picked items, and one loads menu icons as embedded SVGs.
 */
using System;
using System.Globalization;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace RandomPick.Pages.Converters
{
    public class InvertBool : ValueConverter<bool, bool>
    {
        public override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }

        public override bool ConvertBack(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            // Negating on the way back too keeps a two-way binding through this converter
            // consistent.
            return !value;
        }
    }

    public class StringNotEmpty : ValueConverter<string, bool>
    {
        public override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and empty both give false. A string of spaces counts as content and gives true.
            return !string.IsNullOrEmpty(value);
        }
    }

    /// <summary>
    /// A picked item is shown dimmed.
    /// </summary>
    public class OpacityFromBool : ValueConverter<bool, double>
    {
        public override double Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? 0.3 : 1;
        }
    }

    /// <summary>
    /// A menu icon name, e.g. "dice", to its SVG embedded as RandomPick.Svg.dice.svg.
    /// </summary>
    public class SvgPathConverter : ValueConverter<string, ImageSource>
    {
        public override ImageSource Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // The resource name is built from the value exactly as given, so "dice" looks for
            // RandomPick.Svg.dice.svg in this assembly.
            return SvgImageSource.FromResource($"RandomPick.Svg.{value}.svg", typeof(SvgPathConverter).Assembly);
        }
    }
}
