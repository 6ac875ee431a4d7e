// Stand-in for the ICSharpCode.TextEditor package, which no registry here serves.
// Highlighters are only looked up by file extension; nothing is coloured.
using System;
using System.IO;

namespace ICSharpCode.TextEditor.Document
{
	public interface IHighlightingStrategy
	{
		string Name { get; }

		/// <summary>File extensions with the dot, e.g. ".java".</summary>
		string[] Extensions { get; }
	}

	internal sealed class DefaultHighlightingStrategy : IHighlightingStrategy
	{
		readonly string name;
		readonly string[] extensions;

		internal DefaultHighlightingStrategy(string name, params string[] extensions)
		{
			this.name = name;
			this.extensions = extensions;
		}

		public string Name
		{
			get { return name; }
		}

		public string[] Extensions
		{
			get { return extensions; }
		}
	}

	public class HighlightingManager
	{
		static readonly HighlightingManager manager = new HighlightingManager();

		readonly IHighlightingStrategy defaultStrategy = new DefaultHighlightingStrategy("Default");
		readonly IHighlightingStrategy[] strategies = {
			new DefaultHighlightingStrategy("Java", ".java"),
			new DefaultHighlightingStrategy("XML", ".xml"),
		};

		public static HighlightingManager Manager
		{
			get { return manager; }
		}

		/// <summary>The highlighter for the extension of fileName (".java" alone works too); "Default" when none matches.</summary>
		public IHighlightingStrategy FindHighlighterForFile(string fileName)
		{
			string ext = Path.GetExtension(fileName ?? string.Empty);
			foreach (IHighlightingStrategy strategy in strategies) {
				foreach (string e in strategy.Extensions) {
					if (string.Equals(e, ext, StringComparison.OrdinalIgnoreCase)) {
						return strategy;
					}
				}
			}
			return defaultStrategy;
		}
	}

	public static class HighlightingStrategyFactory
	{
		public static IHighlightingStrategy CreateHighlightingStrategyForFile(string fileName)
		{
			return HighlightingManager.Manager.FindHighlighterForFile(fileName);
		}
	}
}
