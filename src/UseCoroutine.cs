/*
 * Loads an image file through WWW and puts it on the renderer's shared material, which also
 * changes every renderer using that material; ExecuteInEditMode lets this run in the editor.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class UseCoroutine : MonoBehaviour {   

    public void AddTexture(string path)
    {
        StartCoroutine(LoadTexture(path));
    }



    public IEnumerator LoadTexture(string path)
    {

        WWW www = new WWW("file:///" + path);
        yield return www;
        if (www.isDone)
        {
            AroundTextureSetting(www.texture);
        }
        if (www.error != null)
        {
            AroundTextureSetting(Texture2D.blackTexture);
            Debug.LogError("LoadAssetsSetting.Error:" + www.error); //debug send back an error message
        }
        www.Dispose();
    }

    public void AroundTextureSetting (Texture2D texture2D){
		gameObject.GetComponent<Renderer>().sharedMaterial.mainTexture = texture2D;
    }
}
