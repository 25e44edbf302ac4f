/// <summary>
/// Stats menu items (MultiMenu), by row index; MAX stays last. MultiMenu shows rows
/// 0 .. MAX-2, so SPARE keeps EVENTTAP among them.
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
	SPARE,
	MAX
}
