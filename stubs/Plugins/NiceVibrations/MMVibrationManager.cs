// Stand-in for the Nice Vibrations plug-in's MMVibrationManager: a haptic is the device's part, so
// it prints "[haptic] <type>".
using System;

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type)
        {
            Console.WriteLine("[haptic] " + type);
        }
    }
}
