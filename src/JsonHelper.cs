/*
 * Deserializes a JSON string into type T using LitJson's JsonMapper.
 */
using LitJson;

public class JsonHelper
{

    public static T GetObject<T>(string jsonData)
    {
        return JsonMapper.ToObject<T>(jsonData);
    }
}
