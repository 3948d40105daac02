/// <summary>
/// Indexes ObjectPooler's pools and prefabs by value: BURGER_RAW is 0 and SAUSAGE_RAW is 1.
/// </summary>
public enum ObjectPoolType
{
    BURGER_RAW,
    SAUSAGE_RAW
}
