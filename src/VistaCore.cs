using System;
using System.IO;

namespace StartSize
{
    /// <summary>
    /// Vista only allows the left width to be changed. The right, recent and search controls and
    /// the state selector are disabled.
    /// </summary>
    class VistaCore : StartWidthCore
    {
        public VistaCore()
        {
            controlsAvailability.left = true;
            controlsAvailability.right = false;
            controlsAvailability.recent = false;
            controlsAvailability.search = false;
            controlsAvailability.stateComboBox = false;
        }

        /// <summary>
        /// Makes a file with a specified parameters.
        /// </summary>
        public override void GenerateMUI(int leftWidth, int rightWidth, int recentWidth, int searchWidth)
        {
            // Same patching as the base, except that only BIndexes and LeftWidthIndexes are
            // written. The right, recent and search arguments are ignored.
            Byte[] buffer = ResourceReader.Instance.Info.AeroMsstylesMui;

            //узнаю ширину кнопки
            int buttonWidth = ReadValue(buffer, ResourceReader.Instance.Info.AIndexes[0], 3);
            //и вычисляю ширину кнопки из новой ширины
            foreach (int position in ResourceReader.Instance.Info.BIndexes)
                WriteValue(leftWidth + buttonWidth, buffer, position);
            //заменяю ширину меню
            foreach (int position in ResourceReader.Instance.Info.LeftWidthIndexes)
                WriteValue(leftWidth, buffer, position);
            //сохраняю сгенерированный фаил

            // Writes to the same temp path that Swap copies from.
            using (FileStream file = File.Create(Paths.Generated))
                file.Write(buffer, 0, buffer.Length);
        }
    }
}
