using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween 
{
	/// <summary>
	/// This enumeration is used by the Trigger Animation action as well as Activate command in the Play Animation script.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values are implicit, so inserting or reordering members changes the numbers stored in
		/// serialized scenes.
		/// </summary>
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
	/// List the animation direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle sits at 0, between the two directions.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// List the behavior of a tween when disabling a UI element.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// List the behavior of a disabling UI element.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches Direction: -1 disables after reverse, 1 after forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
