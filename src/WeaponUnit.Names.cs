using UnityEngine;

/// <summary>
/// The weapon unit's members under the names some weapon units and weapons call them by: each
/// forwards to the member it stands for.
/// </summary>
public abstract partial class WeaponUnit
{
    internal HeroBase 젠젮 { get { return m_hero; } }

    internal SWeaponBase 젠졅 { get { return m_weapon; } }

    internal ActionComp 젠점 { get { return m_action; } }

    internal int 젠젬 { get { return m_weaponIndex; } }

    internal int 젠졸 { get { return m_firePositionIndex; } set { m_firePositionIndex = value; } }

    internal bool 젠졾 { get { return m_isMouseDown; } set { m_isMouseDown = value; } }

    internal bool 젠졈 { get { return m_hasRelease; } }

    /// <summary>
    /// Returns the MouseKeyNames array itself, not a copy, so writing an element through it changes
    /// what every weapon unit sees.
    /// </summary>
    internal static string[] 젠졛 { get { return MouseKeyNames; } }

    internal HeroBase 졪() { return GetHero(); }

    internal ConfigBulletLine 졫() { return GetBulletData(); }

    internal SWeaponBase 졈() { return GetWeaponPkg(); }

    internal HeroMain 졵() { return GetMainHeroPkg(); }

    internal int 졸() { return GetWeaponIndex(); }

    internal int 졅() { return GetBulletID(); }

    internal int 젝() { return FirePositionCnt(); }

    internal EWeaponCheck 젲() { return CanFireWeapon(); }

    internal void 좂() { Fire(); }

    internal void 젬() { TryFireWeapon(); }

    internal Ray 졛() { return GetFireRay(); }

    internal bool 졘() { return isFV(); }

    internal KeyStatus 젻() { return KeyStatus; }

    internal WeaponData 졺() { return GetWeaponData(); }

    internal float 점() { return GetFireTime(); }

    internal float 졐() { return GetCDTime(); }

    internal bool 졀() { return OnCoolDown(); }

    internal void 졭() { AfterFireInternal(); }

    internal void 젛() { UpdatePosIndex(); }

    internal bool 젓() { return BreakNonParallelActions(); }

    /// <summary>
    /// The 졶 overloads differ only in parameter types. An int argument selects SetMotion, so a fire
    /// time must be passed as a float, e.g. 0.5f.
    /// </summary>
    internal void 졶(float fireTime) { SetFireTime(fireTime); }

    internal void 졶(int motion) { SetMotion(motion); }

    internal Vector3 졶(EUnitViewMode mode) { return GetFirePosition(mode); }

    internal void 졶(WeaponHitData[][] hits, int bulletId, Vector3 hitPos) { UploadHit(hits, bulletId, hitPos); }

    internal void 졶(Vector3 pos, Vector3 normal, int bulletId, int matType, string materialType)
    {
        RenderHitMaterial(pos, normal, bulletId, matType, materialType);
    }

    /// <summary>
    /// Passing a HeroBase first selects the overload whose int is a body part; without it the int
    /// is a material type.
    /// </summary>
    internal void 졶(HeroBase hero, Vector3 pos, Vector3 normal, int bulletId, int bodyPart, string materialType)
    {
        RenderHitMaterial(hero, pos, normal, bulletId, bodyPart, materialType);
    }
}
