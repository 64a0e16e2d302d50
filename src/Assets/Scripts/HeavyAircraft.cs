/// <summary>
/// An Aircraft with nothing added, which Prefabs uses for the heavy ship.
/// </summary>
public class HeavyAircraft : Aircraft
{
}
