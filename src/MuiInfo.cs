/*
 * Exposes the MUI file bytes and the offsets of its three-digit width fields, which GenerateMUI
 * reads and overwrites.
 */
using System;

namespace StartSize
{
    interface MuiInfo
    {
        Byte[] AeroMsstylesMui { get; }
        int[] AIndexes { get; }
        int[] BIndexes { get; }
        int[] LeftWidthIndexes { get; }
        int[] RightWidthIndexes { get; }
        int[] SearchWidthIndexes { get; }
        int[] RecentWidthIndexes { get; }
        int VersionIndex { get; }
    }
}
