using UnityEngine;

/// <summary>
/// A projectile whose Damage a soldier takes off its health: the player's rocket.
/// </summary>
public class Damage : Projectile {
}
