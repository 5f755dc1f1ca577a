/*
 * Turns CSV text into a list of objects. The first line gives the names of public fields, and each
 * later row fills one new T. Read loads the text from a Resources TextAsset and hands it to
 * ReadStr. Cell values are converted to int or float when the target field is not a string.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using UnityEngine;

public class CSVReader {

	public static List<T> Read<T>(string file) where T : class, new() {
		return CSVReader.ReadStr<T>(Resources.Load<TextAsset>(file).text);
	}

	public static List<T> ReadStr<T>(string content) where T : class, new() {
		List<T> list = new List<T>();
		string[] lines = Regex.Split(content, LINE_SPLIT_RE);

		if(lines.Length <= 1)
			return list;

		string[] header = Regex.Split(lines[0], SPLIT_RE);
		for(int i=1; i < lines.Length; i++) {

			string[] values = Regex.Split(lines[i], SPLIT_RE);
			// Skips rows whose first cell is empty, such as a trailing blank line.
			if(values.Length == 0 || values[0] == "")
				continue;

			T instance = new T();
			// Cells past the header width are ignored, and fields with no matching cell keep their
			// defaults.
			for(int j=0; j < header.Length && j < values.Length; j++ ) {
				string value = values[j];
				// Quotes are trimmed only at the ends of a cell; backslashes are removed
				// everywhere in it.
				value = value.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS).Replace("\\", "");
				TrySetProperty(instance, header[j], value);
			}
			list.Add(instance);
		}
		return list;
	}

	private static void TrySetProperty(object obj, string property, string value) {

		object result = value;

		FieldInfo fieldInfo = obj.GetType().GetField(property);

		// Tries int before float, so "3" becomes 3 and "2.5" becomes 2.5f.
		if (fieldInfo != null && fieldInfo.FieldType.ToString() != "System.String") {
			int valueInt;

			if (Int32.TryParse (value, out valueInt)) {
				result = valueInt;
			} else {
				float valueFloat;
				if (float.TryParse (value, out valueFloat)) {
					result = valueFloat;
				}
			}
		}

		// make sure colors start with '#'
		if (property == "Color1" || property == "Color2") {
			string color = result.ToString();
			// For example, "FF0000" becomes "#FF0000".
			if (color.Length > 0 && color[0] != '#') {
				color = "#" + color;
			}
			result = color;
		}
		// Header names with no matching public field are ignored.
		if (fieldInfo != null)
			fieldInfo.SetValue (obj, result);
	}

	private static char[] TRIM_CHARS = { '\"' };
	/// <summary>
	/// Splits only on commas outside quoted text, so a,"b,c",d gives three cells.
	/// </summary>
	private static string SPLIT_RE = @",(?=(?:[^\""]*\""[^\""]*\"")*(?![^\""]*\""))";
	private static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";
}
