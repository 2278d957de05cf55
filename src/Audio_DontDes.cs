/*
 * Keeps a single audio object alive while the app moves between the "First_page" and
 * "Testing_page" scenes, and destroys it on entering any other scene.
 */
using UnityEngine;

public class Audio_DontDes : MonoBehaviour
{
    int n = 0;

    string lastSceneName = string.Empty;
    /// <summary>
    /// lastSceneName starts empty, so the first Update always runs Check.
    /// </summary>
    string curSceneName = "First_page";
    // Use this for initialization
    void Start()
    {
        foreach (GameObject item in FindObjectsOfType<GameObject>())
        {
            if (item.name.Equals("Audio_"))
            {
                n++;
            }
        }
        // If this object is itself named "Audio_", it is counted too, so more than one means a
        // copy already exists.
        if (n > 1)
        {
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Check runs only on a scene change, not every frame.
        curSceneName = Application.loadedLevelName;
        if (lastSceneName != curSceneName)
        {
            lastSceneName = curSceneName;

            Check();
        }
    }

    private void Check()
    {
        if (curSceneName == "First_page" || curSceneName == "Testing_page")
        {
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

}
