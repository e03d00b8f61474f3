// Small builders the scenes use to lay objects out as the editor would: plain nodes, UI nodes, texts, images and buttons.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class Parts
{
	// A plain GameObject under parent at a local position.
	public static GameObject Node(string name, Transform parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		Place(go, parent, x, y);
		return go;
	}

	// A GameObject with a RectTransform under parent at an anchored position.
	public static GameObject Ui(string name, Transform parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		Place(go, parent, x, y);
		return go;
	}

	public static Text Label(string name, Transform parent, string text = "", float x = 0f, float y = 0f)
	{
		Text label = Ui(name, parent, x, y).AddComponent<Text>();
		label.text = text;
		return label;
	}

	public static Image Picture(string name, Transform parent, Sprite sprite = null, float x = 0f, float y = 0f)
	{
		Image image = Ui(name, parent, x, y).AddComponent<Image>();
		image.sprite = sprite ?? Placeholder.Sprite(name);
		return image;
	}

	// A button whose OnClick calls target.method(argument), as wired in the inspector (no call when method is null).
	public static Button Press(string name, Transform parent, Object target = null, string method = null, object argument = null, float x = 0f, float y = 0f)
	{
		GameObject go = Ui(name, parent, x, y);
		go.AddComponent<Image>().sprite = Placeholder.Sprite(name);
		Button button = go.AddComponent<Button>();
		if (method != null)
			button.onClick.AddPersistentListener(target, method, argument);
		return button;
	}

	// Runs and tests point the report mail at a server of their own: GAME_MAIL_HOST and GAME_MAIL_PORT.
	public static void MailServer(Component sender)
	{
		string host = System.Environment.GetEnvironmentVariable("GAME_MAIL_HOST");
		string port = System.Environment.GetEnvironmentVariable("GAME_MAIL_PORT");
		if (host != null)
			sender.Set("m_MailHost", host);
		if (port != null)
			sender.Set("m_MailPort", int.Parse(port));
	}

	private static void Place(GameObject go, Transform parent, float x, float y)
	{
		if (parent != null)
			go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0f);
	}
}
