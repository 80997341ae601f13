// Stand-in for .NET Framework's regasm, which Mono lacks. It loads the assembly named in its
// arguments and, for each exported type, runs the static methods marked [ComRegisterFunction],
// or with /unregister those marked [ComUnregisterFunction], passing the type. /CodeBase is ignored.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

static class Regasm
{
    static void Main(string[] args)
    {
        Type mark = args.Contains("/unregister") ? typeof(ComUnregisterFunctionAttribute) : typeof(ComRegisterFunctionAttribute);
        Assembly assembly = Assembly.LoadFrom(args.First(a => a.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)));
        foreach (Type type in assembly.GetExportedTypes())
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.IsDefined(mark, false))
                {
                    method.Invoke(null, new object[] { type });
                }
            }
        }
    }
}
