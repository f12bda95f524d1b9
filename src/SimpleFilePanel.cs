/*
 * NGUI dialog that lists SimpleFile entries and either loads one into the application or saves the
 * current model under a chosen name. ShowLoadDialog and ShowSaveDialog set loadState, the title
 * and the button text, then rebuild the list with UpdateFiles. Each list entry calls
 * OnFileSelected, and its child buttons call DeleteFile. Deleting takes two presses on the same
 * entry: the first arms fileToDelete and shows a red prompt, the second deletes and refreshes the
 * list a frame later. OnSubmit reads the name from the input's label, loads or saves, then toggles
 * to NullState3D.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SimpleFilePanel : MonoBehaviour 
{
	public UILabel title;
	public UIButton button;
	public UIInput selectedFile;
	UILabel selectedFileLabel;
    public UIPanel panel;
	public UIGrid fileList;
	public UIScrollView fileView;
	public GameObject fileEntry;
	public SimpleFile simpleFile;
	UISprite selected;
	public Color deselectedColor = Color.yellow;
	public Color selectedColor = Color.white;
	
	bool loadState;
	string fileToDelete;
	Color titleColor;
	TopOpt3DApplication app;
	
	
	/// <summary>
	/// Registers itself as LoadSaveState3D's panel and starts hidden. Clicking the input field
	/// clears the highlight through Deselect.
	/// </summary>
	void Start () {
        panel.gameObject.SetActive(false);
		LoadSaveState3D.panel = this;
		simpleFile = new SimpleFile();
		app = (TopOpt3DApplication) GameObject.FindObjectOfType(typeof(TopOpt3DApplication));
		
		selectedFileLabel = selectedFile.GetComponent<UILabel>();
		titleColor = title.color;
		
		selected = null;
		
		// deselect when clicked outside
		UIEventTrigger eventTrigger = selectedFile.gameObject.AddComponent<UIEventTrigger>();
		eventTrigger.onClick.Add(new EventDelegate(this, "Deselect"));
	}
	
	void UpdateFiles(string selectedFilename)
	{
		// Old entries are collected first and then destroyed; new entries are built from the
		// current SimpleFile list.
		selected = null;
		// Delete and clear fileList
		List<GameObject> children = new List<GameObject>();
		
		foreach (Transform child in fileList.transform) {
			children.Add(child.gameObject);
		}
		children.ForEach(child => Destroy(child));
		
		foreach (string file in simpleFile.List()) {
			GameObject instance = Instantiate(fileEntry) as GameObject;
			
			// scale label width to fit entire line
			UILabel label = instance.GetComponent<UILabel>();
			// The label is stretched from 15 units inside the list parent's left edge to its right
			// edge, so the whole row is clickable.
			if (label) {
				UIRect.AnchorPoint anchor = new UIRect.AnchorPoint();
				anchor.absolute = 15;
				anchor.target = fileList.transform.parent;
				label.leftAnchor = anchor;
				
				UIRect.AnchorPoint anchorRight = new UIRect.AnchorPoint();
				anchorRight.relative = 1f;
				anchorRight.target = fileList.transform.parent;
				label.rightAnchor = anchorRight;
			}
			
			// Every button among an entry's children is wired to DeleteFile.
			for (int i=0; i<instance.transform.childCount; i++) {
				UIButton b = instance.transform.GetChild(i).gameObject.GetComponent<UIButton>();
				if (b) {
					b.onClick.Add(new EventDelegate(this, "DeleteFile"));
				}
			}
			instance.transform.parent = fileList.transform;
			instance.transform.localScale = Vector3.one;
			label.text = file;
			UIButton currentButton = instance.GetComponent<UIButton>();
			currentButton.onClick.Add(new EventDelegate(this, "OnFileSelected"));
			// A name that matches selectedFilename is highlighted as if clicked, by setting
			// UIButton.current before calling OnFileSelected.
			if (file == selectedFilename) {
				UIButton.current = currentButton;
				OnFileSelected();
			}
		}
		fileList.repositionNow = true;
		fileView.UpdatePosition();
		fileView.UpdateScrollbars();
	}
	
	public void ShowLoadDialog()
	{
        panel.gameObject.SetActive(true);
		
		loadState = true;
		title.text = "Load file";
		button.GetComponentInChildren<UILabel>().text = "Load";
		
		UpdateFiles(string.Empty);
		
		selectedFile.value = string.Empty;
		selectedFileLabel.text = string.Empty;
	}
	
	public void ShowSaveDialog(string selectedFilename)
	{
        panel.gameObject.SetActive(true);
		
		loadState = false;
		title.text = "Save file";
		button.GetComponentInChildren<UILabel>().text = "Save";
		
		selectedFile.value = selectedFilename;
		selectedFileLabel.text = selectedFilename;
		UpdateFiles(selectedFilename);
	}
	
	/// <summary>
	/// Relies on UIButton.current being the clicked entry; the entry's first child sprite is its
	/// highlight. Load mode only shows the name in the label, while save mode also sets the input
	/// value.
	/// </summary>
	public void OnFileSelected()
	{
		Deselect();
		selected = UIButton.current.transform.GetChild(0).GetComponent<UISprite>();
		selected.color = selectedColor;
		string filename = UIButton.current.GetComponent<UILabel>().text;
		
		if (loadState) {
			selectedFileLabel.text = filename;
		} else {
			selectedFile.value = filename;
		}
	}
		
	/// <summary>
	/// Blank or whitespace names do nothing. In load mode an empty result from LoadFile skips
	/// loading, but the dialog still closes.
	/// </summary>
	public void OnSubmit()
	{
		string filename = selectedFileLabel.text.Trim();
		
		if (filename == string.Empty) {
			return;
		}
		
		if (loadState) {
	   		string data = simpleFile.LoadFile(filename);
			
			if (data != null && data.Length > 0) {
				app.Load(data);
			}
		} else {
			string data = app.Save();
			simpleFile.SaveFile(filename, data);
			app.GetModel().name = filename;
		}
		app.ToggleInputState(typeof(NullState3D));
	}
	
	public void DeleteFile()
	{
		Debug.Log("Delete file");
		// The delete button sits under the entry, so the name comes from the parent's label.
		// Pressing delete on a different entry re-arms with that name and starts a new prompt.
		string deleteName = UIButton.current.transform.parent.GetComponent<UILabel>().text;
		if (deleteName == fileToDelete) {
			simpleFile.DeleteFile(deleteName);
			StartCoroutine(DelayedUpdate());
			fileToDelete = string.Empty;
		} else {
			fileToDelete = deleteName;
			StartCoroutine(ShowConfirmDelete(fileToDelete));
		}
	}
	
	/// <summary>
	/// Rebuilds the list one frame later, after the current click handling has finished.
	/// </summary>
	public IEnumerator DelayedUpdate()
	{
		yield return null;
		UpdateFiles(string.Empty);
	}
	
	/// <summary>
	/// The prompt stays for up to 5 s and ends early once the delete is confirmed. The result then
	/// shows for 5 s more. Disarming at the end only happens if this name is still armed, so a
	/// newer arm is kept. The title then returns to the dialog's own, even when an earlier prompt
	/// still shows.
	/// </summary>
	public IEnumerator ShowConfirmDelete(string fileToDeleteName)
	{
		string oldLabel = loadState ? "Load file" : "Save file";
		Color oldColor = titleColor;
		title.text = "Press delete again to confirm";
		title.color = Color.red;
		float sum = 0;
		while (sum < 5)
		{
			yield return null;
			if (fileToDelete == string.Empty) {
				sum = 5;
			}
			sum += Time.deltaTime;
		}
		// An empty fileToDelete here means the second press came within the prompt time.
		if (fileToDelete == string.Empty) {
			title.text = "File deleted";
		} else {
			title.text = oldLabel;
		}
		title.color = oldColor;
		yield return new WaitForSeconds(5f);
		title.text = oldLabel;
		title.color = oldColor;
		if (fileToDelete == fileToDeleteName) {
			fileToDelete = string.Empty;
		}
	}
	
	/// <summary>
	/// Only restores the old highlight's color; the selected reference is kept.
	/// </summary>
	public void Deselect()
	{
		if (selected != null)
		{
			selected.color = deselectedColor;
		}
	}
}
