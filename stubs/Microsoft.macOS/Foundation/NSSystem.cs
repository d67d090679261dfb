// Stands in for Foundation.NSNotification, NSNotificationCenter, NSBundle, NSProcessInfo, NSThread,
// NSRunLoop, NSFileManager, NSAttributedString, NSAppleEventManager and NSAppleEventDescriptor of
// Apple's platform assembly, backed by the process, its files (Info.plist beside the program)
// and managed threads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using AppKit;
using ObjCRuntime;

namespace Foundation
{
    [Register ("NSNotification", true)]
    public class NSNotification : NSObject
    {
        public NSNotification (NSString name, NSObject obj, NSDictionary userInfo)
        {
            Name = name;
            Object = obj;
            UserInfo = userInfo;
        }

        public NSString Name { get; }

        public NSObject Object { get; }

        public NSDictionary UserInfo { get; }
    }

    [Register ("NSNotificationCenter", true)]
    public class NSNotificationCenter : NSObject
    {
        sealed class Observer : NSObject
        {
            public NSString Name;
            public NSObject Source;
            public Action<NSNotification> Handler;
            public NSObject Target;
            public Selector Selector;
        }

        static readonly NSNotificationCenter defaultCenter = new NSNotificationCenter ();

        readonly List<Observer> observers = new List<Observer> ();

        public static NSNotificationCenter DefaultCenter => defaultCenter;

        public virtual NSObject AddObserver (NSString aName, Action<NSNotification> notify, NSObject fromObject)
        {
            var observer = new Observer { Name = aName, Handler = notify, Source = fromObject };
            lock (observers)
                observers.Add (observer);
            return observer;
        }

        public virtual NSObject AddObserver (NSString aName, Action<NSNotification> notify) => AddObserver (aName, notify, null);

        public virtual void AddObserver (NSObject observer, Selector aSelector, NSString aName, NSObject anObject)
        {
            lock (observers)
                observers.Add (new Observer { Name = aName, Target = observer, Selector = aSelector, Source = anObject });
        }

        public virtual void RemoveObserver (NSObject observer)
        {
            lock (observers)
                observers.RemoveAll (item => item == observer || item.Target == observer);
        }

        public virtual void RemoveObserver (NSObject observer, NSString aName, NSObject anObject)
        {
            lock (observers)
                observers.RemoveAll (item => (item == observer || item.Target == observer) && (aName is null || item.Name == aName) && (anObject is null || item.Source == anObject));
        }

        public virtual void PostNotification (NSNotification notification)
        {
            Observer [] matching;
            lock (observers)
                matching = observers.Where (item => (item.Name is null || item.Name == notification.Name) && (item.Source is null || item.Source == notification.Object)).ToArray ();
            foreach (var observer in matching) {
                observer.Handler?.Invoke (notification);
                if (observer.Target is not null && observer.Selector is not null)
                    Runtime.SendVoid (observer.Target.Handle, observer.Selector.Handle, notification.Handle);
            }
        }

        public virtual void PostNotificationName (NSString aName, NSObject anObject) => PostNotification (new NSNotification (aName, anObject, null));

        public virtual void PostNotificationName (NSString aName, NSObject anObject, NSDictionary aUserInfo) => PostNotification (new NSNotification (aName, anObject, aUserInfo));

        public virtual void PostNotificationName (string aName, NSObject anObject) => PostNotificationName (new NSString (aName), anObject);
    }

    [Register ("NSBundle", true)]
    public class NSBundle : NSObject
    {
        static NSBundle main;
        NSDictionary infoDictionary;

        NSBundle (string path)
        {
            BundlePath = path;
        }

        /// <summary>The program's own bundle: the folder the program runs from, with its Info.plist.</summary>
        public static NSBundle MainBundle => main ??= new NSBundle (AppContext.BaseDirectory.TrimEnd (Path.DirectorySeparatorChar));

        /// <summary>A bundle at a path: a folder (an .app holds Contents/Info.plist); null when there is none.</summary>
        public static NSBundle FromPath (string path) => Directory.Exists (path) ? new NSBundle (path) : null;

        public virtual string BundlePath { get; }

