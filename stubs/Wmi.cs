// Stand-in for WMI (System.Management), which Mono lacks, with only the members that
// Program.MachineCode calls: one Win32_Processor per processor in /proc/cpuinfo, its ProcessorId being
// that processor's feature line (flags on x86, Features on Arm).
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementClass
    {
        public ManagementClass(string path)
        {
        }
        public ManagementObjectCollection GetInstances()
        {
            ManagementObjectCollection processors = new ManagementObjectCollection();
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                string[] pair = line.Split(new[] { ':' }, 2);
                if (pair[0].Trim() == "flags" || pair[0].Trim() == "Features")
                {
                    ManagementObject processor = new ManagementObject();
                    processor.Properties["ProcessorId"] = new PropertyData { Value = pair[1].Trim() };
                    processors.Add(processor);
                }
            }
            return processors;
        }
    }
    public class ManagementObjectCollection : List<ManagementObject>
    {
    }
    public class ManagementObject
    {
        public Dictionary<string, PropertyData> Properties = new Dictionary<string, PropertyData>();
    }
    public class PropertyData
    {
        public object Value;
    }
}
