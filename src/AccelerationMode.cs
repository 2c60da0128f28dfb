/// <summary>
/// Acceleration setting, stored by DataController as MANUEL 0 or AUTO 1.
/// </summary>
public enum AccelerationMode
{
    MANUEL,
    AUTO
}
