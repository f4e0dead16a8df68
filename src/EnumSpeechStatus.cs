/// <summary>
/// State of the SDK's speech recognition (SdkBase._speech_status).
/// </summary>
public enum EnumSpeechStatus
{
    NONE,
    INITIALIZING,
    INITIALIZED
}
