// The engine's part: the scenes as their scene files would hold them, and the player loop,
// driven by commands read from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// Binds each scene name to its builder. Host.Main calls this before Player.Load, which picks
	/// the builder by name, so a name not registered here cannot be loaded.
	/// </summary>
	public static void Register()
	{
		Player.Register("Start", BuildStart);
		Player.Register("TopOptApp3D", BuildTopOptApp3D);
		Player.Register("Painter2D", BuildPainter2D);
	}

	/// <summary>
	/// The "Start" scene holds a single object, which carries PlatformIntegration.
	/// </summary>
	public static void BuildStart()
	{
		new GameObject("PlatformIntegration").AddComponent<PlatformIntegration>();
	}

	/// <summary>
	/// Every input-state component goes on the app object. SetInputState finds a state with
	/// GetComponent on its own object, so a state type placed anywhere else would not be found when
	/// the toolbar switches to it.
	/// </summary>
	public static void BuildTopOptApp3D()
	{
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
		camera.transform.position = new Vector3(10, 5, -30);

		GameObject appObject = new GameObject("App");
		TopOpt3DApplication app = appObject.AddComponent<TopOpt3DApplication>();
		// The input states are unchecked in the scene, but for the resize panel, which hides itself.
		appObject.AddComponent<NullState3D>().enabled = false;
		appObject.AddComponent<LoadSaveState3D>().enabled = false;
		appObject.AddComponent<AddLoadPaint>().enabled = false;
		// Kept in a variable so that its panel can be set once the config panel exists.
		ConfigState3D configState = appObject.AddComponent<ConfigState3D>();
		configState.enabled = false;
		// Kept so that its panel can be assigned at the end, after the other panels are built.
		ResizeConfirmPanel resize = appObject.AddComponent<ResizeConfirmPanel>();
		appObject.AddComponent<MeshOptimizationParameters>();
		appObject.AddComponent<SetMCInterpolation>();
		appObject.AddComponent<LoadFileOnStartupIOS>();

		GameObject toolbar = new GameObject("Toolbar");
		// LoadTool and Config toggle their state: a second click goes back to NullState3D.
		Button("Open", toolbar, app.ShowLoadDialog);
		Button("Save", toolbar, app.ShowSaveDialog);
		Button("LoadTool", toolbar, () => app.ToggleInputState(typeof(AddLoadPaint)));
		Button("Config", toolbar, () => app.ToggleInputState(typeof(ConfigState3D)));

		GameObject filePanelObject = new GameObject("FilePanel");
		SimpleFilePanel filePanel = filePanelObject.AddComponent<SimpleFilePanel>();
		filePanel.panel = filePanelObject.AddComponent<UIPanel>();
		filePanel.title = Label("Title", filePanelObject, "");
		filePanel.button = Button("Submit", filePanelObject, null);
		// Submit is wired by method name on the file panel, so Button receives no callback for it.
		filePanel.button.onClick.Add(new EventDelegate(filePanel, "OnSubmit"));
		Label("Label", filePanel.button.gameObject, "");
		filePanel.selectedFile = Input("FileInput", filePanelObject);
		GameObject fileView = Child("FileView", filePanelObject);
		filePanel.fileView = fileView.AddComponent<UIScrollView>();
		filePanel.fileList = Child("FileList", fileView).AddComponent<UIGrid>();
		GameObject entry = new GameObject("FileEntry");
		entry.AddComponent<UILabel>();
		entry.AddComponent<UIButton>();
		Child("Highlight", entry).AddComponent<UISprite>();
		// The entry's Delete button gets no handler here.
		Button("Delete", entry, null);
		filePanel.fileEntry = Player.MakePrefab(entry);

		GameObject loadProperties = new GameObject("LoadProperties");
		LoadPropertyPanel loadPanel = loadProperties.AddComponent<LoadPropertyPanel>();
		GameObject scalePanel = Child("LoadScalePanel", loadProperties);
		loadPanel.loadScalePanel = scalePanel.AddComponent<UIPanel>();
		loadPanel.loadScaleValue = Label("LoadScale", scalePanel, "1.0");
		Button("-", scalePanel, loadPanel.OnScaleLoadLess);
		Button("+", scalePanel, loadPanel.OnScaleLoadMore);
		// Hidden until AddLoadPaint, on being enabled, calls Show on the LoadPropertyPanel.
		scalePanel.SetActive(false);

		// Built after the app object. ConfigPanel's Awake, which Unity runs as the component is
		// added to an active object, looks up TopOpt3DApplication and ResizeConfirmPanel.
		GameObject configObject = new GameObject("ConfigPanel");
		ConfigPanel config = configObject.AddComponent<ConfigPanel>();
		config.resolutionX = Input("ResolutionX", configObject);
		config.resolutionY = Input("ResolutionY", configObject);
		config.resolutionZ = Input("ResolutionZ", configObject);
		Button("Apply", configObject, config.OnApply);
		// ConfigState3D activates this object when enabled and deactivates it when disabled. The
		// object starts inactive to match the disabled state.
		configState.panel = configObject;
		configObject.SetActive(false);

		resize.panel = new GameObject("ResizePanel");
		Label("Question", resize.panel, "Resize the domain?");
		Button("OK", resize.panel, resize.OnOk);
		Button("Cancel", resize.panel, resize.OnCancel);

		GameObject deselect = new GameObject("DeselectLayer");
		deselect.AddComponent<DeselectLayer>();
		deselect.SetActive(false);
	}

	public static void BuildPainter2D()
	{
		// 80 pixels a cell: the 6x4 canvas spans pixels 80 to 560 across and 80 to 400 up.
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		// A half-height of 3 units around y = 2 shows y from -1 to 5, a margin of one cell around
		// the 4-cell-high grid.
		camera.orthographicSize = 3;
		camera.transform.position = new Vector3(3, 2, -10);

		GameController game = new GameObject("GameController").AddComponent<GameController>();
		// Set before the first frame, when GameController.Start builds its TopOptModel from width
		// and height.
		game.width = 6;
		game.height = 4;
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<MeshRenderer>();
		game.painterCanvas = canvas.AddComponent<PainterCanvas>();
		canvas.AddComponent<CanvasBorder>();
		GUIPaintHandler paint = new GameObject("PaintHandler").AddComponent<GUIPaintHandler>();
		// The paint handler shares the controller's canvas, so its strokes change the grid that
		// Optimize reads.
		paint.painterCanvas = game.painterCanvas;
		paint.gameController = game;
		GameObject particles = new GameObject("Particles");
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<DestroyParticleSystem>();

		GameObject toolbar = new GameObject("Toolbar");
		// Material and Void leave thin/thick mode and choose the painted element. Thin and Thick
		// enter that mode and choose its direction, keeping the last element for later.
		Button("Material", toolbar, () => { paint.thinThick = false; paint.element = PassiveElementType.PassiveMaterial; });
		Button("Void", toolbar, () => { paint.thinThick = false; paint.element = PassiveElementType.PassiveVoid; });
		Button("Thin", toolbar, () => { paint.thinThick = true; paint.thickening = false; });
		Button("Thick", toolbar, () => { paint.thinThick = true; paint.thickening = true; });
	}

	/// <summary>
	/// Every helper below builds its object through this method, so each new object becomes a child
	/// of parent.
	/// </summary>
	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A button on the NGUI layer, its collider the size of the widget.</summary>
	static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick)
	{
		GameObject go = Child(name, parent);
		go.layer = LayerMask.NameToLayer("NGUI");
		go.AddComponent<BoxCollider>();
		UIButton button = go.AddComponent<UIButton>();
		// A null callback leaves the button without a handler, so the caller wires it, as Submit
		// is, or leaves it bare, as Delete is.
		if (onClick != null) {
			button.onClick.Add(new EventDelegate(onClick));
		}
		return button;
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Child(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UIInput Input(string name, GameObject parent)
	{
		GameObject go = Child(name, parent);
		UIInput input = go.AddComponent<UIInput>();
		// The input's label is a UILabel on the input's own object.
		input.label = go.AddComponent<UILabel>();
		return input;
	}
}

public static class Host
{
	/// <summary>
	/// Registers the scenes, then loads Painter2D when the first argument is "2d" and Start
	/// otherwise. Five frames run before any command, each standard-input line is then executed,
	/// and the summary is printed once input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		Scenes.Register();
		Player.Load(args.Length > 0 && args[0] == "2d" ? "Painter2D" : "Start");
		Player.Frames(5);
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.Write(Execute(line));
		}
		Console.Write(Summary());
	}

	/// <summary>Runs one command and gives what it prints.</summary>
	public static string Execute(string line)
	{
		// Limiting the split to 3 keeps spaces in the last word: "type FileInput my file.txt"
		// gives "type", "FileInput" and "my file.txt".
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return "";
		}
		switch (words[0]) {
		case "frames":
			// "frames N" advances N frames; N must be an integer.
			Player.Frames(int.Parse(words[1]));
			break;
		case "click":
		case "type":
			// Find returns only active objects, so a hidden panel's controls report "no active
			// object".
			GameObject target = Find(words[1]);
			if (target == null) {
				return "no active object " + words[1] + "\n";
			}
			if (words[0] == "click") {
				target.SendMessage("OnClick");
			} else {
				// "type NAME" with no text sets the input to the empty string.
				target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
			}
			// Three frames follow each click or typing, so the effects show before the next
			// command.
			Player.Frames(3);
			break;
		case "press":
		case "drag":
		case "release":
			// Coordinates are parsed with the invariant culture, so "press 100.5 200" gives
			// (100.5, 200, 0) in any locale. Press and drag hold the button down, release lifts
			// it, and each command runs one frame.
			Vector3 position = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
			UnityEngine.Input.SetMouse(position, words[0] != "release");
			Player.Frame();
			break;
		case "print":
			// Prints the state without advancing any frames.
			return Summary();
		default:
			return "unknown command " + words[0] + "\n";
		}
		return "";
	}

	/// <summary>
	/// The active object named NAME, or whose label reads NAME; NAME/CHILD for its child.
	/// </summary>
	public static GameObject Find(string path)
	{
		// For "FilePanel/Submit/Label" this finds FilePanel, then its direct child Submit, then
		// that child's Label. When no object has a given name, the first active UILabel whose text
		// equals the first part is used instead.
		string[] names = path.Split('/');
		GameObject found = GameObject.Find(names[0]);
		if (found == null) {
			UILabel label = Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().FirstOrDefault(l => l.text == names[0]);
			found = label ? label.gameObject : null;
		}
		foreach (string name in names.Skip(1)) {
			// Only direct children are searched. Once a step misses, found stays null through
			// every later part.
			Transform child = found ? found.transform.Cast<Transform>().FirstOrDefault(t => t.name == name) : null;
			found = child ? child.gameObject : null;
		}
		return found;
	}

	/// <summary>
	/// With a PainterCanvas present, prints the grid top row first, # for material, o for void and
	/// . for none, then the update count. A 6x4 canvas gives four lines of six characters.
	/// Otherwise prints the 3D application's state, or "no scene" when neither exists.
	/// </summary>
	public static string Summary()
	{
		StringBuilder text = new StringBuilder();
		PainterCanvas canvas = (PainterCanvas)Object.FindObjectOfType(typeof(PainterCanvas));
		if (canvas) {
			for (int y = canvas.Height - 1; y >= 0; y--) {
				for (int x = 0; x < canvas.Width; x++) {
					PassiveElementType e = canvas.passiveBlock.GetElement(new Vec2i(x, y));
					text.Append(e == PassiveElementType.PassiveMaterial ? '#' : e == PassiveElementType.PassiveVoid ? 'o' : '.');
				}
				text.Append('\n');
			}
			return text.Append("results " + canvas.updates + "\n").ToString();
		}
		TopOpt3DApplication app = (TopOpt3DApplication)Object.FindObjectOfType(typeof(TopOpt3DApplication));
		if (!app) {
			return "no scene\n";
		}
		TopOpt3DModel model = app.GetModel();
		text.Append("state " + app.GetInputState().GetType().Name + "\n");
		text.Append("resolution " + model.ModelResolution + "\n");
		// The filter p => p uses Unity's object truth test to skip widgets already destroyed but
		// still listed.
		foreach (PrimitiveWidget p in app.primitives.Where(p => p)) {
			text.Append("primitive " + p.PrimitiveType + " " + p.geometryType + " at " + p.transform.position + "\n");
		}
		text.Append("primitives " + app.primitives.Count(p => p) + ", loads " + model.loads.Count + ", supports " + model.supports.Count + ", passive elements " + model.passiveElements.Count + "\n");
		// Only labels with non-empty text are listed.
		foreach (UILabel label in Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Where(l => l.text != "")) {
			text.Append("label " + label.name + ": " + label.text + "\n");
		}
		return text.ToString();
	}
}
