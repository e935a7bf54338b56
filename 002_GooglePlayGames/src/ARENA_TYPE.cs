/// <summary>
/// iWarType of an arena row (1 one hero, 2 three heroes, 3 three units); the tower is 4.
/// </summary>
public enum ARENA_TYPE
{
	STAGE_TOWER = 4,
}
