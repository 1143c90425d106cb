/*
 * Pressing P saves a PNG screenshot into a ScreenShot folder next to the data folder and creates
 * the folder when needed. Each file is named by the current time in ticks.
 */
using UnityEngine;

public class ScreenCut : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            string dir = System.IO.Path.Combine(System.IO.Directory.GetParent(Application.dataPath).ToString(), "ScreenShot");
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            string imagePath = System.IO.Path.Combine(dir, System.DateTime.Now.Ticks.ToString() + ".png");
            Debug.Log("ScreenImage=" + imagePath);
            ScreenCapture.CaptureScreenshot(imagePath);
        }
    }
}
