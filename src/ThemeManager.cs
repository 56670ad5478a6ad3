using UnityEngine;
using System.Linq;

/// <summary>
/// Supported themes.
/// </summary>
public class ThemeManager : MonoBehaviour {

	public enum Themes { theme1 = 0, theme2};
	Themes theme;

	public delegate void ThemeChanger(Themes _theme);
	public ThemeChanger ChangeThemeEvent;

	public static ThemeManager themeManagerInstance;
	void Awake() {
		themeManagerInstance = this;
	}

	/// <summary>
	/// Returns the next theme without exceding the maximum.
	/// </summary>
	public Themes GetNextTheme(Themes value) {
		// Returns the smallest theme above the current one; after the last, DefaultIfEmpty gives
		// 0, so themes cycle back to theme1.
		return System.Enum.GetValues(typeof(Themes)).Cast<Themes>().Where(val => val > value).OrderBy(val => val).DefaultIfEmpty().First();
	}

	/// <summary>
	/// Changes the theme.
	/// </summary>
	public void ChangeTheme()
	{
		theme = GetNextTheme(theme);
		// The delegate is null when nothing has subscribed.
		if (ChangeThemeEvent != null)
			ChangeThemeEvent(theme);
	}
	

}
