/*
 * Calls StartWidthCore directly on a copied Seven windir to check how it generates, swaps in and
 * restores the MUI, including the backup rules and the errors for missing paths.
 */
using System;
using System.IO;
using Xunit;

namespace StartSize.Tests
{
    public class CoreTests : Host
    {
        public CoreTests() : base("Seven") { }

        [Fact]
        public void SwapKeepsAnExistingBackup_AndReplacesTheOriginalWithTheGeneratedFile()
        {
            // A backup already present must survive Swap untouched.
            File.WriteAllText(Mui + ".backup", "first backup");
            // Arguments go left, right, recent, search; the left 300 is read back after the swap.
            StartWidthCore.Instance.GenerateMUI(300, 170, 261, 470);
            StartWidthCore.Instance.Swap(Paths.ResourcesFolder, Paths.Original, Paths.Backup);
            Assert.Equal("first backup", File.ReadAllText(Mui + ".backup"));
            Assert.Equal(File.ReadAllBytes(Paths.Generated), File.ReadAllBytes(Mui));
            Assert.Equal("300", Digits(Left));
        }

        [Fact]
        public void GenerateMUIWritesAShorterWidthWithLeadingZeros()
        {
            StartWidthCore.Instance.GenerateMUI(300, 170, 261, 99);
            // 99 is written as three digits with a leading zero.
            Assert.Equal("099", Digits(Search, Paths.Generated));
        }

        [Fact]
        public void SwapStopsWhenTheFolderIsMissing()
        {
            string folder = Path.Combine(Folder, "missing");
            // The message names the missing folder in quotes.
            Exception error = Assert.Throws<Exception>(() => StartWidthCore.Instance.Swap(folder, Path.Combine(folder, "aero.msstyles.mui"), null));
            Assert.Equal("File or directory \"" + folder + "\" doesn't exist.", error.Message);
        }

        [Fact]
        public void RestoreNeedsTheOriginal_AndCopiesNothingWithoutABackup()
        {
            byte[] original = File.ReadAllBytes(Mui);
            // With no backup, Restore leaves the original as it was.
            StartWidthCore.Instance.Restore(Mui, Mui + ".backup");
            Assert.Equal(original, File.ReadAllBytes(Mui));
            File.Delete(Mui);
            // Without the original, Restore throws instead of returning quietly.
            Assert.Throws<Exception>(() => StartWidthCore.Instance.Restore(Mui, Mui + ".backup"));
        }
    }
}
