// Stands in for MvvmCross's IMvxResourceLoader: reads resources shipped with the app by path.
using System;
using System.IO;

namespace MvvmCross.Base
{
    public interface IMvxResourceLoader
    {
        bool ResourceExists(string resourcePath);

        /// <summary>
        /// The resource's text, or null when there is no such resource.
        /// </summary>
        string GetTextResource(string resourcePath);

        /// <summary>
        /// Calls streamAction with the resource's stream (null when there is no such resource).
        /// </summary>
        void GetResourceStream(string resourcePath, Action<Stream> streamAction);
    }
}
