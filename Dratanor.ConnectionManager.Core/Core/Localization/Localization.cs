using System;
using Dratanor.ConnectionManager.Core.Localization.Converters;
using MvvmCross.Localization;

namespace Dratanor.ConnectionManager.Core.Localization
{
    /// <summary>
    /// Access to the localized texts outside the view models.
    /// </summary>
    public interface ILocalization
    {
        IEnumLocalization<TEnum> GetEnumLocalization<TEnum>() where TEnum : struct, Enum;

        /// <summary>
        /// Text of an error message key (from the "Errors" table).
        /// </summary>
        string GetErrorMessageText(string key);

        /// <summary>
        /// The texts of a view model type.
        /// </summary>
        IMvxLanguageBinder GetTextSource(Type viewModelType);
    }

    public class Localization : ILocalization
    {
        private readonly IMvxTextProvider textProvider;

        public Localization(IMvxTextProvider textProvider)
        {
            this.textProvider = textProvider;
        }

        public IEnumLocalization<TEnum> GetEnumLocalization<TEnum>() where TEnum : struct, Enum
        {
            return new EnumLocalization<TEnum>(textProvider);
        }

        public string GetErrorMessageText(string key)
        {
            return textProvider.TryGetText(out var text, App.TextNamespace, TextProviderBuilder.ErrorsTable, key) ? text : key;
        }

        public IMvxLanguageBinder GetTextSource(Type viewModelType)
        {
            return new MvxLanguageBinder(App.TextNamespace, viewModelType.Name);
        }
    }
}
