/*
 * Loads its view from the SelectSecretView nib and adds nothing else.
 */
using System.Web;
using AppKit;
using Foundation;

namespace Dratanor.ConnectionManager.Mac
{
    public class SelectSecretView : NSViewController
    {
        public override string NibName => "SelectSecretView";
    }
}
