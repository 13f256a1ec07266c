/*
 * Tests ZIP.Decompress on archives built in fresh temp folders for three cases: default extraction
 * beside the archive, keeping existing files, and rejecting entries that climb out of the target.
 */
using System.IO;
using System.IO.Compression;
using Xunit;

namespace SyteRio.Tests
{
    public class ZipTests
    {
        /// <summary>
        /// 在新的临时文件夹中创建zip文件，每个名称写入同名内容
        /// </summary>
        private static string MakeZip(params string[] names)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "pack.zip");
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
                foreach (string name in names)
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
                        writer.Write(name);
            return path;
        }

        [Fact]
        public void DecompressUnpacksBesideTheZip()
        {
            string path = MakeZip("top.txt", "sub/inner.txt");

            ZIP.Decompress(path);

            // With no target given, pack.zip is expected to unpack into a sibling folder named
            // pack, its file name without the extension.
            string target = Path.Combine(Path.GetDirectoryName(path), "pack");
            Assert.Equal("top.txt", File.ReadAllText(Path.Combine(target, "top.txt")));
            Assert.Equal("sub/inner.txt", File.ReadAllText(Path.Combine(target, "sub", "inner.txt")));
        }

        [Fact]
        public void DecompressKeepsExistingFilesAndRefusesEntriesOutside()
        {
            string path = MakeZip("top.txt");
            string target = Path.Combine(Path.GetDirectoryName(path), "pack");
            ZIP.Decompress(path, target);
            File.WriteAllText(Path.Combine(target, "top.txt"), "changed");

            // Extracting again into the same folder must leave the edited file alone rather than
            // overwrite it.
            ZIP.Decompress(path, target);
            Assert.Equal("changed", File.ReadAllText(Path.Combine(target, "top.txt")));

            // The entry ../pack2/x.txt resolves beside the target pack, so extraction must throw
            // IOException and create no pack2.
            string outside = MakeZip("../pack2/x.txt");
            target = Path.Combine(Path.GetDirectoryName(outside), "pack");
            Assert.Throws<IOException>(() => ZIP.Decompress(outside, target));
            Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(outside), "pack2")));
        }
    }
}
