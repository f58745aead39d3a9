/// <summary>
/// A soldier: the same movement and vision (soldat, blockFov) as the player's PlayerController; its
/// GameObject also holds the SoldatOrdeMovement that gives it its orders.
/// </summary>
public class SoldatController : PlayerController
{
}
