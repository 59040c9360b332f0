/*
 * A WPF multi-binding converter that chooses between two doubles using a bool and wraps the chosen
 * one in a GridLength, for row or column sizes. Invalid inputs give DependencyProperty.UnsetValue,
 * and the converter is one-way only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace JalraLix.Converter
{
    public class SwitchGridLengthMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// values[0]へbool、values[1]とvalues[2]へdoubleを設定します。
        /// values[0]がTrueであれば、values[1]をGridLengthへ変換し、
        /// values[0]がFalseであればvalues[2]をGridLengthへ変換します。
        /// valuesの要素数が3未満、または型が異なる場合は、DependencyProperty.UnsetValueを返します。
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Length < 3)
                return DependencyProperty.UnsetValue;

            if (!(values[0] is bool))
                return DependencyProperty.UnsetValue;

            if (!(values[1] is double))
                return DependencyProperty.UnsetValue;

            if (!(values[2] is double))
                return DependencyProperty.UnsetValue;

            bool selectCode = (bool)values[0];

            // The single-argument GridLength constructor uses pixel units. Example: {false, 100.0,
            // 250.0} gives a 250-pixel GridLength, while {true, 100.0, 250.0} gives 100 pixels.
            return selectCode ? new GridLength((double)values[1]) : new GridLength((double)values[2]);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings work. Writing back through this converter throws.
            throw new NotImplementedException();
        }
    }
}
