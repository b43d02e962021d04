using System.Collections.Generic;

/// <summary>
/// A page of the history menu; title and date are tokens, type "Castle" marks a town's page.
/// </summary>
public class Page {
	public string type;
	public string name;
	public string title;
	public string date;
	public List<Photo> photos = new List<Photo>();
	public List<HiddenObject> hiddenObjects = new List<HiddenObject>();
}
