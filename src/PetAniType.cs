/// <summary>
/// Pet animation types, used as SpriteAnimation indexes (MultiMenu).
/// </summary>
public enum PetAniType
{
	IDLE = 0,
	EVOLVE = 1,
}
