/*
 * Loads the scene named in the static loadName in the background while sliding the zhezhao object
 * along x as a progress bar.
 */
using UnityEngine;
using System.Collections;

public class loadingProgress : MonoBehaviour
{
    public static string loadName;
	// Use this for initialization
    public GameObject zhezhao;
	void Start ()
    {
        StartCoroutine(StartLoading());
	}

    AsyncOperation async;
    float ii = 0;
    float realProgress = 0;
    IEnumerator StartLoading()
    {
        yield return new WaitForEndOfFrame();
         // Activation is held back so the bar can finish first.
         async = Application.LoadLevelAsync(loadName);
     async.allowSceneActivation = false;
        while (async.progress<0.85f)
        { 
            // Maps progress onto bar units, for example 0.5 * 13.7 = 6.85.
            realProgress = async.progress * 13.7f;
            yield return new WaitForEndOfFrame();
        }
        // After the loop, ii jumps to 12.7 and activation is released one frame later.
        ii = 12.7f;//直到0.85再往前加载，手动加上7个单位
        yield return new WaitForEndOfFrame();
      async.allowSceneActivation=true;
       
    }
    // Update is called once per frame
    void Update()
    {
        // The bar moves 15 units per second and stops 6 units past realProgress; for example, 6.85
        // stops it at 12.85.
        if (ii < (realProgress + 6))
        {
            ii += Time.deltaTime * 15;
        }
        zhezhao.transform.position = new Vector3(ii,zhezhao.transform.position.y,zhezhao.transform.position.z);
    }
}
