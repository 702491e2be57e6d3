/// <summary>
/// Holds one constant, ASTEROID, equal to 1.
/// </summary>
public class STATE_DEAD {
	public const int ASTEROID = 1;
}
