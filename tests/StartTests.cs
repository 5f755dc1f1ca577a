/*
 * Checks the config file that the harness's start writes: its defaults, that changes saved with
 * SaveConfig survive Start, and that a file with another Version value is replaced by the
 * defaults.
 */
using System.IO;
using Xunit;

public class StartTests : AppHarness
{
	[Fact]
	public void FirstStartWritesDefaultsAndSecondStartLoadsThem()
	{
		Assert.True(File.Exists(ConfigPath));
		Assert.Equal(3, App.GetCategoriesCount());
		Assert.Equal(6, App.GetSymbols().Count);
		Assert.Equal("Pes", App.GetSymbolById("1").Name);

		App.GetSymbolById("1").Name = "Dunčo";
		// Symbol 2 is taken out of category 1 only, so it belongs to no category but still counts
		// among the six symbols.
		App.GetCategoryById("1").RemoveSymbol(App.GetSymbolById("2"));
		App.SaveConfig();

		Start();

		Assert.Equal("Dunčo", App.GetSymbolById("1").Name);
		Assert.Equal(6, App.GetSymbols().Count);
		Assert.Equal(new[] { "1" }, App.GetCategoryById("1").GetSymbols().ConvertAll(s => s.Id));
		Assert.Empty(App.GetSymbolCategories("2"));
	}

	[Fact]
	public void ConfigOfAnotherVersionIsReplacedByTheDefaults()
	{
		App.GetSymbolById("1").Name = "Dunčo";
		App.SaveConfig();
		// With the saved Version changed to 0.18, Start drops the renamed symbol and writes the
		// file again with 0.19.
		File.WriteAllText(ConfigPath, File.ReadAllText(ConfigPath).Replace("\"Version\":\"0.19\"", "\"Version\":\"0.18\""));

		Start();

		Assert.Equal("Pes", App.GetSymbolById("1").Name);
		Assert.Contains("\"Version\":\"0.19\"", File.ReadAllText(ConfigPath));
	}
}
