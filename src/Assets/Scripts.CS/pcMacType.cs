/// <summary>
/// 设备类型（UtilsShare.getDevice）
/// </summary>
public class pcMacType
{
    public const int pc_mac = UtilsShare.device_tv;
}
