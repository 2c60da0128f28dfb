/// <summary>
/// Control schemes saved as ints; a missing key reads GYRO.
/// </summary>
public enum ControlMode
{
    GYRO,
    BUTTONS,
    STEERING_WHEEL,
    JOYSTICK
}
