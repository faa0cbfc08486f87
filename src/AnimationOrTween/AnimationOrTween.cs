using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Tween trigger condition -- when it happens.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// Which direction to animate by default.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values are signed so a direction can serve as a multiplier, with zero meaning
		/// toggle.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do if the tweened object is currently disabled when the event happens.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	/// <summary>
	/// What to do with the tweened object after the tween completes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These match the Direction values, so a finished direction can be compared with its
		/// disable rule.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
