/*
 * Scrolls this object up at 0.5 units per second and wraps it from above y=12 back to y=-8.7. It
 * also lets the user drag it vertically with the mouse.
 */
using UnityEngine;
using System.Collections;

public class Move_ : MonoBehaviour
{

    float scrollSpeed = 0.5f;
    void Start()
    {

        transform.position = new Vector3(0, -8.7f, -1);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0, scrollSpeed * Time.deltaTime, 0);
        if (transform.position.y > 12)
        {
            transform.position = new Vector3(0, -8.7f, -1);
        }




    }

    /// <summary>
    /// Runs as a coroutine while the button is held and updates once per fixed step. Screen x is
    /// pinned to 0 and the offset keeps the grab point, so the object follows only the mouse's
    /// height. The Update scrolling keeps acting during the drag.
    /// </summary>
    IEnumerator OnMouseDown()
    {
        Camera camera = Camera.main;
        if (camera)
        {
            var mScreenPosition = new Vector3(0, Input.mousePosition.y, 0);
            var offset = transform.position - camera.ScreenToWorldPoint(mScreenPosition);
            while (Input.GetMouseButton(0))
            {
                mScreenPosition = new Vector3(0, Input.mousePosition.y, 0);
                transform.position = offset + camera.ScreenToWorldPoint(mScreenPosition);

                yield return new WaitForFixedUpdate();
            }
        }
    }
}
