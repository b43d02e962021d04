/// <summary>
/// A picture of the history menu: a Resources sprite path and its description token.
/// </summary>
public class Photo {
	public string src;
	public string desc;
}
