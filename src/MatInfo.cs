using UnityEngine;

/// <summary>
/// Put on a scene collider: its hit material and its tags (a first tag "climb" marks a climbable wall).
/// </summary>
public class MatInfo : MonoBehaviour
{
    public EMat matValue;
    public string[] Tags = new string[0];
}
