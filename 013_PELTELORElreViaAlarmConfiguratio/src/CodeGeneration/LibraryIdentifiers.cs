namespace _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration
{
    /// <summary>Names of the alarm manager library's globals and types that generated code uses.</summary>
    internal static class LibraryIdentifiers
    {
        private const string LIBRARY_NAMESPACE = "AlarmManager";

        /// <summary>The names prefixed with the library's namespace.</summary>
        internal sealed class NamespacePrefixedLibraryIdentifiers
        {
            internal string AlarmGlobals
            {
                get { return LIBRARY_NAMESPACE + ".AlarmGlobals"; }
            }

            internal string AlarmSyncGlobals
            {
                get { return LIBRARY_NAMESPACE + ".AlarmSyncGlobals"; }
            }

            internal string AlarmOnlineChangeGlobals
            {
                get { return LIBRARY_NAMESPACE + ".AlarmOnlineChangeGlobals"; }
            }

            internal string AlarmStorageRow
            {
                get { return LIBRARY_NAMESPACE + ".AlarmStorageRow"; }
            }

            internal string LatchVariable
            {
                get { return LIBRARY_NAMESPACE + ".LatchVariable"; }
            }
        }
    }

    /// <summary>Names of what the code of an alarm class declares.</summary>
    internal static class AlarmClassSTCodeGenerator
    {
        internal const string AlarmClassInstance = "Instance";

        /// <summary>The GVL that holds the instance of an alarm class, in the namespace it is found in.</summary>
        internal static string AlarmClassGvlInstantiationName(string stAlarmClassName, string stNamespace)
        {
            string stGvl = string.Format("__Alm_{0}_AlarmClass", stAlarmClassName);
            return string.IsNullOrEmpty(stNamespace) ? stGvl : stNamespace + "." + stGvl;
        }
    }

    /// <summary>Names of what the code of a database file alarm storage declares.</summary>
    internal static class DatabaseFileAlarmStorageSTCodeGenerator
    {
        internal static string GetDatabaseFileAlarmStorageFbName(string stStorageName)
        {
            return string.Format("__Alm_{0}_DatabaseFileAlarmStorage", stStorageName.Replace(' ', '_'));
        }
    }
}
