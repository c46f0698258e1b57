namespace Deployment.Repository.Package.Metadata;

public static class PackageTags
{
    /// <summary>
    /// One tag a line. A tag is trimmed and kept when it is made of letters, digits, spaces and
    /// "-_."; the same tag in other case counts once.
    /// </summary>
    public static ICollection<string> GetAllValidTags(Stream stream)
    {
        var tags = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        using var reader = new StreamReader(stream);
        for (var line = reader.ReadLine(); line is not null; line = reader.ReadLine())
        {
            var tag = line.Trim();
            if (tag.Length > 0 && tag.All(c => char.IsLetterOrDigit(c) || c is ' ' or '-' or '_' or '.'))
                tags.Add(tag);
        }
        return tags;
    }
}
