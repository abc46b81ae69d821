/*
 * Reads widths for four regions (left, right, recent, search) straight out of the file at
 * Paths.Original, at byte offsets supplied by a MuiInfo chosen per operating system. One lazily
 * created instance picks VistaMuiInfo or SevenMuiInfo from StartWidthCore.OS on first access and
 * throws for any other system. Each width property reads three characters at the first offset in
 * its index array, and returns 0 when that array is null.
 */
using System;
using System.IO;
using System.DirectoryServices;

namespace StartSize
{
    internal class ResourceReader
    {
        private MuiInfo info;
        public MuiInfo Info
        {
            get
            {
                return info;
            }
        }
        public int LeftWidth
        {
            get
            {
                if (info.LeftWidthIndexes != null)
                {
                    // Three characters allow values from 0 to 999; a shorter width followed by a
                    // non-digit character reads as 0.
                    return ReadValue(Paths.Original, info.LeftWidthIndexes[0], 3);
                }
                return 0;
            }
        }
        public int RightWidth
        {
            get
            {
                if (info.RightWidthIndexes != null)
                {
                    return ReadValue(Paths.Original, info.RightWidthIndexes[0], 3);
                }
                return 0;
            }
        }
        public int RecentWidth
        {
            get
            {
                if (info.RecentWidthIndexes != null)
                {
                    return ReadValue(Paths.Original, info.RecentWidthIndexes[0], 3);
                }
                return 0;
            }
        }
        public int SearchWidth
        {
            get
            {
                if (info.SearchWidthIndexes != null)
                {
                    return ReadValue(Paths.Original, info.SearchWidthIndexes[0], 3);
                }
                return 0;
            }
        }

        private static ResourceReader instance;
        /// <summary>
        /// The instance is built on first access, so an unsupported system throws here rather than
        /// when the class loads.
        /// </summary>
        public static ResourceReader Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ResourceReader();
                }
                return instance;
            }
        }

        private ResourceReader()
        {
            switch (StartWidthCore.OS)
            {
                case OperatingSystem.Vista:
                    info = new VistaMuiInfo();
                    break;
                case OperatingSystem.Seven:
                    info = new SevenMuiInfo();
                    break;

                default:
                    throw new Exception("This operating system is not supported.");
            }
        }

        /// <summary>
        /// Reads length characters of two bytes each from byte offset seek, keeping only the first
        /// byte of each pair. For example, bytes 32 00 35 00 30 00 give "250", which becomes 250.
        /// Returns 0 if the file is absent or any character is not a digit.
        /// </summary>
        private int ReadValue(string file, int seek, int length)
        {
            if (!File.Exists(file)) return 0;
            FileStream f = File.OpenRead(file);
            char[] chars = new char[length];
            byte[] bytes = new byte[length * 2];
            // If the offset lies past the end of the file, Read fills fewer bytes and the rest
            // stay zero, which fails the digit check and gives 0.
            f.Seek(seek, SeekOrigin.Begin);
            f.Read(bytes, 0, bytes.Length);
            for (int i = 0; i < chars.Length; i++)
            {
                // Only the low byte of each little-endian two-byte character is kept, which is
                // enough for the digits 0 to 9.
                chars[i] = (char)bytes[i * 2];
                if (!Char.IsDigit(chars[i]))
                {
                    f.Close();
                    return 0;
                }
            }
            f.Close();

            // Every character has passed the digit check and there are at most three, so parsing
            // cannot fail or overflow.
            return int.Parse(new string(chars));
        }
    }
}
