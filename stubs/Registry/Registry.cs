// Stands in for the registry calls the programs make (Registry.GetValue and SetValue), as Windows CE
// gives them: the registry is shared, so a value written is on disk at once and a read sees what
// another program wrote meanwhile (the boot loader judges the flags its updaters set). Mono's own
// Registry.GetValue/SetValue leave the key open, keep it cached for the life of the process and
// write it out seconds later; here each call opens the key and closes it again. As Mono's,
// GetValue returns defaultValue when the key is missing. Compiled into each program that uses it.
using System;

namespace Microsoft.Win32
{
    internal static class Registry
    {
        public static object GetValue(string keyName, string valueName, object defaultValue)
        {
            string subKey;
            using (RegistryKey root = OpenRoot(keyName, out subKey))
            using (RegistryKey key = root.OpenSubKey(subKey))
                return key == null ? defaultValue : key.GetValue(valueName, defaultValue);
        }

        public static void SetValue(string keyName, string valueName, object value)
        {
            string subKey;
            using (RegistryKey root = OpenRoot(keyName, out subKey))
            using (RegistryKey key = root.CreateSubKey(subKey))
                key.SetValue(valueName, value);
        }

        public static void SetValue(string keyName, string valueName, object value, RegistryValueKind valueKind)
        {
            string subKey;
            using (RegistryKey root = OpenRoot(keyName, out subKey))
            using (RegistryKey key = root.CreateSubKey(subKey))
                key.SetValue(valueName, value, valueKind);
        }

        static RegistryKey OpenRoot(string keyName, out string subKey)
        {
            int i = keyName.IndexOf('\\');
            subKey = i < 0 ? "" : keyName.Substring(i + 1).TrimEnd('\\');
            RegistryHive hive;
            switch (i < 0 ? keyName : keyName.Substring(0, i))
            {
                case "HKEY_CLASSES_ROOT": hive = RegistryHive.ClassesRoot; break;
                case "HKEY_CURRENT_USER": hive = RegistryHive.CurrentUser; break;
                case "HKEY_LOCAL_MACHINE": hive = RegistryHive.LocalMachine; break;
                case "HKEY_USERS": hive = RegistryHive.Users; break;
                case "HKEY_CURRENT_CONFIG": hive = RegistryHive.CurrentConfig; break;
                default: throw new ArgumentException("Invalid registry root: " + keyName, "keyName");
            }
            return RegistryKey.OpenBaseKey(hive, RegistryView.Default);
        }
    }
}
