using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.DirectoryServices;
using System.Security.Principal;

namespace StartSize
{
    /// <summary>
    /// Base for the per-OS cores. A width change patches digits inside the Aero MUI bytes, writes
    /// them to Paths.Generated, and then Swap copies that file over the system file.
    /// </summary>
    class StartWidthCore
    {
        /// <summary>
        /// Unknown means the OS has not been checked yet. OS replaces it with a real value on first
        /// use.
        /// </summary>
        private static OperatingSystem os = OperatingSystem.Unknown;

        private static StartWidthCore instance;

        /// <summary>
        /// Returns a singleton.
        /// </summary>
        public static StartWidthCore Instance
        {
            get
            {
                if (instance == null)
                {
                    switch (OS)
                    {
                        case OperatingSystem.Vista:
                            instance = new VistaCore();
                            break;
                        case OperatingSystem.Seven:
                            instance = new SevenCore();
                            break;

                        default:
                            // Nothing is cached on this path, so every later access to Instance
                            // throws again.
                            throw new Exception("This operating system is not supported.");
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns the type of the operating system.
        /// </summary>
        public static OperatingSystem OS
        {
            get
            {
                //If a variable is not determined
                if (os == OperatingSystem.Unknown)
                {
                    // Only Windows 6.0 (Vista) and 6.1 (Seven) are recognised. Any other version
                    // is stored as Invalid, which Instance rejects.
                    if (Environment.OSVersion.Version.Major != 6)
                        os = OperatingSystem.Invalid;
                    else
                        switch (Environment.OSVersion.Version.Minor)
                        {
                            case 0:
                                os = OperatingSystem.Vista;
                                break;
                            case 1:
                                os = OperatingSystem.Seven;
                                break;
                            default:
                                os = OperatingSystem.Invalid;
                                break;
                        }
                }
                return os;
            }
        }

        /// <summary>
        /// Current language code (eg "en-GB").
        /// </summary>
        public static string LanguageCode { get { return CultureInfo.CurrentUICulture.Name; } }

        /// <summary>
        /// ControlsAvailability is a struct, so callers get a copy and their changes never reach
        /// the core.
        /// </summary>
        public ControlsAvailability ControlsAvailability { get { return controlsAvailability; } }

        protected ControlsAvailability controlsAvailability = new ControlsAvailability();

        /// <summary>
        /// Returns localized name for Administrators user group.
        /// </summary>
        protected string AdministratorsName
        {
            get
            {
                // The group name differs by system language, and icacls needs the name in the
                // local form, so the well-known SID is translated.
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                return sid.Translate(typeof(NTAccount)).ToString();
            }
        }

        public StartWidthCore()
        {
            // Enables every control. Subclasses switch off the ones their OS cannot change.
            controlsAvailability.left = true;
            controlsAvailability.right = true;
            controlsAvailability.recent = true;
            controlsAvailability.search = true;
            controlsAvailability.stateComboBox = true;
        }

        /// <summary>
        /// Takes permissions of the file or directory.
        /// </summary>
        public virtual void TakeOwn(string file)
        {
            // The exit codes of takeown and icacls are not read, so this is the only check here
            // that stops with a message.
            if (!File.Exists(file) && !Directory.Exists(file))
                throw new Exception("File or directory \"" + file + "\" doesn't exist.");

            ProcessStartInfo info = new ProcessStartInfo();

            // Ownership goes to the Administrators group (/A), and it must be set before icacls
            // can change the access list.
            info.Arguments = "/F \"" + file + "\" /A";
            info.FileName = "takeown";
            info.WindowStyle = ProcessWindowStyle.Hidden;
            Process process = Process.Start(info);
            process.WaitForExit();

            // /grant:r replaces the group's explicit grants with full control, rather than adding
            // to them.
            info.Arguments = "\"" + file + "\" /grant:r \"" + AdministratorsName + ":F\"";
            info.FileName = "icacls";
            info.WindowStyle = ProcessWindowStyle.Hidden;
            process = Process.Start(info);
            process.WaitForExit();
        }

        /// <summary>
        /// Copies the file. Saves the backup.
        /// </summary>
        public virtual void Swap(string folder, string original, string backup)
        {
            if (folder == null || original == null)
                return;
            TakeOwn(folder); //Если папка существует, то освобождаем право на неё и во время сохранения в нее файлов
            if (folder != null && !Directory.Exists(folder)) //Если папка не существует
                Directory.CreateDirectory(folder); //Создаем папку
            TakeOwn(original);
            // A backup is made only if none exists. Repeated applies therefore keep the first copy
            // instead of overwriting it with a patched one.
            if (backup != null && !File.Exists(backup) && File.Exists(original))
                File.Copy(original, backup, true); //Создает резервную копию, если её не существует
            // Paths.Generated must already exist, so GenerateMUI has to run before Swap.
            File.Copy(Paths.Generated, original, true);
        }

        /// <summary>
        /// Restores the file from backup.
        /// </summary>
        public virtual void Restore(string original, string backup)
        {
            // Only the original is required. If the backup is missing, the call returns without
            // copying anything.
            if (original == null || !File.Exists(original))
                throw new Exception("Can't restore the file, because it has no backup.");

            if (File.Exists(backup))
                File.Copy(backup, original, true);
        }

        /// <summary>
        /// Makes a file with a specified parameters.
        /// </summary>
        public virtual void GenerateMUI(int leftWidth, int rightWidth, int recentWidth, int searchWidth)
        {
            // Offsets point at UTF-16 digits. The 3-digit value at AIndexes[0] is added to
            // leftWidth for BIndexes: 100 and 300 give 400.
            Byte[] buffer = ResourceReader.Instance.Info.AeroMsstylesMui;

            //узнаю ширину кнопки
            int buttonWidth = ReadValue(buffer, ResourceReader.Instance.Info.AIndexes[0], 3);
            //и вычисляю ширину кнопки из новой ширины
            foreach (int position in ResourceReader.Instance.Info.BIndexes)
                WriteValue(leftWidth + buttonWidth, buffer, position);
            //заменяю ширину меню
            foreach (int position in ResourceReader.Instance.Info.LeftWidthIndexes)
                WriteValue(leftWidth, buffer, position);
            //заменяю ширину правого меню
            foreach (int position in ResourceReader.Instance.Info.RightWidthIndexes)
                WriteValue(rightWidth, buffer, position);
            //recent

            foreach (int position in ResourceReader.Instance.Info.RecentWidthIndexes)
                WriteValue(recentWidth, buffer, position);
            //search

            foreach (int position in ResourceReader.Instance.Info.SearchWidthIndexes)
                WriteValue(searchWidth, buffer, position);
            //сохраняю сгенерированный фаил

            // File.Create truncates any earlier mui.tmp, so the whole buffer replaces it.
            using (FileStream file = File.Create(Paths.Generated))
                file.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Wrtite a number to file.
        /// </summary>
        protected void WriteValue(int value, Byte[] buffer, int startIndex)
        {
            // Each digit goes into the low byte of a UTF-16 character, and the high byte is left
            // as it is. Writing 250 at offset 10 sets bytes 10, 12 and 14. The slot holds three
            // digits, as ReadValue reads them: a shorter number gets leading zeros, and a longer
            // one would overwrite the bytes after the slot, so it is refused.
            char[] numbers = value.ToString("000").ToCharArray();
            if (numbers.Length > 3)
                throw new Exception("The width " + value + " doesn't fit in three digits.");
            for (int i = 0; i < numbers.Length; i++)
                buffer[i * 2 + startIndex] = (Byte)numbers[i]; //Записываем цифры
        }

        /// <summary>
        /// Reads from file number.
        /// </summary>
        protected int ReadValue(Byte[] buffer, int startIndex, int length)
        {
            // Reads the low byte of each UTF-16 character: length 3 at offset 10 reads bytes 10,
            // 12 and 14. Non-digit bytes make Int32.Parse throw.
            char[] numbers = new char[length];
            for (int i = 0; i < length; i++)
                numbers[i] = (char)buffer[i * 2 + startIndex];
            return Int32.Parse(new string(numbers));
        }

        private DirectoryEntry FindGroup(string groupName)
        {
            DirectoryEntry computer = new DirectoryEntry("WinNT://" + Environment.MachineName + ",Computer");
            DirectoryEntry group = null;
            try
            {
                // Find throws COMException when no such group exists, so this method returns null
                // instead.
                group = computer.Children.Find(groupName, "group");
            }
            catch (COMException)
            {
                return null;
            }
            return group;
        }

        private static string GetObjectString(object o)
        {
            // Returns null for null, the first item of a non-empty string[], and throws for an
            // empty array or any other type.
            if (o == null)
                return null;
            Type type = o.GetType();
            if (type == typeof(string))
                return (string)o;
            if (type == typeof(string[]) && ((string[])o).Length > 0)
                return ((string[])o)[0];
            throw new ArgumentException("Invalid argument type. Must be string or string[].");
        }
    }
    /// <summary>
    /// Availability of the controls
    /// </summary>
    public struct ControlsAvailability
    {
        public bool stateComboBox;
        public bool left;
        public bool right;
        public bool search;
        public bool recent;
    }
    /// <summary>
    /// Type of menu.
    /// </summary>
    public enum State { Normal, Recent, Search }
    /// <summary>
    /// Type of operating system.
    /// </summary>
    public enum OperatingSystem { Unknown, Vista, Seven, Invalid }
}
