/*
 * Sets the .vhash and .rhash file types to use icon files in the startup folder, keeps any
 * command-line arguments in a static array, and runs a single Form1. Calculate forwards to that
 * form, so it needs Main to have run first. Static helpers run regasm.exe on SHash.dll to register
 * or remove a context menu, and build a machine code by MD5 hashing the processor IDs through
 * CalHash.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Management;

namespace SHashTool
{
    static class Program
    {
        /// <summary>
        /// Stays null when there are no arguments, so callers must check for null rather than for
        /// an empty array.
        /// </summary>
        public static string[] strArgs;
        private static Form1 frm;
        [STAThread]
        static void Main(string[] args)
        {
            //icon reg
            regIcon();
            //End
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0)
            {
                strArgs = new string[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    strArgs[i] = args[i];
                }
            }
            frm = new Form1();
            
            Application.Run(frm);
        }
        static void regIcon()
        {
            string keys = "HKEY_CLASSES_ROOT";
            string dir = Application.StartupPath + "\\icon\\VH.ico";
            // GetValue returns null when the .vhash key is absent and "NoValue" when it has no
            // default value; both cases, and "vhash_auto_file", are remapped to vhashfile.
            String val = (String)Microsoft.Win32.Registry.GetValue(keys + "\\.vhash", "", "NoValue");
            if (val == "vhash_auto_file" | val == "NoValue" | val == null)
            {
                Microsoft.Win32.Registry.SetValue(keys + "\\.vhash", "", "vhashfile");
            }
            val = (String)Microsoft.Win32.Registry.GetValue(keys + "\\vhashfile\\DefaultIcon", "", "NoValue");
            // The icon path is only rewritten when it differs, such as after the program folder
            // moves.
            if (val != dir)
            {
                Microsoft.Win32.Registry.SetValue(keys + "\\vhashfile\\DefaultIcon", "", dir);
            }

            // Repeats the same steps for .rhash, using rhashfile and RH.ico.
            dir = Application.StartupPath + "\\icon\\RH.ico";
            val = (String)Microsoft.Win32.Registry.GetValue(keys + "\\.rhash", "", "NoValue");
            if (val == "rhash_auto_file" | val == "NoValue" | val == null)
            {
                Microsoft.Win32.Registry.SetValue(keys + "\\.rhash", "", "rhashfile");
            }
            val = (String)Microsoft.Win32.Registry.GetValue(keys + "\\rhashfile\\DefaultIcon", "", "NoValue");
            if (val != dir)
            {
                Microsoft.Win32.Registry.SetValue(keys + "\\rhashfile\\DefaultIcon", "", dir);
            }
        }
        public static void Calculate()
        {
            // frm is assigned in Main before Application.Run, so a call made earlier throws
            // NullReferenceException.
            frm.Calculate();
        }
        static bool runExe(string com, string arg)
        {
            using (Mutex mut = new Mutex())
            using (Process regm = new Process())
            {
                mut.WaitOne();//互斥量锁
                regm.StartInfo.FileName = com;
                regm.StartInfo.Arguments = arg;
                regm.StartInfo.UseShellExecute = false;
                regm.StartInfo.RedirectStandardInput = true;
                regm.StartInfo.RedirectStandardOutput = true;
                regm.StartInfo.CreateNoWindow = true;
                regm.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                regm.Start();
                // Writing "exit" to the redirected input ends a child that waits for input;
                // success is judged only by exit code 0.
                regm.StandardInput.WriteLine("exit");
                regm.WaitForExit();
                bool ok = regm.ExitCode == 0;
                regm.Close();
                mut.ReleaseMutex();//互斥量解锁
                return ok;
            }
        }
        public static void regMenu()
        {
            string com = System.IO.Path.Combine(Application.StartupPath, "regasm.exe");
            // The quotes keep a startup path with spaces as one argument.
            string arg = "\"" + Application.StartupPath + "\\SHash.dll\" /CodeBase ";
            MessageBox.Show(runExe(com,arg) ? "右键菜单注册成功！" : "右键菜单注册失败！", "提示");
        }
        public static void unregMenu()
        {
            string com = System.IO.Path.Combine(Application.StartupPath, "regasm.exe");
            string arg = "/unregister \"" + Application.StartupPath + "\\SHash.dll\" /CodeBase ";
            MessageBox.Show(runExe(com, arg) ? "右键菜单删除成功！" : "右键菜单删除失败！", "提示");
        }
        public static string MachineCode()
        {
            string code = "";
           ManagementClass mclass = new ManagementClass("Win32_Processor");
            ManagementObjectCollection moc = mclass.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                // Joins the ID of every processor instance, so a machine with several CPUs gives a
                // longer string.
                code += mo.Properties["ProcessorId"].Value.ToString();
            }
            code += "haha";
            byte[] data = CalHash.byteArr(code, "字符串");
            System.IO.MemoryStream fs = new System.IO.MemoryStream(data);
            // The text becomes bytes through CalHash.byteArr, is wrapped in a memory stream and is
            // hashed by CalHash.OneHash with MD5.
            code = CalHash.OneHash(fs, "MD5");
            return code;
        }
    }
}
