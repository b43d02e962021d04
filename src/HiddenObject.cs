using System.Collections.Generic;

/// <summary>
/// A hidden object as the history menu shows it; id is its GameData token.
/// </summary>
public class HiddenObject {
	public string id;
	public string src;
	public List<Photo> photos = new List<Photo>();
}
