/*
 * Gun unit whose owning gun is read as an SWeaponGun76. While that gun's ultimate is active, hits
 * are uploaded with AutoAimSkill.bulletId, bullet data and ID come from that bullet, and the slot
 * path gets the gun's fire index appended. Otherwise each call falls back to the base behaviour.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class WeaponUnitGun76 : WeaponUnitGun
{
	protected override void UploadHit(WeaponHitData[][] a, int b, Vector3 c)
	{
		if (this.졈() != null && (this.졈() as SWeaponGun76).UsingUltimateSkill)
		{
			// Replaces the passed bullet id so hits during the ultimate are reported as the
			// ultimate bullet.
			base.UploadHit(a, AutoAimSkill.bulletId, c);
		}
		else
		{
			base.UploadHit(a, b, c);
		}
	}

    public override ConfigBulletLine GetBulletData()
    {
        if (this.졈() != null && (this.졈() as SWeaponGun76).UsingUltimateSkill)
        {
            return ConfigManager.GetConfig<ConfigBullet>().GetLine(AutoAimSkill.bulletId);
        }
        return base.GetBulletData();
    }

    public override void SetBulletData(ConfigBulletLine a)
    {
        base.SetBulletData(a);
    }

    public override int GetBulletID()
    {
        if (this.졈() != null && (this.졈() as SWeaponGun76).UsingUltimateSkill)
        {
            return AutoAimSkill.bulletId;
        }
        return this.졫().ID;
    }

    public override string GetSlotPath()
    {
        string text = string.Empty;
        // An in-range index reads its slot directly. An out-of-range index is reset to 0 when
        // slots exist, and an empty slot list yields an empty path.
        if (this.젝() < this.졫().GunFireSlot.Length)
        {
            text = this.졫().GunFireSlot[this.젝()];
        }
        else if (this.졫().GunFireSlot.Length > 0)
        {
            this.젠졸 = 0;
            text = this.졫().GunFireSlot[this.젝()];
        }
        if (this.졈() != null && (this.졈() as SWeaponGun76).UsingUltimateSkill)
        {
            // Adds the fire index, so slot "S" becomes "S1" or "S2".
            return text + (this.졈() as SWeaponGun76).m_fireMechineIndex;
        }
        return text;
    }
}
