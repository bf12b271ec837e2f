/*
 * Reads the camera's target RenderTexture back into a Texture2D of the same size and writes it as
 * a PNG one folder above the data path. The camera must render to a RenderTexture, or there is no
 * size to read.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraScreenshot : MonoBehaviour
{
	public void save()
	{
		var currentRenderTexture = (GetComponent(typeof(Camera)) as Camera).targetTexture;	// カメラのRenderTextureを取得
		
		var texture = new Texture2D(currentRenderTexture.width, currentRenderTexture.height, TextureFormat.RGB24, false);	// 指定したテクスチャサイズでTexture2Dを作成
		// ReadPixels copies from whichever RenderTexture is active, so this assignment must come
		// before it.
		RenderTexture.active = currentRenderTexture;
		texture.ReadPixels(new Rect(0, 0, currentRenderTexture.width, currentRenderTexture.height), 0, 0);
		texture.Apply();
		var bytes = texture.EncodeToPNG();	// PNG画像に変換
		Destroy(texture);
		System.IO.File.WriteAllBytes(Application.dataPath + "/../SavedScreen.png",bytes);
		
		Debug.Log("@@@@");
	}
}
