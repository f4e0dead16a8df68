/// <summary>
/// Third-person camera on another hero while it uses a skill that is watched from behind
/// (shield, sword storm, climb, card aim). Leaving starts with PlayFadeOut: the camera stops
/// following, and the hero's view switches back a moment later.
/// </summary>
public class SceneCameraOtherSkillMode : global::졟.졟졥
{
    public void PlayFadeOut()
    {
        SetTarget(null);
    }
}
