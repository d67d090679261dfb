using AppKit;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// A controller that supplies the Edit menu commands while it is active. Controllers form a
    /// stack by Level (0 sidebar, 1 content, 2 dialogs); a transparent one lets the level below
    /// fill the commands it lacks.
    /// </summary>
    public interface ICopyPasteController
    {
        int Level { get; }

        bool IsTranparent { get; }

        bool ShortcutsBlocked { get; }

        IMvxCommand PasteCommand { get; }

        IMvxCommand CopyCommand { get; }

        IMvxCommand CutCommand { get; }

        IMvxCommand SelectAllCommand { get; }

        /// <summary>
        /// Filter (search) text field of the controller, if any
        /// </summary>
        NSTextField Filter { get; }
    }
}
