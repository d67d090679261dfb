// Constants the app passes to the native widget framework as plain ints (font types and sizes for
// +fontWithType:size:, list styles for -initWithStyle:superview:delegate:, link tags for
// -addLinkWithName:description:tag:alignment:image:frame:). The framework's headers are not in the
// tree, so the values are this port's own numbering, shared with the native-framework stand-in.
namespace Dratanor.ConnectionManager.Mac.Native {
	/// <summary>Font faces for IUtils.FontWithType.</summary>
	public static class FontType {
		public const int Regular = 0;
		public const int Normal = Regular;
		public const int Bold = 1;
		public const int Light = 2;
		public const int Black = 3;
		public const int Corsiva = 4;
		public const int TitleBar = 5;
		public const int Detail = 6;
	}

	/// <summary>Font faces of the connection-manager UI, the same numbering as FontType.</summary>
	public static class CMFontType {
		public const int Detail = FontType.Detail;
	}

	/// <summary>Styles of IListView.</summary>
	public static class IListType {
		public const int LEFT = 2;
	}

	public partial class IUtils {
		/// <summary>Font faces for FontWithType, as the framework names them on IUtils.</summary>
		public static class FontType {
			public const int Regular = global::Dratanor.ConnectionManager.Mac.Native.FontType.Regular;
			public const int Bold = global::Dratanor.ConnectionManager.Mac.Native.FontType.Bold;
			public const int Light = global::Dratanor.ConnectionManager.Mac.Native.FontType.Light;
		}

		/// <summary>Point sizes for FontWithType.</summary>
		public static class FontSize {
			public const int Small = 11;
			public const int Regular = 13;
			public const int Large = 17;
			public const int XLarge = 24;
		}
	}

	public partial class IAlert {
		/// <summary>Tags of the links an alert shows: the text block, the learn-more link, the default action.</summary>
		public static class Tag {
			public const int Default = 0;
			public const int Content = 1;
			public const int LearnMore = 2;
		}
	}

	public static class ITabControlExtensions {
		/// <summary>The six-argument form the app calls: no dragging type, no window identifier.</summary>
		public static void InsertItemWithTitle (this ITabControl tabControl, string title, string identifier, string maxTitle, string image, string colorName, global::AppKit.NSView view)
		{
			tabControl.InsertItemWithTitle (title, identifier, maxTitle, image, colorName, view, 0, null);
		}
	}

	/// <summary>Commands of IPanel's items, sent back with -sendAction: as the item's index.</summary>
	public enum NSEventActions {
		Open = 0,
		CreateSshGroup = 1,
		Edit = 2,
		Cut = 3,
		Copy = 4,
		Export = 5,
		Delete = 6
	}

	/// <summary>Kinds of change IListView reports with -itemWasChanged:type:.</summary>
	public enum ItemChange {
		Changed = 0,
		Locked = 1,
		IsSelecting = 2,
		Deleted = 3,
		Expand = 7,
		Collapse = 8
	}
}
