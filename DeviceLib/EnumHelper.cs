using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.ComponentModel;

namespace DeviceLib
{
    /// <summary>
    /// This class provides some helper methods to work with enumerations.
    /// It can be used for example within an XAML data binding to provide lists of 
    /// enumeration values and descriptions.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Returns the description of an enumeration value.
        /// </summary>
        public static string Description(this System.Enum value)
        {
            // The DescriptionAttribute lookup also matches subclasses such as
            // LocalizedDescriptionAttribute. Without one, underscores become spaces, e.g.
            // Not_Started gives "Not Started".
            object[] attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Any() ? (attributes.First() as DescriptionAttribute).Description : value.ToString().Replace("_", " ");
        }

        /// <summary>
        /// Provides a list of all values and their descriptions for a given enumeration type.
        /// The list can be used as one time data source to show localized enumeration values.
        /// </summary>
        public static IEnumerable<ValueDescription> GetAllValuesAndDescriptions(Type t)
        {
            if (!t.IsEnum)
                throw new ArgumentException("t must be an enum type");

            // ToList evaluates every description once, in the culture current at call time. A
            // later culture change needs a new call.
            return (from System.Enum e in Enum.GetValues(t) select new ValueDescription() { Value = e, Description = e.Description() }).ToList();
        }
    }

    /// <summary>
    /// Wraps an enumeration value and provides the description from the enumeration field.
    /// </summary>
    public class ValueDescription
    {
        public object Value
        {
            get;
            set;
        }

        public object Description
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Implementation of an IValueConverter, which converts any enumeration value to 
    /// an IEnumerable of ValueDescriptions.
    /// 
    /// Usage: Use it to bind an IEnumerable of ValueDescriptions to i.e. the ItemsSource of a ComboBox, 
    /// where the enumeration is defined as ItemsSource value.
    /// This allows the ComboBox to show descriptions of enumeration fields and it automatically shows the right values 
    /// according to the actual language of the system.
    /// 
    /// Example XAML:
    /// <ComboBox ItemsSource="{Binding Source={x:Type local:MyEnum}, Converter={local:EnumToCollectionConverter}}"
    ///           DisplayMemberPath="Description"
    ///           SelectedValuePath="Value"
    ///           SelectedValue="{Binding MyProperty}" />
    /// </summary>
    [ValueConversion(typeof(Enum), typeof(IEnumerable<ValueDescription>))]
    public class EnumToCollectionConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The enum type itself (as in the example) or a value of it.
            return EnumHelper.GetAllValuesAndDescriptions(value as Type ?? value.GetType());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back always yields null.
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning this lets the converter be used directly as a markup extension in XAML,
            // without a resource entry.
            return this;
        }
    }
}
