// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
// JavaSeed only has a using line for this namespace; nothing in it is used.
namespace ICSharpCode.TextEditor.Gui.CompletionWindow
{
	/// <summary>Keeps the namespace in the assembly.</summary>
	internal static class CompletionWindowPlaceholder
	{
	}
}
