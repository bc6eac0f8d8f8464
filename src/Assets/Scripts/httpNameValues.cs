/// <summary>
/// http 请求参数：名与值
/// </summary>
public struct httpNameValues
{
    public string key_name;
    public string value_string;
}
