/// <summary>
/// Pointer events a listener is set for with ExtendFuncHelper.Once.
/// </summary>
public enum EnumTriggerEvent
{
    OnPointerClick,
}
