/// <summary>
/// Which anti-cheat check failed; passed to the reporter with the detail text.
/// </summary>
public enum AntiCheatErrorCode
{
    ErrorCode_CheckShader_ROLE_ZWRITE,
    ErrorCode_CheckShader_ROLE_CULL,
}
