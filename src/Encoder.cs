using System;
using System.Text;

/// <summary>
/// Base64 over UTF-8, for the stored credentials.
/// </summary>
public static class Encoder
{
	public static string Base64Encode(string plainText)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
	}

	public static string Base64Decode(string base64EncodedData)
	{
		return Encoding.UTF8.GetString(Convert.FromBase64String(base64EncodedData));
	}
}