        public virtual string ResourcePath => Directory.Exists (Path.Combine (BundlePath, "Contents", "Resources")) ? Path.Combine (BundlePath, "Contents", "Resources") : BundlePath;

        public virtual NSDictionary InfoDictionary => infoDictionary ??= LoadInfo ();

        /// <summary>
        /// When Info.plist has no CFBundleIdentifier, this stub falls back to the entry assembly's
        /// name, while the platform gives null.
        /// </summary>
        public virtual string BundleIdentifier => ObjectForInfoDictionary ("CFBundleIdentifier")?.ToString () ?? System.Reflection.Assembly.GetEntryAssembly ()?.GetName ().Name;

        public virtual string ExecutablePath {
            get {
                var name = ObjectForInfoDictionary ("CFBundleExecutable")?.ToString ();
                if (name is not null) {
                    var inContents = Path.Combine (BundlePath, "Contents", "MacOS", name);
                    return File.Exists (inContents) ? inContents : Path.Combine (BundlePath, name);
                }
                return this == main ? Environment.ProcessPath : null;
            }
        }

        public virtual NSObject ObjectForInfoDictionary (string key) => InfoDictionary [key];

        public virtual string PathForResource (string name, string ofType)
        {
            var file = Path.Combine (ResourcePath, string.IsNullOrEmpty (ofType) ? name : name + "." + ofType);
            return File.Exists (file) ? file : null;
        }

        NSDictionary LoadInfo ()
        {
            foreach (var candidate in new [] { Path.Combine (BundlePath, "Info.plist"), Path.Combine (BundlePath, "Contents", "Info.plist") }) {
                if (File.Exists (candidate)) {
                    try {
                        // Only XML property lists are parsed. A binary Info.plist, which the
                        // platform reads, throws here, and the bundle ends up with an empty info
                        // dictionary.
                        var root = XDocument.Load (candidate).Root?.Elements ().FirstOrDefault ();
                        if (PropertyList.Read (root) is NSDictionary dictionary)
                            return dictionary;
                    } catch (Exception) {
                        // An unreadable Info.plist reads as empty.
                    }
                }
            }
            return new NSDictionary ();
        }
    }

    /// <summary>Reads XML property lists (dict, array, string, integer, real, true, false, data, date).</summary>
    public static class PropertyList
    {
        public static NSObject Read (XElement element)
        {
            if (element is null)
                return null;
            switch (element.Name.LocalName) {
            case "dict": {
                var dictionary = new NSMutableDictionary ();
                var children = element.Elements ().ToList ();
                for (int i = 0; i + 1 < children.Count; i += 2)
                    dictionary [new NSString (children [i].Value)] = Read (children [i + 1]);
                return dictionary;
            }
            case "array": {
                var array = new NSMutableArray ();
                foreach (var child in element.Elements ())
                    array.Add (Read (child) ?? NSNull.Null);
                return array;
            }
            case "string": return new NSString (element.Value);
            case "integer": return NSNumber.FromInt64 (long.Parse (element.Value.Trim (), System.Globalization.CultureInfo.InvariantCulture));
            case "real": return NSNumber.FromDouble (double.Parse (element.Value.Trim (), System.Globalization.CultureInfo.InvariantCulture));
            case "true": return NSNumber.FromBoolean (true);
            case "false": return NSNumber.FromBoolean (false);
            case "data": return NSData.FromArray (Convert.FromBase64String (element.Value.Trim ()));
            case "date": return (NSDate) DateTime.Parse (element.Value.Trim (), System.Globalization.CultureInfo.InvariantCulture);
            default: return null;
            }
        }
    }

    [Register ("NSProcessInfo", true)]
    public class NSProcessInfo : NSObject
    {
        static readonly NSProcessInfo info = new NSProcessInfo ();

        public static NSProcessInfo ProcessInfo => info;

        public virtual string [] Arguments => Environment.GetCommandLineArgs ();

        public virtual string OperatingSystemVersionString => Environment.OSVersion.VersionString;

        /// <summary>
        /// Reports the memory the garbage collector may use. A container or configured heap limit
        /// can make this smaller than the machine's installed memory, which the platform reports.
        /// </summary>
        public virtual ulong PhysicalMemory => (ulong) GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes;

