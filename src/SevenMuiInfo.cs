using System;
using System.IO;

namespace StartSize
{
    /// <summary>
    /// Offsets of the Windows 7 MUI. The real Windows file can't be had here, so these are the
    /// offsets of the stand-in file stubs/windir/Seven/.../aero.msstyles.mui.
    /// </summary>
    class SevenMuiInfo : MuiInfo
    {
        public Byte[] AeroMsstylesMui { get { return File.ReadAllBytes(Paths.Original); } }
        public int[] AIndexes { get { return new int[] { 232 }; } }
        public int[] BIndexes { get { return new int[] { 246, 254 }; } }
        public int[] LeftWidthIndexes { get { return new int[] { 274, 282 }; } }
        public int[] RightWidthIndexes { get { return new int[] { 304, 312 }; } }
        public int[] RecentWidthIndexes { get { return new int[] { 336 }; } }
        public int[] SearchWidthIndexes { get { return new int[] { 360 }; } }
        public int VersionIndex { get { return 196; } }
    }
}
