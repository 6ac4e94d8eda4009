// The other part of the partial class HoleFollowTarget: the character the hole follows.
public partial class HoleFollowTarget
{
	private Target target = Target.None;
}
