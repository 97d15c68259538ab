/// <summary>
/// Version record: id, name, detail text, URL and numeric version.
/// </summary>
public class VersionInfo
{
    public int VID { get; set; }

    public string VersionName { get; set; }

    public string VersionDetail { get; set; }

    public string VersionURL { get; set; }

    public int VersionNumber { get; set; }
}
