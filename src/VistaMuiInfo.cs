using System;
using System.IO;

namespace StartSize
{
    /// <summary>
    /// Offsets of the Windows Vista MUI, which has only a left width. The real Windows file can't
    /// be had here, so these are the offsets of the stand-in file stubs/windir/Vista/.../aero.msstyles.mui.
    /// </summary>
    class VistaMuiInfo : MuiInfo
    {
        public Byte[] AeroMsstylesMui { get { return File.ReadAllBytes(Paths.Original); } }
        public int[] AIndexes { get { return new int[] { 232 }; } }
        public int[] BIndexes { get { return new int[] { 246 }; } }
        public int[] LeftWidthIndexes { get { return new int[] { 266 }; } }
        public int[] RightWidthIndexes { get { return null; } }
        public int[] RecentWidthIndexes { get { return null; } }
        public int[] SearchWidthIndexes { get { return null; } }
        public int VersionIndex { get { return 196; } }
    }
}
