using Newtonsoft.Json;

// The game's JSON: its data classes to and from text by their public fields (the DynamoDB columns, the data tables' cells, PlayerPrefs).
public static class jJSON
{
    public static T FromJSON<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json);
    }

    public static string ToJSON<T>(T data)
    {
        return JsonConvert.SerializeObject(data);
    }
}
