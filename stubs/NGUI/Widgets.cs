// Replacement for NGUI's widgets, written from this project's callers: only what they use.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

// The value is not clamped: KillScript lets it drain below 0.
public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
}

public static class NGUITools
{
	// Both ends are included.
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}
