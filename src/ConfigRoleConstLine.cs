using System;

/// <summary>
/// Field names here start lower case, unlike most rows. Stored names must match as written.
/// </summary>
[Serializable]
public class ConfigRoleConstLine
{
    public float autoAimColliderHeight;
    public float autoAimColliderRadius;
    public float autoAimTargetHeight;
    public float autoAimTraceTime;
    public float autoAimCoolDownTime;
    public float assistSelectColliderHeight;
    public float assistSelectColliderRadius;
}
