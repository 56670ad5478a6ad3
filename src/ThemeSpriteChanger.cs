/*
 * Swaps a sprite when ThemeManager announces a theme change, using the sprite it starts with as
 * the first theme's sprite.
 */
using UnityEngine;

public class ThemeSpriteChanger : MonoBehaviour {

	public Sprite theme1Sprite;
	public Sprite theme2Sprite;

	private SpriteRenderer spriteRenderer;

	void Awake() {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		// The sprite from the inspector is replaced by whatever the renderer shows at Awake.
		theme1Sprite = spriteRenderer.sprite;
	}
	
	void Start() {
		// Subscribing in Start lets ThemeManager's Awake set themeManagerInstance first.
		ThemeManager.themeManagerInstance.ChangeThemeEvent += ChangeSprite;
	}

	public void ChangeSprite(ThemeManager.Themes themeToChange) {
		switch(themeToChange) {
		case ThemeManager.Themes.theme1:
			spriteRenderer.sprite = theme1Sprite;
			break;
		case ThemeManager.Themes.theme2:
			spriteRenderer.sprite = theme2Sprite;
			break;
		}
	}

	void OnDestroy() {
		// Unsubscribing keeps the delegate from calling into a destroyed object.
		ThemeManager.themeManagerInstance.ChangeThemeEvent -= ChangeSprite;
	}
}
