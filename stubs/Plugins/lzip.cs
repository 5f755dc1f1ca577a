// Stand-in for the zip plug-in (lzip): unpacks an archive with System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

public static class lzip
{
	/// <summary>Unpacks zipArchive into outPath, overwriting; gives 1 on success and -1 on failure. progress[0] gets the number of entries.</summary>
	public static int decompress_File(string zipArchive, string outPath, int[] progress, byte[] FileBuffer = null,
		int[] proc = null, string password = null)
	{
		try
		{
			using (ZipArchive archive = ZipFile.OpenRead(zipArchive))
			{
				archive.ExtractToDirectory(outPath, true);
				if (progress != null && progress.Length > 0)
				{
					progress[0] = archive.Entries.Count;
				}
			}
			return 1;
		}
		catch (Exception e) when (e is InvalidDataException || e is IOException || e is UnauthorizedAccessException)
		{
			return -1;
		}
	}
}
