/*
 * Builds the file locations the tool uses, recomputing each one on every access: the Aero
 * resources folder for the current UI language, its MUI file and backup, and a temporary generated
 * copy.
 */
using System;
using System.IO;

namespace StartSize
{
    static class Paths
    {
        public static string ResourcesFolder { get { return Path.Combine(Environment.GetEnvironmentVariable("windir"), "Resources", "Themes", "Aero", StartWidthCore.LanguageCode); } }
        public static string Original { get { return Path.Combine(ResourcesFolder, "aero.msstyles.mui"); } }
        public static string Backup { get { return Path.Combine(ResourcesFolder, "aero.msstyles.mui.backup"); } }
        /// <summary>
        /// GenerateMUI writes this file, and Swap then copies it over Original.
        /// </summary>
        public static string Generated { get { return Path.Combine(Environment.GetEnvironmentVariable("temp"), "mui.tmp"); } }
        public static string Log { get { return Path.Combine(Directory.GetCurrentDirectory(), "Log.txt"); } }
        public static string Templates { get { return Path.Combine(Directory.GetCurrentDirectory(), "Templates.ini"); } }
    }
}
