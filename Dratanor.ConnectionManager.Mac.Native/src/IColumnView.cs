using System.Diagnostics.CodeAnalysis;
using AppKit;
using Foundation;
using ObjCRuntime;
using CoreGraphics;
using CoreData;
using CoreLocation;
using UniformTypeIdentifiers;

namespace Dratanor.ConnectionManager.Mac.Native
{
	// @interface IColumnView : NSBox
	[BaseType (typeof(NSBox))]
	interface IColumnView
	{
		// +(IColumnView * _Nonnull)columnViewWithItems:(NSArray * _Nonnull)items delegate:(id _Nonnull)delegate;
		[Static]
		[Export ("columnViewWithItems:delegate:")]
		IColumnView ColumnViewWith (NSArray items, NSObject @delegate);

		// @property (assign, nonatomic) BOOL restoreButton;
		[Export ("restoreButton")]
		bool RestoreButton { get; set; }

		// @property (strong, nonatomic) NSIndexSet * selectedIndexes;
		[Export ("selectedIndexes", ArgumentSemantic.Strong)]
		NSIndexSet SelectedIndexes { get; set; }
	}
}
