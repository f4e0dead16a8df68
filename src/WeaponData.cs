/// <summary>
/// Holds one weapon's ammo count against its config row. A ClipSize of zero or less means infinite
/// ammo; otherwise the count starts at ClipSize, drops when firing and is refilled by Reset or
/// ResetReloadData.
/// </summary>
public class WeaponData
{
    /// <summary>
    /// Init must come first, because every other member reads m_cfgWeapon.
    /// </summary>
    public void Init(ConfigWeaponLine wl)
    {
        m_cfgWeapon = wl;
        this.ResetReloadData();
    }

    public void Reset()
    {
        ammo = m_cfgWeapon.ClipSize;
    }

    //开火丢失弹药
    public void LostAmmo(int offNum)
    {
        //无限弹药
        if (InfiniteAmmo == true)
        {
            return;
        }

        // Example: 2 rounds and an offNum of 5 give -3, which is clamped to 0, and 0 is broadcast.
        ammo -= offNum;
        ammo = ((ammo < 0) ? 0 : ammo);
        GameDispatcher.Dispatch<int>("weapon_ammo_change", ammo);
    }

    public void ResetReloadData()
    {
        m_tempAmmo = m_cfgWeapon.ClipSize;
    }

    private bool InfiniteAmmo
    {
        get 
        {
            return m_cfgWeapon.ClipSize <= 0;
        }
    }

    public bool NeedReload
    {
        get 
        {
            return InfiniteAmmo || ammo >= m_cfgWeapon.ClipSize;
        }
    }

    public bool EmptyAmmo
    {
        get 
        {
            return InfiniteAmmo == false && ammo == 0;
        }
    }

    public int ammo
    {
        get { return m_tempAmmo; }
        protected set { m_tempAmmo = value; }
    }

    // The ammo under the name some weapon units read it by.
    internal int 젭()
    {
        return ammo;
    }

    //初始载入的数据
    protected ConfigWeaponLine m_cfgWeapon;
    //创建来的数据:数据复活时需要重置
    private int m_tempAmmo;
}
