using System.Collections.Generic;

/// <summary>
/// Settings read and written as a key-value collection.
/// </summary>
public interface IConfigurable
{
	Dictionary<string, object> GetConfiguration();

	void OverwriteConfiguration(Dictionary<string, object> collection);
}
