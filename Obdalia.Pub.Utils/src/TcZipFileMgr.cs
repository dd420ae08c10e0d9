using System;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using System.IO;

namespace Obdalia.Pub.Utils
{
/// <summary>
/// Summary description for TcZipFileMgr.
/// </summary>
public class TcZipFileMgr
{
	public TcZipFileMgr()
	{
	}
	/// <summary>
	/// // Compresses the files in the nominated folder, and creates a zip file on disk named as outPathname.
	/// </summary>
	/// <param name="zipFileName"></param>
	/// <param name="zipSourceDirectory"></param>
	public void ZipFile( string zipFileName, string zipSourceDirectory )
	{
		ZipFile( zipFileName, zipSourceDirectory, null );
	}

	/// <summary>
	/// // Compresses the files in the nominated folder, and creates a zip file on disk named as outPathname.
	/// </summary>
	/// <param name="zipFileName"></param>
	/// <param name="zipSourceDirectory"></param>
	/// <param name="excludedExtensions"></param>
	public void ZipFile( string zipFileName, string zipSourceDirectory, string[] excludedExtensions )
	{
		// Only the top level of the folder is read, with no subfolders.
		string[] filenames = Directory.GetFiles( zipSourceDirectory );
		bool excluded = false;
		Crc32 crc = new Crc32();
		// An existing zip file is overwritten. The output stream is not closed if reading any
		// source file throws.
		ZipOutputStream stream = new ZipOutputStream( File.Create( zipFileName ) );
		stream.SetLevel( 9 );	//0-9, 9 being the highest level of compression
		foreach ( string filename in filenames )		// Compress file by file
		{
			excluded = false;
			if ( excludedExtensions != null )
			{
				foreach ( string extension in excludedExtensions )
				{
					// The match is a plain, case-sensitive suffix test, so ".log" excludes "a.log"
					// but not "a.LOG".
					if ( filename.EndsWith( extension ) )
					{
						excluded = true;
						break;
					}
				}
			}
			if ( excluded )
			{
				continue;
			}
			FileStream fs = File.OpenRead( filename );
			// Each file is loaded whole into memory, which limits its size to what one array can
			// hold.
			byte[] buffer = new byte[fs.Length];
			fs.Read( buffer, 0, buffer.Length );

			// The entry name is the full path as returned by GetFiles, not a name relative to the
			// folder.
			ZipEntry entry = new ZipEntry( filename );
			entry.DateTime = DateTime.UtcNow;
			entry.Size = fs.Length;
			fs.Close();
			// The CRC is reset for every file, because one Crc32 instance is reused across
			// entries.
			crc.Reset();
			crc.Update( buffer );
			entry.Crc = crc.Value;
			// Size and CRC are set before PutNextEntry, so the entry header can record them.
			stream.PutNextEntry( entry );

			stream.Write( buffer, 0, buffer.Length );
		}
		stream.Finish();
		stream.Close();
	}
	
	/// <summary>
	/// Compresses the given files and creates a zip file on disk named as zipFileName.
	/// </summary>
	/// <param name="zipFileName"></param>
	/// <param name="filenames"></param>
	public void ZipFiles( string zipFileName, string[] filenames, string[] excludedExtensions )
	{
		bool excluded = false;
		Crc32 crc = new Crc32();
		ZipOutputStream stream = new ZipOutputStream( File.Create( zipFileName ) );
		stream.SetLevel( 9 );	//0-9, 9 being the highest level of compression
		foreach ( string filename in filenames )		// Compress file by file
		{
			excluded = false;
			if ( excludedExtensions != null )
			{
				foreach ( string extension in excludedExtensions )
				{
					if ( filename.EndsWith( extension ) )
					{
						excluded = true;
						break;
					}
				}
			}
			if ( excluded )
			{
				continue;
			}
			FileStream fs = File.OpenRead( filename );
			byte[] buffer = new byte[fs.Length];
			fs.Read( buffer, 0, buffer.Length );

			ZipEntry entry = new ZipEntry( filename );
			entry.DateTime = DateTime.UtcNow;
			entry.Size = fs.Length;
			fs.Close();
			crc.Reset();
			crc.Update( buffer );
			entry.Crc = crc.Value;
			stream.PutNextEntry( entry );

			stream.Write( buffer, 0, buffer.Length );
		}
		stream.Finish();
		stream.Close();
	}
	
