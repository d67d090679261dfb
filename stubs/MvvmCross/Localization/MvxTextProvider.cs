// Stands in for MvvmCross.Localization: IMvxTextProvider (texts by namespace, type key and name), a
// dictionary-backed provider, and the language binder that view models use as their text source.
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;

namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);

        string GetText(string namespaceKey, string typeKey, string name, params object[] formatArgs);

        bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name);
    }

    /// <summary>
    /// Keeps texts in memory. With maskErrors a missing text comes back as its name (and is logged);
    /// otherwise it throws KeyNotFoundException.
    /// </summary>
    public class MvxDictionaryTextProvider : IMvxTextProvider
    {
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();
        private readonly bool maskErrors;

        public MvxDictionaryTextProvider(bool maskErrors = true)
        {
            this.maskErrors = maskErrors;
        }

        private static string MakeKey(string namespaceKey, string typeKey, string name)
        {
            return $"{namespaceKey}|{typeKey}|{name}";
        }

        public void AddOrReplace(string namespaceKey, string typeKey, string name, string value)
        {
            lock (texts)
            {
                texts[MakeKey(namespaceKey, typeKey, name)] = value;
            }
        }

        public void Clear()
        {
            lock (texts)
            {
                texts.Clear();
            }
        }

        public bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name)
        {
            lock (texts)
            {
                return texts.TryGetValue(MakeKey(namespaceKey, typeKey, name), out textValue);
            }
        }

        public string GetText(string namespaceKey, string typeKey, string name)
        {
            if (TryGetText(out var text, namespaceKey, typeKey, name))
            {
                return text;
            }
            if (!maskErrors)
            {
                throw new KeyNotFoundException($"No text for {namespaceKey}|{typeKey}|{name}.");
            }
            MvxLogHost.Default.LogWarning("No text for {Namespace}|{Type}|{Name}", namespaceKey, typeKey, name);
            return name;
        }

        public string GetText(string namespaceKey, string typeKey, string name, params object[] formatArgs)
        {
            var format = GetText(namespaceKey, typeKey, name);
            return formatArgs == null || formatArgs.Length == 0 ? format : string.Format(CultureInfo.CurrentUICulture, format, formatArgs);
        }
    }

    public interface IMvxLanguageBinder
    {
        string GetText(string entryKey);

        string GetText(string entryKey, params object[] args);
    }

    /// <summary>
    /// Texts of one namespace and type key, from the IMvxTextProvider registered in IoC (resolved on
    /// first use).
    /// </summary>
    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        private readonly string namespaceName;
        private readonly string typeName;
        private IMvxTextProvider textProvider;

        public MvxLanguageBinder(string namespaceName = null, string typeName = null)
        {
            this.namespaceName = namespaceName;
            this.typeName = typeName;
        }

        public MvxLanguageBinder(Type type) : this(type.Namespace, type.Name)
        {
        }

        private IMvxTextProvider TextProvider => textProvider ??= Mvx.IoCProvider.Resolve<IMvxTextProvider>();

        public virtual string GetText(string entryKey)
        {
            return TextProvider.GetText(namespaceName, typeName, entryKey);
        }

        public virtual string GetText(string entryKey, params object[] args)
        {
            return TextProvider.GetText(namespaceName, typeName, entryKey, args);
        }
    }
}
