using UnityEngine;

public class GraySplash : MonoBehaviour 
{
	void GetShot()
	{
		Texture2D newShot = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
		newShot.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0,false);
		newShot.Apply();
		if(renderer != null)
		renderer.sharedMaterial.mainTexture = newShot;
	}
}
