/*
 * Three enums; DisableCondition's after-forward and after-reverse values reuse Direction's signs,
 * 1 and -1.
 */
namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
	public enum EnableCondition : int { DoNothing = 0, EnableThenPlay = 1, IgnoreDisabledState = 2, }
	public enum DisableCondition : int { DoNotDisable = 0, DisableAfterForward = 1, DisableAfterReverse = -1, }
}
