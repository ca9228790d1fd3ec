/// <summary>
/// Declares character mount and air-or-ground state enums, and a single-float struct.
/// </summary>
public enum CharacterState{
    None, Cart, Horse, Beetle, Tigher
}
public enum PlayState{
    Air, Ground
}
public struct Vec3 {
    public float x;
}
