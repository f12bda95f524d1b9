// Stand-in for the NGUI toolkit: widgets, buttons, inputs, grids and event delegates, with the
// members the project calls. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget { }

public class UIPanel : UIRect { }

public class UIButton : MonoBehaviour
{
	/// <summary>The button whose OnClick is running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// Runs on every click, even for a disabled button, and then restores the previous current;
	/// NGUI's UIButton skips a disabled button and sets current back to null.
	/// </summary>
	void OnClick()
	{
		UIButton previous = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = previous;
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string text = "";

	/// <summary>The typed text, shown in the label.</summary>
	public string value {
		get { return text; }
		set {
			text = value;
			if (label) label.text = value;
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 30;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		// The children in a column, one cell apart.
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).localPosition = new Vector3(0, -i * cellHeight, 0);
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Both are empty here, so neither the content nor the scroll bars move, where NGUI's
	/// UIScrollView updates them.
	/// </summary>
	public void UpdatePosition() { }
	public void UpdateScrollbars() { }
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>The camera of the first UICamera in the scene.</summary>
	public static Camera mainCamera {
		get {
			UICamera ui = (UICamera)UnityEngine.Object.FindObjectOfType(typeof(UICamera));
			return ui ? ui.GetComponent<Camera>() : null;
		}
	}
}

public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour target;
	string methodName;
	Callback callback;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public EventDelegate(Callback callback)
	{
		this.callback = callback;
	}

	public void Execute()
	{
		if (callback != null) callback();
		else if (target) target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in new List<EventDelegate>(list)) d.Execute();
	}
}
