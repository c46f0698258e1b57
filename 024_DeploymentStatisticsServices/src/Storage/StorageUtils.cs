namespace Deployment.Storage;

public static class StorageUtils
{
    /// <summary>
    /// Joins two parts of an object name with '/'; a missing first part gives the second alone.
    /// </summary>
    public static string CombineStorageKey(string path, string name) =>
        string.IsNullOrEmpty(path) ? name : path.TrimEnd('/') + "/" + name;
}
