using UnityEngine;

/// <summary>
/// A segmented health bar: white (health), yellow and added yellow (armour), blue and dark blue
/// (shield) parts out of MaxHp, drawn in chunks of HpDelta, each DeltaX wide.
/// </summary>
public class OWHealthBar : MonoBehaviour
{
    public float MaxHp;
    public int WhiteHp;
    /// <summary>White health drawn as is, without the chunk split (a single chunk).</summary>
    public int WhiteTrueHp;
    public int YellowHp;
    public int AddYellowHp;
    public int BlueHp;
    public int DarkBlueHp;
    public int HpDelta = 25;
    public float DeltaX;
    public Color32 Hp1Color = new Color32(255, 255, 255, 255);
}