        public virtual int ProcessIdentifier => Environment.ProcessId;

        public virtual string ProcessName => System.Diagnostics.Process.GetCurrentProcess ().ProcessName;

        public virtual string HostName => Environment.MachineName;

        public virtual nint ProcessorCount => Environment.ProcessorCount;
    }

    [Register ("NSThread", true)]
    public class NSThread : NSObject
    {
        static int mainThreadId = -1;
        readonly int managedThreadId;

        NSThread (int managedThreadId)
        {
            this.managedThreadId = managedThreadId;
        }

        /// <summary>Marks the calling thread as the main thread (the run loop does this; otherwise the first thread to ask).</summary>
        public static void MarkMainThread () => mainThreadId = Environment.CurrentManagedThreadId;

        static int MainThreadId {
            get {
                // The platform knows the process's main thread. Here, unless MarkMainThread ran
                // first, whichever thread reads this first becomes the main thread, so an early
                // read from a worker thread makes IsMain false on the true main thread.
                if (mainThreadId < 0)
                    Interlocked.CompareExchange (ref mainThreadId, Environment.CurrentManagedThreadId, -1);
                return mainThreadId;
            }
        }

        public static NSThread Current => new NSThread (Environment.CurrentManagedThreadId);

        public static bool IsMain => Environment.CurrentManagedThreadId == MainThreadId;

        public virtual bool IsMainThread => managedThreadId == MainThreadId;

        public static NSThread MainThread => new NSThread (MainThreadId);
    }

    [Register ("NSRunLoop", true)]
    public class NSRunLoop : NSObject
    {
        static readonly NSRunLoop main = new NSRunLoop ();

        public static NSRunLoop Main => main;

        /// <summary>
        /// Every thread gets the single main run loop here, while on the platform each thread has
        /// its own run loop.
        /// </summary>
        public static NSRunLoop Current => main;
    }

    [Register ("NSFileManager", true)]
    public class NSFileManager : NSObject
    {
        static readonly NSFileManager defaultManager = new NSFileManager ();

        public static NSFileManager DefaultManager => defaultManager;

        public virtual bool FileExists (string path) => File.Exists (path) || Directory.Exists (path);

        public virtual bool CreateDirectory (string path, bool createIntermediates, NSDictionary attributes, out NSError error)
        {
            error = null;
            try {
                if (!createIntermediates && !Directory.Exists (Path.GetDirectoryName (path)))
                    throw new DirectoryNotFoundException (path);
                Directory.CreateDirectory (path);
                return true;
            } catch (Exception e) {
                // Every failure gets code 513 here whatever its cause, with the exception's
                // message as the description, while the platform picks the code from the cause.
                error = new NSError (new NSString ("NSCocoaErrorDomain"), 513, new NSDictionary (NSError.LocalizedDescriptionKey, new NSString (e.Message)));
                return false;
            }
        }

        public virtual string [] GetDirectoryContent (string path, out NSError error)
        {
            error = null;
            // A Mac lists its mounted volumes in /Volumes; where there is none, this machine's
            // mounted disks (their mount points) stand in for them.
            if (Path.TrimEndingDirectorySeparator (path) == "/Volumes" && !Directory.Exists (path))
                return DriveInfo.GetDrives ().Where (drive => drive.DriveType is DriveType.Fixed or DriveType.Removable or DriveType.Network or DriveType.CDRom).Select (drive => drive.Name).Distinct ().ToArray ();
            try {
                return Directory.EnumerateFileSystemEntries (path).Select (Path.GetFileName).ToArray ();
            } catch (Exception e) {
                // Any failure, not only a missing folder, reports code 260 here, while the
                // platform reports a code for each cause.
                error = new NSError (new NSString ("NSCocoaErrorDomain"), 260, new NSDictionary (NSError.LocalizedDescriptionKey, new NSString (e.Message)));
                return Array.Empty<string> ();
            }
        }

        public virtual bool Remove (string path, out NSError error)
        {
            error = null;
            try {
                if (Directory.Exists (path))
                    Directory.Delete (path, true);
                else
                    File.Delete (path);
                return true;
            } catch (Exception e) {
                // Every failure reports code 4 here, unlike the platform, whose code follows the
                // cause.
                error = new NSError (new NSString ("NSCocoaErrorDomain"), 4, new NSDictionary (NSError.LocalizedDescriptionKey, new NSString (e.Message)));
                return false;
            }
        }
    }

