using System;
using MvvmCross.Localization;

namespace Dratanor.ConnectionManager.Core.Localization.Converters
{
    /// <summary>
    /// Localized names of enum values.
    /// </summary>
    public interface IEnumLocalization<TEnum> where TEnum : struct, Enum
    {
        string ValueToLocalizedString(TEnum value);
    }

    /// <summary>
    /// Looks "{EnumType}_{Value}" up in the "Enums" table; a value without a text keeps its name.
    /// </summary>
    internal sealed class EnumLocalization<TEnum> : IEnumLocalization<TEnum> where TEnum : struct, Enum
    {
        private readonly IMvxTextProvider textProvider;

        public EnumLocalization(IMvxTextProvider textProvider)
        {
            this.textProvider = textProvider;
        }

        public string ValueToLocalizedString(TEnum value)
        {
            var name = value.ToString();
            return textProvider.TryGetText(out var text, App.TextNamespace, TextProviderBuilder.EnumsTable, typeof(TEnum).Name + "_" + name) ? text : name;
        }
    }
}
