/// <summary>
/// One video of a list: its name, its path or address, and its picture's path or address.
/// </summary>
public struct VideoFileStruct
{
    public string videoName;
    public string videoPath;
    public string videoImagePath;
}
