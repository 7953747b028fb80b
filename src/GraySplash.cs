using UnityEngine;

public class GraySplash : MonoBehaviour 
{
	Texture2D shot;
	void GetShot()
	{
		// The previous shot is freed, so repeated calls keep one screen texture.
		if(shot != null)
		Destroy(shot);
		Texture2D newShot = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
		newShot.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0,false);
		newShot.Apply();
		shot = newShot;
		if(renderer != null)
		renderer.sharedMaterial.mainTexture = newShot;
	}
}
