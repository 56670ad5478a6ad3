namespace AnimationOrTween
{
	/// <summary>
	/// Animation/tweening event types.
	/// </summary>
	
	public enum Trigger
	{
		OnClick,		// Trigered OnClick event
		OnHover,		// Trigered OnHover(true or false) event
		OnPress,		// Trigered OnPress(true or false) event
		OnHoverTrue,	// Trigered OnHover(true) event
		OnHoverFalse,	// Trigered OnHover(false) event
		OnPressTrue,	// Trigered OnPress(true) event
		OnPressFalse,	// Trigered OnPress(false) event
		/// <summary>
		/// The plain variants fire for both true and false; the True/False variants fire for only
		/// one state.
		/// </summary>
		OnActivate,			// Trigered OnActivate(true or false) event
		OnActivateTrue,			// Trigered OnActivate(true) event
		OnActivateFalse,		// Trigered OnActivate(false) event
		OnDoubleClick,	// Trigered OnDoubleClick event
		OnSelect,		// Trigered OnSelect(true or false) event
		OnSelectTrue,	// Trigered OnSelect(true) event
		OnSelectFalse,	// Trigered OnSelect(false) event
	}

	/// <summary>
	/// Direction the animation should play in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The numeric values matter: Reverse and Forward are opposite signs, so a direction can be
		/// flipped by negation.
		/// </summary>
		Reverse = -1,
		/// <summary>
		/// Toggle plays opposite to the current direction rather than naming a fixed one.
		/// </summary>
		Toggle	= 0,
		Forward = 1,
	}

	/// <summary>
	/// Action to take when attempting to enable.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing			= 0,	// If the script is disabled, do nothing
		EnableThenPlay		= 1,	// Enable the script and force the animation to play
	}

	/// <summary>
	/// Action to take upon finish.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values mirror Direction, so a finished play direction can be compared with the disable
		/// condition by sign.
		/// </summary>
		DisableAfterReverse = -1,	// After reverse animation finishes, the script will be disabled
		DoNotDisable		= 0,	// Do nothing, don't touch the script
		DisableAfterForward = 1,	// After forward animation finishes, the script will be disabled
	}
}
