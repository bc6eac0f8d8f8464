/// <summary>
/// Holds a hero's battle state: Hp starting at 10, one flag per skill effect, and a protect count.
/// bProtected changes only through the ProtectNum setter, which makes it true for any value above 0
/// and false for 0 or below.
/// </summary>
public class HeroInfo
{
    private bool _protected;
    public bool bProtected
    {
        get { return _protected; }
    }

    /// <summary>
    /// Protect大小值，初值
    /// </summary>
    private int protectNum = 1;
    public int ProtectNum
    {
        get { return protectNum; }
        set
        {
            protectNum = value;

            if (protectNum <= 0)
            {
                _protected = false;
                return;
            }

            _protected = true;
        }
    }

    public int Hp = 10;

    public bool bAccelerate = false;
    public bool bAbsorb = false;
    public bool bDouble = false;
    public bool bRage = false;
    public bool bInvincible = false;

    public HeroInfo()
    {
    }
}
