/*
 * When COM registration calls these marked methods, they add or remove a context-menu command for
 * all file types under HKEY_CLASSES_ROOT.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace SHash
{
    // Explorer's right-click entry for every file: it starts SHashTool.exe with the file.
    [ComVisible(true)]
    public class SHashMenu
    {
        [ComRegisterFunction]
        public static void Register(Type type)
        {
            string exe = Path.Combine(Path.GetDirectoryName(type.Assembly.Location), "SHashTool.exe");
            // Quoting both the path and %1 keeps a path with spaces together as a single argument.
            Registry.ClassesRoot.CreateSubKey("*\\shell\\SHash\\command").SetValue("", "\"" + exe + "\" \"%1\"");
        }
        [ComUnregisterFunction]
        public static void Unregister(Type type)
        {
            Registry.ClassesRoot.DeleteSubKeyTree("*\\shell\\SHash", false);
        }
    }
}