    [Register ("NSAttributedString", true)]
    public class NSAttributedString : NSObject
    {
        public NSAttributedString (string str)
        {
            Value = str ?? string.Empty;
        }

        public NSAttributedString (string str, NSStringAttributes attributes) : this (str)
        {
            Attributes = attributes;
        }

        /// <summary>
        /// The attributes dictionary is dropped, so Attributes stays null and Size measures without
        /// them, unlike the platform string, which keeps its attributes.
        /// </summary>
        public NSAttributedString (string str, NSDictionary attributes) : this (str)
        {
        }

        public string Value { get; }

        public NSStringAttributes Attributes { get; }

        public nint Length => Value.Length;

        public CoreGraphics.CGSize Size => Value.StringSize (Attributes);

        /// <summary>
        /// Draws nothing in this stub, while the platform draws the string into the rectangle.
        /// </summary>
        public void DrawInRect (CoreGraphics.CGRect rect)
        {
        }

        /// <summary>
        /// Draws nothing in this stub, while the platform draws the string at the point.
        /// </summary>
        public void DrawString (CoreGraphics.CGPoint point)
        {
        }

        public override string ToString () => Value;
    }

    public enum AEEventClass : uint
    {
        Internet = 0x4755524c,
        AppleEvent = 0x61657674,
    }

    public enum AEEventID : uint
    {
        GetUrl = 0x4755524c,
        OpenApplication = 0x6f617070,
        OpenDocuments = 0x6f646f63,
        QuitApplication = 0x71756974,
    }

    [Register ("NSAppleEventDescriptor", true)]
    public class NSAppleEventDescriptor : NSObject
    {
        readonly Dictionary<uint, NSAppleEventDescriptor> parameters = new Dictionary<uint, NSAppleEventDescriptor> ();

        public NSAppleEventDescriptor (string stringValue)
        {
            StringValue = stringValue;
        }

        public NSAppleEventDescriptor (AEEventClass eventClass, AEEventID eventId)
        {
            EventClass = eventClass;
            EventID = eventId;
        }

        public AEEventClass EventClass { get; }

        public AEEventID EventID { get; }

        public virtual string StringValue { get; }

        public virtual void SetParamDescriptorforKeyword (NSAppleEventDescriptor descriptor, uint keyword) => parameters [keyword] = descriptor;

        public virtual NSAppleEventDescriptor ParamDescriptorForKeyword (uint keyword) => parameters.TryGetValue (keyword, out var descriptor) ? descriptor : null;
    }

    [Register ("NSAppleEventManager", true)]
    public class NSAppleEventManager : NSObject
    {
        static readonly NSAppleEventManager shared = new NSAppleEventManager ();

        readonly Dictionary<(AEEventClass, AEEventID), (NSObject Target, Selector Handler)> handlers = new Dictionary<(AEEventClass, AEEventID), (NSObject, Selector)> ();

        public static NSAppleEventManager SharedAppleEventManager => shared;

        public virtual void SetEventHandler (NSObject target, Selector handler, AEEventClass eventClass, AEEventID eventID)
        {
            lock (handlers)
                handlers [(eventClass, eventID)] = (target, handler);
        }

        public virtual void RemoveEventHandler (AEEventClass eventClass, AEEventID eventID)
        {
            lock (handlers)
                handlers.Remove ((eventClass, eventID));
        }

        /// <summary>Delivers an Apple event to the handler registered for its class and id (what the system does when, say, a URL is opened).</summary>
        public bool Dispatch (NSAppleEventDescriptor appleEvent)
        {
            (NSObject Target, Selector Handler) entry;
            lock (handlers) {
                if (!handlers.TryGetValue ((appleEvent.EventClass, appleEvent.EventID), out entry))
                    return false;
            }
            Runtime.SendVoid (entry.Target.Handle, entry.Handler.Handle, appleEvent.Handle, new NSAppleEventDescriptor (null).Handle);
            return true;
        }
    }
}