	// Compresses the files in the nominated folder, and creates a zip file on disk named as outPathname.
	protected void ZipFile( string zipFileName, string zipSourceDirectory, bool recurse, string fileFilter )
	{
		// The paths are joined by plain concatenation, so zipSourceDirectory must end with a
		// separator. The archive is written inside the folder being zipped.
		string zipFileFullPath = zipSourceDirectory + zipFileName;

		FastZip zipFile = new ICSharpCode.SharpZipLib.Zip.FastZip();
		zipFile.CreateZip( zipFileFullPath, zipSourceDirectory, recurse, fileFilter );
	}

	
	/// <summary>
	/// Zips an array of bytes in memory and returns the zipped data.
	/// </summary>
	/// <param name="internalFilename"></param>
	/// <param name="unzippedData"></param>
	/// <returns></returns>
	public byte[] ZipBytes( string internalFilename, byte [] unzippedData )
	{
		MemoryStream zipMemStream = new MemoryStream();
		ZipOutputStream zipDataStream = new ZipOutputStream( zipMemStream );
		zipDataStream.SetLevel( 9 );	//0-9, 9 being the highest level of compression
		ZipEntry zipEntry = new ZipEntry( internalFilename );    
		zipEntry.DateTime = DateTime.UtcNow;
		zipEntry.Size = unzippedData.Length;
		zipDataStream.PutNextEntry( zipEntry );
		zipDataStream.Write( unzippedData, 0, unzippedData.Length );
		zipDataStream.Finish();
		zipDataStream.Close();
		// ToArray is called after Finish and Close, so the central directory is included. ToArray
		// still works on a closed MemoryStream.
		byte[] ret = zipMemStream.ToArray();
		zipMemStream.Close();
		return ret;
	}

	/// <summary>
	/// unzips the contents of the zip file to the folder indicated in the parameters
	/// the file is identified by its filepath and filename
	/// </summary>
	/// <param name="inFilePath"></param>
	/// <param name="inDestinationPath"></param>
	public void UnZipFile( string inFilePath, string inDestinationPath )
	{
		ZipInputStream s = null;
		try
		{
			FileStream fileOutput = null;
			s = new ZipInputStream( File.OpenRead( inFilePath ) );
			ZipEntry theEntry;
			while ( ( theEntry = s.GetNextEntry() ) != null )
			{
				string directoryName = inDestinationPath;
				// Only the file name is kept, so folder structure is flattened and entries with
				// the same name overwrite each other. Directory entries have an empty name and are
				// skipped.
				string fileName = Path.GetFileName( theEntry.Name );

				try
				{
					// create file
					if ( fileName != String.Empty )
					{
						// inDestinationPath must end with a separator and the folder must already
						// exist. Files that already exist are overwritten.
						fileOutput = File.Create( directoryName + fileName );
						int size = 2048;
						byte[] data = new byte[2048];
						while ( true )
						{
							// The loop reads until ZipInputStream returns 0 at the end of the
							// current entry.
							size = s.Read( data, 0, data.Length );
							if ( size > 0 )
								fileOutput.Write( data, 0, size );
							else
								break;
						}
					}
				}
				finally
				{
					// fileOutput keeps its reference from earlier entries, so Close may run again
					// on a stream that is already closed, which has no effect.
					if ( fileOutput != null )
						fileOutput.Close();
				}
			}
		}
		finally
		{
			if ( s != null )
				s.Close();
		}
	}

	public void UnZipFileStream( Stream inFileStream, string inDestinationPath )
	{
		ZipInputStream s = null;
		try
		{
			FileStream fileOutput = null;
			// The caller's stream is closed when this method finishes, because ZipInputStream
			// closes the stream it wraps.
			s = new ZipInputStream( inFileStream );
			ZipEntry theEntry;
			while ( ( theEntry = s.GetNextEntry() ) != null )
			{
				string directoryName = inDestinationPath;
				string fileName = Path.GetFileName( theEntry.Name );

				try
				{
					// create file
					if ( fileName != String.Empty )
					{
						fileOutput = File.Create( directoryName + fileName );
						int size = 2048;
						byte[] data = new byte[2048];
						while ( true )
						{
							size = s.Read( data, 0, data.Length );
							if ( size > 0 )
								fileOutput.Write( data, 0, size );
							else
								break;
						}
					}
				}
				finally
				{
					if ( fileOutput != null )
						fileOutput.Close();
				}
			}
		}
		finally
		{
			if ( s != null )
				s.Close();
		}
	}

	/// <summary>
	/// Some precautions as it may take a lot of time to test big files
	/// Best way would be to call this function in a separate thread
	/// </summary>
	/// <param name="zipFileName"></param>
	/// <param name="testZipFileEntries"></param>
	/// <returns></returns>
	public static bool TestZipFileValidity( string zipFileName, bool testZipFileEntries )
	{
		bool isValid = true;
		ZipFile zipFile = null;
		try
		{
			zipFile = new ZipFile( zipFileName );
			// With testZipFileEntries set to true, every entry is decompressed and checked, which
			// can be slow on large archives.
			if ( !zipFile.TestArchive( testZipFileEntries ) )
				isValid = false;
			zipFile.Close();
		}
		catch
		{
			if ( zipFile != null )
			{
				zipFile.Close();
			}
			isValid = false;
		}
		return isValid;
	}
};
}
