/*
 * Builds the pages list in Awake by parsing the assigned TextAsset as XML: each page element under
 * the root becomes a Page holding its attributes, its photo children and its hiddenObject
 * children, and each hidden object gets its own photos.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads the history menu's pages file in Awake, so the pages are there when MenuManager starts.
/// </summary>
public class XMLManager : MonoBehaviour {

	public TextAsset file;
	public List<Page> pages;

	void Awake()
	{
		pages = new List<Page>();
		XmlDocument document = new XmlDocument();
		// Malformed text throws here, before any page is read, so pages stays the empty list made
		// above.
		document.LoadXml(file.text);

		foreach (XmlElement pageNode in document.DocumentElement.SelectNodes("page")) {
			Page page = new Page();
			page.type = pageNode.GetAttribute("type");
			page.name = pageNode.GetAttribute("name");
			page.title = pageNode.GetAttribute("title");
			page.date = pageNode.GetAttribute("date");
			page.photos = _ReadPhotos(pageNode);

			// SelectNodes with a bare name matches direct children only, so a hidden object's
			// photos never appear among its page's photos.
			foreach (XmlElement objectNode in pageNode.SelectNodes("hiddenObject")) {
				HiddenObject hiddenObject = new HiddenObject();
				hiddenObject.id = objectNode.GetAttribute("id");
				hiddenObject.src = objectNode.GetAttribute("src");
				hiddenObject.photos = _ReadPhotos(objectNode);
				page.hiddenObjects.Add(hiddenObject);
			}
			pages.Add(page);
		}
	}

	private List<Photo> _ReadPhotos(XmlElement parent)
	{
		List<Photo> photos = new List<Photo>();
		foreach (XmlElement photoNode in parent.SelectNodes("photo")) {
			Photo photo = new Photo();
			photo.src = photoNode.GetAttribute("src");
			photo.desc = photoNode.GetAttribute("desc");
			photos.Add(photo);
		}
		return photos;
	}
}
