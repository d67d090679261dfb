// Stands in for the MvvmCross ResourceLoader plugin's MvxResourceLoader: a platform loader supplies
// GetResourceStream; text reading and existence checks are built on it.
using System;
using System.IO;
using MvvmCross.Base;

namespace MvvmCross.Plugin.ResourceLoader
{
    public abstract class MvxResourceLoader : IMvxResourceLoader
    {
        public virtual bool ResourceExists(string resourcePath)
        {
            var exists = false;
            GetResourceStream(resourcePath, stream => exists = stream != null);
            return exists;
        }

        public virtual string GetTextResource(string resourcePath)
        {
            string text = null;
            GetResourceStream(resourcePath, stream =>
            {
                if (stream == null)
                {
                    return;
                }
                using (var reader = new StreamReader(stream))
                {
                    text = reader.ReadToEnd();
                }
            });
            return text;
        }

        public abstract void GetResourceStream(string resourcePath, Action<Stream> streamAction);
    }
}
