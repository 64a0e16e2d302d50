/// <summary>
/// An Aircraft with nothing added, which Prefabs uses for the light ship.
/// </summary>
public class LightAircraft : Aircraft
{
}
