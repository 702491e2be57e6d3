/// <summary>
/// An enum of three values: STATIC, MOVE and PLANET.
/// </summary>
public enum MOVE_TYPE {
	STATIC,
	MOVE,
	PLANET
}
