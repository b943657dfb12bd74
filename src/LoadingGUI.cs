/*
 * Draws a texture centred on screen while the scene at build index 1 loads in the background.
 */
using UnityEngine;
using System.Collections;

public class LoadingGUI : MonoBehaviour
{
	public Texture loadingTexture;

	private Rect loadingRect;
	private GUIStyle loadingStyle = new GUIStyle();

	/// <summary>
	/// Called before first frame
	/// </summary>
	private IEnumerator Start()
	{
		// The rect is computed once from the screen and texture sizes, so it won't follow later
		// resolution changes.
		loadingRect = new Rect(
			(Screen.width - loadingTexture.width) * 0.5f,
			(Screen.height - loadingTexture.height) * 0.5f,
			loadingTexture.width,
			loadingTexture.height
			);
		
		AsyncOperation async = Application.LoadLevelAsync(1);
		yield return async;
	}
	
	private void OnGUI()
	{
		GUI.Label(loadingRect, loadingTexture, loadingStyle);
	}
}
