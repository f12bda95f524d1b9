/*
 * Tests the 3D app's panels through the example's commands, which click buttons by name, type into
 * inputs and run frames, then check the printed state, labels and model. The last two tests put a
 * message panel and a file dialog on objects of their own.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests
{
	[Fact]
	public void TheFilePanelSavesListsOpensAndDeletes()
	{
		TopOpt3DApplication app = World.Start3D();
		World.Primitive(app, GeometryType.Cube, PrimitiveWidgetType.Support, new Vector3(0, 5, 5), 2);
		// A blank name is ignored and the dialog stays open.
		Assert.Contains("state LoadSaveState3D", World.Run("click Save", "type FileInput  ", "click Submit"));
		string summary = World.Run("type FileInput f1", "click Submit");
		Assert.Contains("state NullState3D", summary);
		Assert.DoesNotContain("label Title", summary);
		// Submitting a name also sets it on the model.
		Assert.Equal("f1", app.GetModel().name);

		// A second support added after saving is gone once f1 is opened again: the 18 supports are
		// those of the first alone.
		World.Primitive(app, GeometryType.Cube, PrimitiveWidgetType.Support, new Vector3(9, 5, 5), 2);
		Assert.Contains("label FileEntry(Clone): f1", World.Run("click Open"));
		summary = World.Run("click f1", "click Submit");
		Assert.Contains("primitives 1, loads 0, supports 18", summary);
		Assert.DoesNotContain("label Title", summary);

		// Deleting takes a second click on the same entry.
		Assert.Contains("label Title: Press delete again to confirm", World.Run("click Open", "click f1/Delete"));
		// After the first Delete click the file still exists.
		Assert.Contains("f1", new SimpleFile().List());
		summary = World.Run("click f1/Delete");
		Assert.Contains("label Title: File deleted", summary);
		Assert.DoesNotContain("FileEntry", summary);
		Assert.DoesNotContain("f1", new SimpleFile().List());
		// A deleted file loads as an empty string.
		Assert.Equal("", new SimpleFile().LoadFile("f1"));

		// A prompt for one entry, then for another, still ends on the dialog's title.
		World.Run("click Save", "type FileInput f2", "click Submit", "click Save", "type FileInput f3", "click Submit");
		// 700 frames are about 11.7 seconds of stub time.
		Assert.Contains("label Title: Load file", World.Run("click Open", "click f2/Delete", "click f3/Delete", "frames 700"));
	}

	[Fact]
	public void TheLoadScalePanelWorksInTheLoadToolOnly()
	{
		World.Start3D();
		LoadPropertyPanel panel = World.Find<LoadPropertyPanel>();
		// Outside the load tool the call shows no LoadScale label.
		panel.OnScaleLoadMore();
		Assert.DoesNotContain("LoadScale", World.Run("print"));
		Assert.Contains("label LoadScale: 1.2", World.Run("click LoadTool", "click +", "click +"));
		// Twelve clicks of - leave the scale at 0.1, with the load tool still active.
		string summary = World.Run(Enumerable.Repeat("click -", 12).ToArray());
		Assert.Contains("label LoadScale: 0.1", summary);
		Assert.Contains("state AddLoadPaint", summary);
		// Clicking the tool again leaves it, hiding the panel and the deselect layer.
		summary = World.Run("click LoadTool");
		Assert.Contains("state NullState3D", summary);
		Assert.DoesNotContain("LoadScale", summary);
		Assert.False(World.Find<DeselectLayer>().gameObject.activeSelf);
	}

	[Fact]
	public void TheDomainIsResizedOnlyWhenConfirmed()
	{
		TopOpt3DApplication app = World.Start3D();
		World.Primitive(app, GeometryType.Cube, PrimitiveWidgetType.Support, new Vector3(20, 5, 5), 2);
		World.Run("click Config", "type ResolutionX 30", "type ResolutionY 10", "type ResolutionZ 10");
		// Apply followed by Cancel keeps the old resolution and stays in the config state.
		string summary = World.Run("click Apply", "click Cancel");
		Assert.Contains("state ConfigState3D", summary);
		Assert.Contains("resolution (20, 10, 10)", summary);
		// Zero, negative, fractional and non-numeric sizes are each refused, and the dialog stays.
		foreach (string bad in new[] { "0", "-3", "2.5", "x" }) {
			Assert.Contains("state ConfigState3D", World.Run("type ResolutionY " + bad, "click Apply"));
		}
		// The support at x=20 grows from 2x3x3 nodes to 3x3x3 in the wider domain.
		Assert.Equal(18, app.GetModel().supports.Count);
		summary = World.Run("type ResolutionY 10", "click Apply", "click OK");
		Assert.Contains("resolution (30, 10, 10)", summary);
		Assert.Contains("state ConfigState3D", summary);
		Assert.Equal(27, app.GetModel().supports.Count);
	}

	[Fact]
	public void AMessageShowsFadesAndHidesUnlessANewerOneCame()
	{
		MessagePanel panel = new GameObject("Message").AddComponent<MessagePanel>();
		panel.label = new GameObject().AddComponent<UILabel>();
		panel.sprite = new GameObject().AddComponent<UISprite>();
		panel.ShowMessage("saved");
		// At 60 frames a second, 120 frames are 2 s, 150 are 2.5 s and 181 just past 3 s: fully
		// shown, half faded, hidden.
		Player.Frames(120);
		Assert.True(panel.label.enabled);
		Assert.Equal(1f, panel.label.color.a);
		Player.Frames(30);
		Assert.Equal(0.5f, panel.sprite.color.a, 2);
		Player.Frames(31);
		Assert.False(panel.label.enabled || panel.sprite.enabled);

		panel.ShowMessage("one");
		Player.Frames(100);
		panel.ShowMessage("two");
		// By 200 frames the first message would be hidden, but the newer one has run only 100
		// frames and stays.
		Player.Frames(100);
		Assert.True(panel.label.enabled);
		Assert.Equal("two", panel.label.text);
	}

	[Fact]
	public void TheFileDialogReturnsATypedPathOrNothing()
	{
		PInvokeFileDialog dialog = new GameObject().AddComponent<PInvokeFileDialog>();
		string existing = Path.GetTempFileName(), missing = existing + ".new";
		Func<string, Func<string, string>, string> answer = (input, show) => {
			Console.SetIn(new StringReader(input));
			return show("topopt3d");
		};
		Assert.Equal(existing, answer(existing + "\n", dialog.NativeLoadDialog));
		Assert.Equal("", answer("\n", dialog.NativeLoadDialog));
		Assert.Equal("", answer("", dialog.NativeLoadDialog));
		// A load needs an existing file; empty input, no input or a missing path give an empty
		// string.
		Assert.Equal("", answer(missing, dialog.NativeLoadDialog));
		// A save accepts a new file but not one in a folder that does not exist.
		Assert.Equal(missing, answer(missing, dialog.NativeSaveDialog));
		Assert.Equal("", answer("/no/such/folder/a.topopt3d", dialog.NativeSaveDialog));
		// A 200-character file name is returned whole by both dialogs.
		string longPath = Path.Combine(Path.GetDirectoryName(existing), new string('a', 200) + ".topopt3d");
		File.WriteAllText(longPath, "");
		Assert.Equal(longPath, answer(longPath, dialog.NativeLoadDialog));
		Assert.Equal(longPath, answer(longPath, dialog.NativeSaveDialog));
		File.Delete(longPath);
	}
}
