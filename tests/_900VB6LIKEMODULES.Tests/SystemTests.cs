/*
 * Tests for registry settings, .reg export and import, machine and network details, and named
 * shared memory, all through one _900_VB6Modules instance. Every registry write goes under one key
 * in the current user hive, and Dispose deletes that whole key. xUnit creates a new test class
 * instance for each test and disposes it afterwards, so each test starts with no leftover values.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;
using _900VB6LIKEMODULES;

public class SystemTests : IDisposable
{
    private const string Key = @"Software\VB6ModulesTest";
    private readonly _900_VB6Modules v6 = new _900_VB6Modules();

    public void Dispose()
    {
        // false means no exception is thrown when a test never created the key.
        Registry.CurrentUser.DeleteSubKeyTree(Key, false);
    }

    // 1: ユーザーごとの設定をレジストリに
    [Fact]
    public void PerUserSettingsInTheRegistry()
    {
        v6._putini(Key, "名前", "値");
        v6._putini(Key, "count", 5);
        Assert.Equal("値", v6._getini(Key, "名前"));
        Assert.Equal("5", v6._getini(Key, "count"));
        // The int is stored as a DWORD, so the raw value is a boxed 5, while _getini gives the
        // string "5".
        Assert.Equal(5, Registry.CurrentUser.OpenSubKey(Key).GetValue("count"));
        v6._deleteini(Key, "名前");
        // A deleted value and a value that never existed both read back as an empty string.
        Assert.Equal("", v6._getini(Key, "名前"));
        Assert.Equal("", v6._getini(Key, "none"));
    }

    // 2: .reg テキストへの退避と復元。ライセンスキーは書き出さず、読み戻しもしない
    // (Mono のレジストリはサブキー名を小文字で持つので、名前は小文字で)
    [Fact]
    public void RegistryBackupAndRestoreLeaveTheLicenceKeyOut()
    {
        string lic = Key + @"\license";
        v6._putini(Key, "a", "1");
        v6._putini(Key + @"\sub", "b", "2");
        v6._putini(lic, "serial", "SECRET");
        string file = Path.GetTempFileName();
        try
        {
            Assert.True(v6._registryToFile(Key, file, lic));
            string text = File.ReadAllText(file);
            Assert.StartsWith("Windows Registry Editor Version 5.00\r\n", text);
            Assert.Contains("[HKEY_CURRENT_USER\\" + Key + "\\sub]\r\n\"b\"=\"2\"\r\n", text);
            Assert.DoesNotContain("SECRET", text);
            // The sub method returns the same sections without the version header, so the text
            // from the first '[' onward must match.
            Assert.Equal(text.Substring(text.IndexOf('[')), v6._registryToFilesub(Key, lic));

            // 復元側のライセンスキーは .reg の見出しの形で渡す
            string licHeader = "HKEY_CURRENT_USER\\" + lic;
            Registry.CurrentUser.DeleteSubKeyTree(Key);
            Assert.True(v6._registryFromFile(file, licHeader));
            Assert.Equal("1", v6._getini(Key, "a"));
            Assert.Equal("2", v6._getini(Key + @"\sub", "b"));

            Registry.CurrentUser.DeleteSubKeyTree(Key);
            // A licence section is placed at the front with a different serial; restoring must
            // skip it while still applying the other sections.
            string withLicence = "[" + licHeader + "]\r\n\"serial\"=\"FORGED\"\r\n" + text;
            Assert.True(v6._registryFromString(withLicence, licHeader));
            Assert.Equal("2", v6._getini(Key + @"\sub", "b"));
            Assert.Equal("", v6._getini(lic, "serial"));
            // A missing file and empty input both report failure instead of throwing.
            Assert.False(v6._registryFromFile(file + ".none", licHeader));
            Assert.False(v6._registryFromString("", licHeader));
        }
        finally
        {
            File.Delete(file);
        }
    }

    // 29: マシンとネットワーク
    [Fact]
    public void MachineAndNetwork()
    {
        Assert.Equal(Environment.MachineName, v6.getMachinName());
        Assert.Equal(Environment.UserName, v6.getUserName());
        string ip = v6.getIpAddress();
        Assert.Equal(4, ip.Split('.').Length);
        // The class C result is expected to be the last dotted octet of the address.
        Assert.Equal(ip.Split('.')[3], v6.getIpAddressClassC());
        Assert.Equal(System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable(), v6.chkInterNet());
    }

    // 31: 名前付き共有メモリでの受け渡し: 読めば空になる
    [Fact]
    public void MessagesThroughNamedSharedMemory()
    {
        // A GUID suffix keeps the mapping name apart from other runs.
        string name = "VB6MMF" + Guid.NewGuid().ToString("N");
        // The mapping is kept open by the using block; the reads below use only its name.
        using (System.IO.MemoryMappedFiles.MemoryMappedFile mmf = v6.MMFput(name, "着信 0312345678"))
        {
            Assert.NotNull(mmf);
            Assert.Equal("着信 0312345678", v6.MMFget(name));
            // Reading empties the message, so a second read gives an empty string.
            Assert.Equal("", v6.MMFget(name));
            v6.MMFput(name, "次").Dispose();
            // After a new put, clearing empties the mapping too, even though the put's handle has
            // already been disposed.
            v6.MMFclear(name).Dispose();
            Assert.Equal("", v6.MMFget(name));
        }
    }
}
