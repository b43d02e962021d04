using System;
using UnityEngine;

/// <summary>
/// Hold all the image and skin use by the reporter.
/// </summary>
[Serializable]
public class Images {
	/// <summary>
	/// The clear image.
	/// </summary>
	public Texture2D clearImage;
	/// <summary>
	/// The collapse image.
	/// </summary>
	public Texture2D collapseImage;
	/// <summary>
	/// The clear on new scene image.
	/// </summary>
	public Texture2D clearOnNewSceneImage;
	/// <summary>
	/// The show time image.
	/// </summary>
	public Texture2D showTimeImage;
	/// <summary>
	/// The show scene image.
	/// </summary>
	public Texture2D showSceneImage;
	/// <summary>
	/// The user image.
	/// </summary>
	public Texture2D userImage;
	/// <summary>
	/// The show memory image.
	/// </summary>
	public Texture2D showMemoryImage;
	/// <summary>
	/// The software image.
	/// </summary>
	public Texture2D softwareImage;
	/// <summary>
	/// The date image.
	/// </summary>
	public Texture2D dateImage;
	/// <summary>
	/// The show fps image.
	/// </summary>
	public Texture2D showFpsImage;
	/// <summary>
	/// The show graph image.
	/// </summary>
	public Texture2D showGraphImage;
	/// <summary>
	/// The graph image.
	/// </summary>
	public Texture2D graphImage;
	/// <summary>
	/// The info image.
	/// </summary>
	public Texture2D infoImage;
	/// <summary>
	/// The search image.
	/// </summary>
	public Texture2D searchImage;
	/// <summary>
	/// The close image.
	/// </summary>
	public Texture2D closeImage;
	/// <summary>
	/// The build from image.
	/// </summary>
	public Texture2D buildFromImage;
	/// <summary>
	/// The system info image.
	/// </summary>
	public Texture2D systemInfoImage;
	/// <summary>
	/// The graphics info image.
	/// </summary>
	public Texture2D graphicsInfoImage;
	/// <summary>
	/// The back image.
	/// </summary>
	public Texture2D backImage;
	/// <summary>
	/// The camera image.
	/// </summary>
	public Texture2D cameraImage;
	/// <summary>
	/// The log image.
	/// </summary>
	public Texture2D logImage;
	/// <summary>
	/// The warning image.
	/// </summary>
	public Texture2D warningImage;
	/// <summary>
	/// The error image.
	/// </summary>
	public Texture2D errorImage;
	/// <summary>
	/// The bar image.
	/// </summary>
	public Texture2D barImage;
	/// <summary>
	/// The button_active image.
	/// </summary>
	public Texture2D button_activeImage;
	/// <summary>
	/// The even_log image.
	/// </summary>
	public Texture2D even_logImage;
	/// <summary>
	/// The odd_log image.
	/// </summary>
	public Texture2D odd_logImage;
	/// <summary>
	/// The selected image.
	/// </summary>
	public Texture2D selectedImage;
	/// <summary>
	/// The reporter scroller skin.
	/// </summary>
	public GUISkin reporterScrollerSkin;
}
