/*
 * Typed base for Xamarin.Forms binding converters: subclasses implement the typed Convert, and the
 * untyped IValueConverter methods cast the incoming object and forward to it. Overriding
 * ConvertBack is optional, and the untyped wrapper turns its default exception, or a failed cast,
 * into default(TFrom).
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace RandomPick
{
    public abstract class ValueConverter<TFrom, TTo> : IValueConverter
    {
        public abstract TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null source yields default(TTo), for example false when TTo is bool, without
            // calling the subclass.
            if (value == null)
                return default(TTo);

            // A non-null value of another type throws InvalidCastException here, because only
            // ConvertBack catches errors.
            var valueAsT = (TFrom)value;
            return Convert(valueAsT, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return ConvertBack((TTo)value, targetType, parameter, culture);
            }
            catch (Exception)
            {
                return default(TFrom);
            }
        }

        public virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
} 
