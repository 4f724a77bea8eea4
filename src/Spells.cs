/// <summary>
/// The spells, named as InventorySystem.WelcherSpell compares them.
/// </summary>
public enum Spells
{
    Schwing,
    Fireball,
    Heilung,
    IceSpike,
    IceSpikeBurst3,
    IceSpikeBurst360,
    magicArrowsMagenta1,
    magicFlightBall,
    magicRune,
    fireExplosion,
    flash
}
