// Constants the app passes to the native UI framework as plain ints. The framework's headers are not
// in the tree, so the values are this port's own numbering, shared with the native-framework stand-in.
namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	/// <summary>Parts of the explorer's action panel: its main button and its connection-type popup.</summary>
	public enum PanelPartType {
		Primary = 0,
		Secondary = 1
	}
}
