/*
 * Wraps SharpZipLib for three jobs: compressing and decompressing byte buffers in memory,
 * unpacking a .gz file or the first entry of a .zip file next to the archive, and extracting a
 * whole .zip into a folder named after it. Output paths come from dropping the archive's
 * extension, and each unpack method can delete the archive afterwards. ProcessFile and
 * ProcessDirectory have the event handler signatures that FastZip uses and print names to the
 * console.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.GZip;

namespace obvalor
{
	public class ZipUtilities
	{
		public ZipUtilities()
		{
		}
		public static void ProcessFile(object sender, ScanEventArgs e)
		{
			Console.WriteLine(e.Name);
		}
		
		public static void ProcessDirectory(object sender, DirectoryEventArgs e)
		{
			if ( !e.HasMatchingFiles )
				Console.WriteLine( e.Name );
		}
		 

		public static byte[] Deflate(string stringToCompress)
		{
			byte[] inputBytes = Encoding.UTF8.GetBytes(stringToCompress);

			MemoryStream ms = new MemoryStream();

			Stream s = new DeflaterOutputStream(ms);
			s.Write(inputBytes, 0, inputBytes.Length);
			// Close finishes the deflate stream and flushes its last block, so reading ms before
			// this would miss the tail; ToArray still works after the MemoryStream is closed.
			s.Close();

			byte[] compressedData = ms.ToArray();
			ms.Close();

			return compressedData;
		}

		public static byte[] Inflate(byte[] compressedData)
		{
			byte[] writeData = new byte[4096];

			MemoryStream inputStream = new MemoryStream(compressedData);
			InflaterInputStream s2 = new InflaterInputStream(inputStream);
	
			MemoryStream outputStream = new MemoryStream();
			int size;
	
			// Reads in 4096-byte chunks until Read returns 0, so output of any length is
			// collected.
			while ((size = s2.Read(writeData, 0, writeData.Length)) > 0)
			{
				outputStream.Write(writeData, 0, size);
			}

			s2.Close();
			outputStream.Close();
			inputStream.Close();

			return outputStream.ToArray();
		}	

		public static void UnzipGzippedFileOptionallyDeletingZip(string pathToGZipFile, bool shouldDeleteZipFile)
		{
			using GZipInputStream s = new GZipInputStream(File.OpenRead(pathToGZipFile));

			Regex r = new Regex(@"\.gz$");
			// For example, "data/q.txt.gz" becomes "data/q.txt"; only a trailing .gz is removed.
			string pathToUnzippedFile = r.Replace(pathToGZipFile, ""); // strip off ".gz"

			using FileStream streamToWrite = File.Create(pathToUnzippedFile);
			
			int size = 2048;
			byte[] data = new byte[2048];
			while (true)
			{
				size = s.Read(data, 0, data.Length);
				if (size > 0)
				{
					streamToWrite.Write(data, 0, size);
				}
				else
				{
					break;
				}
			}

			// Both streams are closed explicitly before the delete below, because on Windows a
			// file still open for reading cannot be deleted.
			streamToWrite.Close();
			s.Close();

			if(shouldDeleteZipFile)
				File.Delete(pathToGZipFile);
		}

		public static void UnzipZippedFileOptionallyDeletingZip(string pathToZipFile, bool shouldDeleteZipFile)
		{		
			using ZipInputStream s = new ZipInputStream(File.OpenRead(pathToZipFile));
			// Moves the stream to the first entry; only that entry's data is copied, and any later
			// entries are ignored.
			s.GetNextEntry();

			Regex r = new Regex(@"\.zip$");
			string pathToUnzippedFile = r.Replace(pathToZipFile, ""); // strip off ".zip"

			using FileStream streamToWrite = File.Create(pathToUnzippedFile);
			
			int size = 2048;
			byte[] data = new byte[2048];
			while (true)
			{
				size = s.Read(data, 0, data.Length);
				if (size > 0)
				{
					streamToWrite.Write(data, 0, size);
				}
				else
				{
					break;
				}
			}

			streamToWrite.Close();
			s.Close();

			if(shouldDeleteZipFile)
				File.Delete(pathToZipFile);
		}


		public static void  UnzipArchiveOptionallyDeletingArchive(string pathToZipFile, bool shouldDeleteZipFile)
		{
			Regex r = new Regex(@"\.zip$");
			string pathToExtract = r.Replace(pathToZipFile, ""); // strip off ".zip"

			Directory.CreateDirectory(pathToExtract);

			FastZip fz = new FastZip();
			fz.CreateEmptyDirectories = true;

			// An empty filter extracts every entry; with CreateEmptyDirectories set, folders that
			// hold no files are recreated too.
			fz.ExtractZip(pathToZipFile, pathToExtract, ""); 

			if(shouldDeleteZipFile)
				File.Delete(pathToZipFile);
		}

	}
}
