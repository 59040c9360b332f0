/*
 * A WPF multi-binding converter that chooses between two doubles using a bool. Convert validates
 * every input and returns DependencyProperty.UnsetValue when it rejects one. The converter is
 * one-way only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace JalraLix.Converter
{
    public class SwitchDoubleMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// values[0]へbool、values[1]とvalues[2]へdoubleを設定します。
        /// values[0]がTrueであれば、values[1]を返し、
        /// values[0]がFalseであればvalues[2]を返します。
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

            // Example: {true, 10.0, 20.0} gives 10.0 and {false, 10.0, 20.0} gives 20.0. A boxed
            // int such as 10 fails the double checks above and gives UnsetValue.
            bool selectCode = (bool)values[0];

            return selectCode ? (double)values[1] : (double)values[2];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings work. A binding that writes back to the sources throws here.
            throw new NotImplementedException();
        }
    }
}
