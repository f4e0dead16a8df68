using System;
using UnityEngine;

/// <summary>
/// Fields have no initializers, so any the loader leaves unset stay 0, false or null.
/// </summary>
[Serializable]
public class ConfigGuideLine
{
    public int GuideId;
    /// <summary>
    /// Type and CompleteType are enums, so a stored value must match a member of GuideType or
    /// GuideCompleteType.
    /// </summary>
    public GuideType Type;
    public GuideCompleteType CompleteType;
    public string Title;
    public string Content;
    public string Body;
    public string Layer;
    public Vector3 Position;
    public Vector3 Rotation;
    public Vector3 Scale;
    public Vector2 AnchorMin;
    public Vector2 AnchorMax;
    public float MaskAlpha;
    public int EndId;
    public int LimitLevel;
    public string ChapterNameStart;
    public string[] ChapterComplete;
    public string Target;
    public float Time;
    public string SoundFx;
    public int LogEventId;
    public string[] ClosePanel;
    public bool ForbidMove;
    public bool ForbidFire;
    public bool ForbidSwitch;
    public bool ForbidLookAround;
    public bool CanUseSkill1;
    public bool CanUseSkill2;
    public bool CanUseUtimateSkill;
    public bool ShowOccupy;
}
