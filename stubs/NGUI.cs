// Stand-in for NGUI, the UI kit that the scenes' widgets come from, which is not on these machines:
// only the members that this project and its scenes call, doing their plain work.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
}

public class EventDelegate
{
	public delegate void Callback();
	Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public static void Add(List<EventDelegate> list, Callback call) { list.Add(new EventDelegate(call)); }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

/// <summary>Moves from its start over duration seconds, then runs onFinished once and stops.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once }
	public enum Method { Linear }

	public Style style;
	public Method method;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float start;
	bool finished;

	void Awake() { start = Time.time; }

	void Update()
	{
		if (finished) return;
		float factor = Math.Min(1f, (Time.time - start) / duration);
		Sample(factor);
		if (factor < 1f) return;
		finished = true;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f)
	{
		transform.localScale = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

/// <summary>On the camera's object: a click runs the onClick of the UIButton that it hits.</summary>
public class UICamera : MonoBehaviour
{
	void Update()
	{
		RaycastHit hit;
		if (!Input.GetMouseButtonDown(0) || !Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
			return;
		UIButton button = hit.collider.GetComponent<UIButton>();
		if (button) EventDelegate.Execute(button.onClick);
	}
}
