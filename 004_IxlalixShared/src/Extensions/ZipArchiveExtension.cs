/*
 * Adds a file to a zip archive at Fastest compression, opening the source with FileShare.ReadWrite
 * so that a file still open for writing elsewhere can be read.
 */
using System.IO.Compression;

namespace Ixlalix.Shared.Extensions;

public static class ZipArchiveExtension
{
    public static void CreateEntryFromFileShared(this ZipArchive archive, string path, string entryName)
    {
        // The entry is created before the file is opened, so a missing path throws after the entry
        // has already been added.
        var entry = archive.CreateEntry(entryName, CompressionLevel.Fastest);

        using var fs = new FileStream(
            path,
            FileMode.Open,
            FileAccess.Read,
            FileShare.ReadWrite);

        using var stream = entry.Open();
        fs.CopyTo(stream);
    }
}
