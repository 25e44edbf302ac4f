/// <summary>
/// Stats menu items (MultiMenu), by row index; MAX stays last.
/// </summary>
public enum StatsType
{
	TOTALTOMAT,
	TAPATTACK,
	TOTALSEC,
	TAPCOUNT,
	AUTOPICKING,
	SPECIALPLANT,
	ACHIEVEMENT,
	EVENTTAP,
	MAX
}
