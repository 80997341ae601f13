/*
 * xUnit tests that check the MD5 of "abc", file-type icon registration, the context-menu command
 * written and removed through regasm, and that the machine code is a repeatable 32-digit uppercase
 * hex value; private Program methods are reached by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using SHashTool;
using Xunit;

public class Tests
{
    private static object callPrivate(string name, params object[] args)
    {
        return typeof(Program).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
    }

    [Fact]
    public void HashesString()
    {
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", CalHash.OneHash(new MemoryStream(CalHash.byteArr("abc", "字符串")), "MD5"));
    }

    [Fact]
    public void StartRegistersFileTypeIcons()
    {
        // Seeds .vhash with another ProgID so the test shows that regIcon overwrites an existing
        // association.
        Registry.SetValue("HKEY_CLASSES_ROOT\\.vhash", "", "vhash_auto_file");
        callPrivate("regIcon");
        Assert.Equal("vhashfile", Registry.GetValue("HKEY_CLASSES_ROOT\\.vhash", "", null));
        Assert.EndsWith("\\icon\\RH.ico", (string)Registry.GetValue("HKEY_CLASSES_ROOT\\rhashfile\\DefaultIcon", "", null));
    }

    [Fact]
    public void RegasmRegistersAndRemovesMenu()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        string regasm = Path.Combine(dir, "regasm.exe");
        string dll = "\"" + Path.Combine(dir, "SHash.dll") + "\" /CodeBase";
        // Registering, then unregistering, must leave no SHash key; registering again must report
        // success, while a missing assembly must report failure.
        callPrivate("runExe", regasm, dll);
        callPrivate("runExe", regasm, "/unregister " + dll);
        Assert.Null(Registry.ClassesRoot.OpenSubKey("*\\shell\\SHash"));
        Assert.True((bool)callPrivate("runExe", regasm, dll));
        Assert.False((bool)callPrivate("runExe", regasm, "missing.dll"));
        // The final registration's command is checked: the tool beside the test output, quoted,
        // followed by a quoted %1.
        string command = (string)Registry.GetValue("HKEY_CLASSES_ROOT\\*\\shell\\SHash\\command", "", null);
        Assert.Equal("\"" + Path.Combine(dir, "SHashTool.exe") + "\" \"%1\"", command);
    }

    [Fact]
    public void MachineCodeIsStableMd5()
    {
        string code = Program.MachineCode();
        Assert.Matches("^[0-9A-F]{32}$", code);
        Assert.Equal(code, Program.MachineCode());
    }
}
