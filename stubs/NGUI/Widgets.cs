// Stand-in for NGUI's widgets and position tween, written from their callers in the game's scripts.
// Not NGUI's code.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public float alpha;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISlider : MonoBehaviour
{
	private float current;

	public float value
	{
		get { return current; }
		set { current = Mathf.Clamp(value, 0.0f, 1.0f); }
	}
}

// Moves its object from `from` to `to` over `duration` seconds of real time, so it runs while the game's
// time is stopped, then stays at `to`.
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1.0f;
	private float elapsed;

	void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		transform.localPosition = Vector3.Lerp(from, to, elapsed / duration);
	}
}
