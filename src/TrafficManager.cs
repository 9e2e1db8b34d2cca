public class TrafficManager
{
	public static bool instantiate;		// traffic and enemies are on the road
}
