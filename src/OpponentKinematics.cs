public class OpponentKinematics
{
	public static bool isCollisionWithEnemy;	// an enemy car hit the player
}
