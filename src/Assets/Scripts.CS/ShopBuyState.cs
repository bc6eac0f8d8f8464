/// <summary>
/// 商城标签：0=金币 1=道具
/// </summary>
public enum ShopBuyState
{
    Shop_Gold,
    Shop_Prop,
}
