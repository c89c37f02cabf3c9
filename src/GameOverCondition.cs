/// <summary>
/// The four ways a race can end, as its values name them.
/// </summary>
public enum GameOverCondition
{
    FELL_DOWN,
    LEVEL_COMPLETED,
    NO_FUEL,
    VEHICLE_DESTROYED
}
