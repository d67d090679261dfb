// Stands in for Apple platform namespaces that the bindings only import (using directives) and
// never use a type from: CoreLocation, Network, ModelIO, SceneKit, QuartzCore, CoreData,
// UniformTypeIdentifiers, CoreImage, CoreMedia, CoreText, CoreVideo, Metal, SystemConfiguration.
// A namespace exists in C# only through a type, so each holds one empty type.
namespace CoreLocation { public static class NamespacePlaceholder { } }
namespace Network { public static class NamespacePlaceholder { } }
namespace ModelIO { public static class NamespacePlaceholder { } }
namespace SceneKit { public static class NamespacePlaceholder { } }
namespace QuartzCore { public static class NamespacePlaceholder { } }
namespace CoreData { public static class NamespacePlaceholder { } }
namespace UniformTypeIdentifiers { public static class NamespacePlaceholder { } }
namespace CoreImage { public static class NamespacePlaceholder { } }
namespace CoreMedia { public static class NamespacePlaceholder { } }
namespace CoreText { public static class NamespacePlaceholder { } }
namespace CoreVideo { public static class NamespacePlaceholder { } }
namespace Metal { public static class NamespacePlaceholder { } }
namespace SystemConfiguration { public static class NamespacePlaceholder { } }
